/*
 * Switches the assembled car to one of three saved blueprints when its slot is pressed. Awake
 * derives the slot key from the object's name and subscribes OnBtnPress to areaBtn.
 */
using UnityEngine;

public class UI_chooseCar : MonoBehaviour {

	// Use this for initialization
    int key;
    UITexture uiTexture;
    public UIEventListener areaBtn = new UIEventListener();
	void Awake () {
        areaBtn.onPress += OnBtnPress;
        //处理传入的key值
        if (this.name == "save0")
        {
            // Names other than save0 to save2 leave key at its default of 0.
            key = 0;
        }
        else if (this.name == "save1")
        {
            key = 1;
        }
        else if (this.name == "save2")
        {
            key = 2;
        }
        uiTexture = GetComponent("UITexture") as UITexture;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void Start()
    {
    }

	public void OnBtnPress(GameObject obj, bool isPress){
        if (isPress)
        {
            if (AssembleCenter.currentBluePrintNum != key)
            {

                AssembleCenter.currentBluePrintNum = key;
                AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[key];
                // The current car is destroyed before the rebuild, and pressing the slot that is
                // already selected does nothing.
                AssembleCenter.destoryCurrentCar();
                AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[key]);
            }
        }
    }
}
