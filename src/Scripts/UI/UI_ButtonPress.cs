/*
 * Gives a button press feedback: pressing tweens it down to 90% of its starting scale, and
 * releasing plays the button sound and tweens it back.
 */
using UnityEngine;

public class UI_ButtonPress : MonoBehaviour {

    Vector3 originScale;
	// Use this for initialization
	void Start () {
        // Captured once, so repeated presses scale from a fixed base instead of compounding.
        originScale = transform.localScale;
        UIEventListener.Get(gameObject).onPress = ButtonPress;
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonPress(GameObject button, bool isPressed)
    {

        if (isPressed)
        {
           
            TypeChooseIconScale(button.transform, 0.3f, originScale*0.9f);
           
        }
        else
        {
            AudioController.instance.play(AudioType.s_button);
            TypeChooseIconScale(button.transform, 0.3f, originScale);
           
        }


    }

    public void TypeChooseIconScale(Transform trMove, float duration, Vector3 scale)
    {
        TweenScale.Begin(trMove.gameObject,
                      0.3f,
                      scale);


    }

}
