/*
 * Gives a button press feedback: it tweens the button's scale to 0.9 while pressed and back to 1
 * on release, over 0.1 seconds each.
 */
using UnityEngine;

public class UI_myButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void ButtonPress(GameObject button,bool isPressed)
	{
		if(isPressed)
		{
			TypeChooseIconScale(button.transform,.1f,new Vector3(.9f,.9f,.9f));
		}
		else
		{
			TypeChooseIconScale(button.transform,.1f,Vector3.one);
		}
	}
	
	public void TypeChooseIconScale(Transform trMove, float duration, Vector3 scale)
	{
		TweenScale.Begin(trMove.gameObject, duration, scale);
	}
}
