/*
 * Blueprint slot button named save0, save1 or save2. Each frame it shows the current slot fully
 * opaque and the others at 0.6 alpha. Pressing a different slot makes it current and rebuilds the
 * car from its saved blueprint.
 */
using UnityEngine;

public class UI_save : MonoBehaviour {

	public UIEventListener areaBtn = new UIEventListener ();
	private int key;
	private UITexture uiTexture;

	void Awake ()
	{
		areaBtn.onPress += OnBtnPress;
		// A name other than these three leaves key at 0, the same as save0.
		if(name == "save0"){
			key = 0;
		}
		else if(name == "save1"){
			key = 1;
		}
		else if(name == "save2"){
			key = 2;
		}
		
		uiTexture = (UITexture)GetComponent("UITexture");
	}

	void Start ()
	{
		
	}
	
	void Update ()
	{
		// Polled every frame, so the highlight follows slot changes made anywhere.
		if(AssembleCenter.currentBluePrintNum == key){
			uiTexture.alpha = 1f;
		}
		else{
			uiTexture.alpha = 0.6f;
		}
	}
	public void OnBtnPress (GameObject obj, bool isPress)
	{
		
		if (isPress) {
			// Pressing the already selected slot does nothing, so the car is not rebuilt.
			if(AssembleCenter.currentBluePrintNum != key){
				AssembleCenter.currentBluePrintNum = key;
			
				AssembleCenter.currentBluePrint = AssembleCenter.bluePrint [key];
				// The existing car is destroyed before the blueprint's car is created.
				AssembleCenter.destoryCurrentCar ();		
				AssembleCenter.createCarBySavedInfo (AssembleCenter.bluePrint [key]);
			}
		}
	}
}
