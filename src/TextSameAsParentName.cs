/*
 * Sets the attached UI Text to its parent object's name once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSameAsParentName : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
        var text = GetComponent<Text>();
        text.text = transform.parent.gameObject.name;
    }
}
