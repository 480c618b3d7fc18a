/*
 * Bounces a guide arrow sprite back and forth from its starting local position each frame: dir 0
 * moves it along x and dir 1 along y. setDirAndLen picks the axis and distance, and playMove
 * tweens it once to an offset from the start over 0.3 s.
 */
using UnityEngine;

public class NewPlayerArrayAnim : MonoBehaviour {
	private UISprite uiSprite;
	private Vector3 originPos;
	private Vector3 targetPos;
	private int dir;
	private float len = 10;   // 这里改变控制  箭头移动改变
	void Awake() {
		uiSprite = GetComponent<UISprite>();
		if(uiSprite == null) {
			return;
		}
		originPos = transform.localPosition;
	}
	
	public void setDirAndLen(int dir0, float len0) {
		dir = dir0;
		len = len0;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		updateAnim();
	}
	
	void updateAnim() {
		if(dir == 0) { // left
			// PingPong runs 0→len→0 at 25 units per second, and subtracting it from len moves the
			// arrow between originPos+len and originPos; with len 10, one sweep takes 0.4 s.
			float tmp = Mathf.PingPong(Time.time * 25f, len);
			targetPos = new Vector3(originPos.x+len - tmp, originPos.y, 0);
			transform.localPosition = targetPos; 
		}else if(dir == 1) { // up
			float tmp = Mathf.PingPong(Time.time * 25f, len);
			targetPos = new Vector3(originPos.x, originPos.y+len-tmp, 0);
			transform.localPosition = targetPos;
		}else if(dir == -1) { 
			
		}
	}
	
	public void playMove() {
		
	}
	public void playMove(Vector3 dura) {
		targetPos = originPos + dura;
		
		TweenPosition.Begin(gameObject, 0.3f, targetPos);
	}
}
