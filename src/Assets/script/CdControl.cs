using UnityEngine;

public class CdControl : MonoBehaviour {

	// 进度
    private UISprite sprite;
	// Use this for initialization
	void Awake () {
        sprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
        sprite.fillAmount -= 0.01f;
        if (sprite.fillAmount == 0)
        {
            sprite.fillAmount = 1;
        }
	}
}
