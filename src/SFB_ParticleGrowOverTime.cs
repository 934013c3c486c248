using UnityEngine;

public class SFB_ParticleGrowOverTime : MonoBehaviour
{
	public Vector3 growth;
	
    // Update is called once per frame
    void Update()
    {
    		// Growth is per second: (1,1,1) adds one unit of scale each second.
    		transform.localScale += growth*Time.deltaTime;
    }
}
