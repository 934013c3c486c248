using UnityEngine;

/// <summary>
/// Moves at a steady rate, starting only after delay seconds.
/// </summary>
public class SFB_MoveOverTime : MonoBehaviour
{
    public float speed = 1.0f;
    /// <summary>
    /// Not normalized: (0,2,0) at speed 1 moves 2 units per second.
    /// </summary>
    public Vector3 travelDirection;
    public bool local;
    public float delay;
    public bool isMoving;

    // Start is called before the first frame update
    void Start()
    {
        // Called by name, so renaming StartMoving stops movement from starting.
        Invoke("StartMoving",delay);
    }

    // StartMoving is called once after delay seconds
    public void StartMoving()
    {
        isMoving = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(isMoving)
        {
            // local moves relative to the parent instead of in world space.
            if(local)
            {
        transform.localPosition += travelDirection*Time.deltaTime*speed;
            }
            else
            {
        		transform.position += travelDirection*Time.deltaTime*speed;
            }
        }
    }
}
