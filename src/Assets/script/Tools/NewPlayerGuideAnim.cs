/*
 * Makes a UISprite pop: playScaleFrame snaps it to twice the width and height recorded in Awake,
 * and Update shrinks it straight back to that size over flagTime seconds, then keeps restoring the
 * original size every frame.
 */
using UnityEngine;

public class NewPlayerGuideAnim : MonoBehaviour {
	public float flagTime = 0.5f;
	private float time;
	private bool isPlaying = false;
	
	private int originScaleX; 
	private int originScaleY; 
	private int bigScaleX; 
	private int bigScaleY; 
	
	private UISprite uiSprite;
	
	void Awake() {
		uiSprite = GetComponent<UISprite>();
		if(uiSprite == null) {
			return;
		}
		originScaleX = uiSprite.width;
		originScaleY = uiSprite.height;
		bigScaleX = originScaleX*2;
		bigScaleY = originScaleY*2;
		Debug.Log("originScaleX: "+originScaleX);
		Debug.Log("originScaleX: "+bigScaleX);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		updateAnim();
	}
	
	void updateAnim() {
		if(isPlaying) {
			if(time<flagTime) {
				// per falls from 2 to 1 over flagTime; with flagTime 0.5 and time 0.25, per is
				// 1.5, so a 40x20 sprite is drawn at 60x30.
				float per = 2 - time/flagTime;
				uiSprite.SetDimensions(Mathf.FloorToInt(originScaleX*per), Mathf.FloorToInt(originScaleY*per));
				time+=Time.deltaTime;
			}else {
				uiSprite.SetDimensions(originScaleX, originScaleY);
			}
		}
	}
	
	public void playScaleFrame() {
		uiSprite = GetComponent<UISprite>();
		if(uiSprite == null) {
			return;
		}
		Debug.Log("bigScaleX: "+bigScaleX);
		Debug.Log("bigScaleY: "+bigScaleY);
		uiSprite.SetDimensions(bigScaleX, bigScaleY);
		time = 0;
		isPlaying = true;
	}
}
