using UnityEngine;

/// <summary>
/// With empty Start and Update, this component does nothing.
/// </summary>
public class UI_chooseItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
