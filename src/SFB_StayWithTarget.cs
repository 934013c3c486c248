using UnityEngine;

/// <summary>
/// Copies position only; rotation and scale stay its own.
/// </summary>
public class SFB_StayWithTarget : MonoBehaviour
{
	public GameObject target;
	
	// LateUpdate is called once per frame at the end
	void LateUpdate()
    {
    		// Runs in LateUpdate so it lands where the target ended this frame.
    		transform.position = target.transform.position;
    }
}
