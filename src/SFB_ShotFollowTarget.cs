using UnityEngine;

/// <summary>
/// Steers toward the target and moves forward every frame, so the path curves in rather than
/// snapping.
/// </summary>
public class SFB_ShotFollowTarget : MonoBehaviour
{
    public float turnSpeed = 4.0f;
    public float speed =    10.0f;
    public GameObject target;

    // Use this for initialization
    void Start()
    {
        // Searched by exact object name, only when no target was assigned.
        if(!target)
            target = GameObject.Find("Enemy");
    }

    // Update is called once per frame
    void Update()
    {
		if (target)
		{
			// Look at target in smooth way
			Quaternion rot = Quaternion.LookRotation(target.transform.position - transform.position);
			// The blend uses deltaTime times turnSpeed, so higher values turn faster.
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * turnSpeed);
		}
		// Move towards forward (we already look at target, if there is one)
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
}
