using UnityEngine;

/// <summary>
/// Keeps objectToSwitch in the opposite active state every frame.
/// </summary>
public class SFB_ToggleOpposite : MonoBehaviour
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
    		// activeSelf ignores parents, so a hidden parent still counts as active here.
    		objectToSwitch.SetActive(!objectToWatch.activeSelf);
    }
}
