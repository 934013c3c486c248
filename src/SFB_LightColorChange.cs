/*
 * Recolours the Light with a random entry from colors after random waits between minTime and
 * maxTime, or every frame when everyFrame is set; an empty array does nothing.
 */
using UnityEngine;

public class SFB_LightColorChange : MonoBehaviour
{
    public Color[] colors;
    public float minTime = 0.1f;
    public float maxTime = 0.25f;
    private float curTime;
    private Color curColor;
    
    // Update is called once per frame
    void Update()
    {
        if(colors.Length > 0)
        {
            curTime = Mathf.Clamp(curTime - Time.deltaTime,0,maxTime);
            if(curTime == 0 || everyFrame)
            {
                curTime = Random.Range(minTime,maxTime);
                GetComponent<Light>().color = colors[Random.Range(0,colors.Length)];
            }
        }
    }
    public bool everyFrame;
}
