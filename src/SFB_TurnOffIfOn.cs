using UnityEngine;

/// <summary>
/// One-way: it only turns objectToSwitch off and never back on.
/// </summary>
public class SFB_TurnOffIfOn : MonoBehaviour
{
	public GameObject objectToWatch;
	public GameObject objectToSwitch;
	
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    		if(objectToWatch.activeSelf)
    		{
    			objectToSwitch.SetActive(false);
    		}
    }
}
