/*
 * Waits fadeLimit seconds, then lowers the Light's intensity by fadeSpeed per second and destroys
 * the object at zero; with the defaults, an intensity of 1 is gone about two seconds in.
 */
using UnityEngine;

public class SFB_LightAutoOff : MonoBehaviour
{
    public float fadeLimit = 1.0f;
    public float fadeSpeed = 1.0f;
    public float fadePassed;

    // Update is called once per frame
    void Update()
    {
        fadePassed += Time.deltaTime;
        if(fadePassed >= fadeLimit)
        {
            FadeOut();
        }
    }

    void FadeOut()
    {
        GetComponent<Light>().intensity -= Time.deltaTime*fadeSpeed;
        if(GetComponent<Light>().intensity <= 0)
            Destroy(gameObject);
    }
}
