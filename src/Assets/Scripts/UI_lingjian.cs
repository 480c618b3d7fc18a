/*
 * Handles a press on a part button by parsing the button's GameObject name as a part id and
 * storing it in AssembleCenter.currentTypeID. When no item is being moved, ids below 5 also stage
 * the matching car body sample from BluePrintControl.
 */
using UnityEngine;

public class UI_lingjian : MonoBehaviour {

	public UIEventListener areaBtn = new UIEventListener ();

	private GameObject car;
	private GameObject ui_camera;
	private int id;
	private string path;

	private GameObject mainCamera;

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
			
			Debug.Log ("name:_" + name);
			// The object name must be an integer string, or int.Parse throws before anything is
			// set.
			id = int.Parse (name);
			string compPath = MyGameData.totalCompData [id] [2].ToString ();
			string compName = MyGameData.totalCompData [id] [1].ToString ();

			// This is set before the movingItem check, so it changes even when the press is then
			// ignored.
			AssembleCenter.currentTypeID = id;
			
			if (AssembleCenter.movingItem == null) {
				if (id < 5) {
					AssembleCenter.movingCarBodyInfo = BluePrintControl.carBodyInfoSample [id];
				}
			} else {
				return;
			}
			
			
		}
		
	}
}
