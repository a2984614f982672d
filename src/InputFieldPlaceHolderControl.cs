/*
 * Hides the placeholder when an empty input field is selected and shows it again when the field is
 * deselected while still empty; non-empty text leaves the placeholder as it is.
 */
using UnityEngine.UI;
using UnityEngine;

public class InputFieldPlaceHolderControl : MonoBehaviour
{
	public InputField inputField;
	public Text placeholder;

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
		
	}

	public void onSelected() {
		Debug.Log("select");
		if (inputField.text == string.Empty) {
			 placeholder.enabled = false;
		}
	}

	public void onDeselected() {
		Debug.Log("deselect");
		if (inputField.text == string.Empty) {
			placeholder.enabled = true;
		}
	}
}
