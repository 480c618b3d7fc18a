using UnityEngine;

public class player_hpUI : MonoBehaviour {

	public float blood;
	
	public UISprite blood_red;
	private float toTalBloodLen = 346;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		blood = BattleControlCenter.playerHp;
		// The fill is current over total player hp; 50 of 200 gives 0.25.
		float ratio = BattleControlCenter.playerHp / BattleControlCenter.playerTotalHp;
		float bloodLen = toTalBloodLen * ratio;
		blood_red.fillAmount = ratio;
	}
}
