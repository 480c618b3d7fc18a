/*
 * Test-drive buttons: "test" starts with a third-person camera and "test2" with a first-person
 * one. Both rebuild the car from the current blueprint, keep it across the scene change, and load
 * the arena scene changJing_leiTai.
 */
using UnityEngine;

public class UI_test : MonoBehaviour {

	public UIEventListener areaBtn = new UIEventListener ();
	void Awake ()
	{
		areaBtn.onPress += OnBtnPress;
	}

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	public void OnBtnPress (GameObject obj, bool isPress)
	{
		if (isPress) {
			// Nothing happens until a car body has been selected.
			if(!AssembleCenter.bodySelected){
				return;
			}
			if (name == "test") {
				Debug.Log("test");
                // The camera type is stored before the scene load so the next scene can read it.
                AssembleCenter.cameraType = (int)AssembleCenter.Position.Third;
				AssembleCenter.destoryCurrentCar ();
				AssembleCenter.createCarBySavedInfo (AssembleCenter.bluePrint [AssembleCenter.currentBluePrintNum]);	
				// The player object must be created and marked to survive the load before
				// LoadLevel runs, or it would be destroyed with the old scene.
				DontDestroyOnLoad (AssembleCenter.player);
				Application.LoadLevel ("changJing_leiTai");
			
			} else if (name == "test2") {
				Debug.Log ("test2");
                AssembleCenter.cameraType = (int)AssembleCenter.Position.First;
				AssembleCenter.destoryCurrentCar ();
                
				AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);	
				DontDestroyOnLoad (AssembleCenter.player);
				Application.LoadLevel ("changJing_leiTai");
			} 
		
			
		}
		
	}
}
