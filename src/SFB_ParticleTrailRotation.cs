/*
 * Spins the object by rotationSpeed degrees per second about each axis, in local or world space.
 */
using UnityEngine;

public class SFB_ParticleTrailRotation : MonoBehaviour
{
    public bool local = true;
    public Vector3 rotationSpeed;
    
    // Update is called once per frame
    void Update()
    {
        if(local)
            transform.Rotate(rotationSpeed*Time.deltaTime);
        else
            transform.Rotate(rotationSpeed*Time.deltaTime,Space.World);
    }
}
