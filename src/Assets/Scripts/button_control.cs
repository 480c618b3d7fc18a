/*
 * Passes a UI button's press and release to the GameLogicControl button entry keyed by this
 * GameObject's name, and shrinks the button while it is held.
 */
using UnityEngine;

public class button_control : MonoBehaviour {

	private GameObject player;
	private GameObject enemy;
	
	bool isout = false;
	
	Vector3 scale = new Vector3(0.9f, 0.9f, 0.9f);
	
	public UIEventListener areaBtn = new UIEventListener();
	
	private float originScale = 0.6f;
	
	void Awake() {
		player = AssembleCenter.enemy;
		enemy = AssembleCenter.enemy;
		areaBtn.onPress += OnBtnPress;
		
		// Only the x scale is kept and applied to all axes, so an x of 0.6 gives 0.54 on every
		// axis when pressed.
		originScale = gameObject.transform.localScale.x;
	}
	
	
	public void OnBtnPress( GameObject obj, bool isPress ){
		if( isPress ){
			transform.localScale = scale * originScale;
			// The object's name must be a key in the dictionary, or the indexer throws; a release
			// clears only the hold flag.
			GameLogicControl.getInstance().getbuttonDictionary()[name].setButtonPressedForOnce(true);
			GameLogicControl.getInstance().getbuttonDictionary()[name].setHold(true);
		}else{
			transform.localScale = Vector3.one * originScale;
			GameLogicControl.getInstance().getbuttonDictionary()[name].setHold(false);
		}
		
	}
	
	
	
	
	// Update is called once per frame
	void Update () {

	}
	
}
