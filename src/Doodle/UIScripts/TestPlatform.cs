/*
 * Debug screen that logs the touch count every frame. It also draws four stacked full-width IMGUI
 * buttons that show or hide the Platform feature view and the small full-screen view.
 */
using Doodle;
using UnityEngine;

//Script to turn on/off featureview - fullscreen view
public class TestPlatform : MonoBehaviour
{
	
	public void Update(){
		Debug.Log ("==== "+Input.touchCount);
	}
    void OnGUI()
    {
        // Font size is 5% of the screen height, so button text scales with the device.
        GUI.skin.button.fontSize = (int)(0.05f * Screen.height);

        Rect buttonShow = new Rect(0.1f * Screen.width, 0.05f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(buttonShow, "Show FeatureView"))
        {
            Platform.ShowFeatureView();
        }
        // Each row starts 0.125 of the height lower, and each button is 0.1 tall, leaving a 0.025
        // gap. On a 1000 px tall screen the rows start at 50, 175, 300 and 425.
        Rect buttonHide = new Rect(0.1f * Screen.width, (0.05f + 0.125f) * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(buttonHide, "Hide FeatureView"))
        {
            Platform.HideFeatureView();
        }

        Rect buttonShowFull = new Rect(0.1f * Screen.width, (0.05f + 0.125f * 2) * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(buttonShowFull, "Show FulllScreenView"))
        {
            Platform.ShowFullScreenSmall();
        }
        Rect buttonHideFull = new Rect(0.1f * Screen.width, (0.05f + 0.125f * 3) * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(buttonHideFull, "Hide FulllScreenView"))
        {
            Platform.HideFullScreenSmall();
        }
    }

}
