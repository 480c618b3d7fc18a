/*
 * Runs the seven-slot daily coin reward dialog. OnAwakeInit runs once: it uses the inspector's
 * seven slot transforms, or builds seven from the prefab, then fills their labels and icons. It
 * makes each slot a button whose id is its own index. Each time the window shows, Init asks
 * Platform for today's slot and paints every slot as past, today or upcoming. Clicking today's
 * slot pays its reward, records the claim through Platform and closes the dialog. Any other button
 * only closes it.
 */
using UnityEngine;

public class DialogDailyBonus : Dialog, OnButtonClickListener
{
	/////////////////////////////////////////////
	private const int BONUS_ITEM_COUNT = 7;
	
	/////////////////////////////////////////////
	public static int[] dailyReward = new int[] { 100, 125, 150, 175, 205, 235, 300 };
	/// <summary>
	/// Sprite names for slots already passed, today's slot and slots still to come; Init chooses
	/// among them.
	/// </summary>
	public string bgYesterday = "beijing2";
	public string bgToday = "beijing1";
	public string bgTomorrow = "beijing0";
	
	public Transform itemRoot;
	public GameObject buttonClose;
	public GameObject bonusItemPrefab;
	
	/// <summary>
	/// Used as given only if exactly seven are assigned; any other length is replaced by freshly
	/// built slots.
	/// </summary>
	public Transform[] buttonBonus;
	
	/// <summary>
	/// One "light" child per slot; an entry stays null when the slot has no such child.
	/// </summary>
	private GameObject[] lightArray = new GameObject[BONUS_ITEM_COUNT];
	
	/////////////////////////////////////////////
	
	private int bonusIndex = 0;
	
	/////////////////////////////////////////////
	public override int Key()
	{
		return 8;
	}
	
	public override void OnAwakeInit()
	{
		Debug.Log("!$! DialogDailyBonus OnAwakeInit ==========================================");
		windowData.destroyAfterHide = true;
		
		GameHelper.InitButtonClickListener(buttonClose, (int)DailyBonusButtonId.BUTTON_CLOSE, this);
		
		if(buttonBonus == null || buttonBonus.Length != BONUS_ITEM_COUNT)
		{
			buttonBonus = new Transform[BONUS_ITEM_COUNT];
			// Rebuilt together with the slots so the two arrays keep the same indexing.
			lightArray = new GameObject[BONUS_ITEM_COUNT];
			
			for(int i = 0; i < BONUS_ITEM_COUNT; ++i)
			{
				GameObject obj = Instantiate(bonusItemPrefab) as GameObject;
				obj.transform.parent = itemRoot;
				obj.transform.localScale = Vector3.one;
				obj.transform.localEulerAngles = Vector3.zero;
				
				// Lays the slots out in rows of two, 140 apart from y=180: slots 0 and 1 at 180, 2
				// and 3 at 40, 4 and 5 at -100, and slot 6 at -240.
				float py = 180 - (i / 2) * 140;
				
				// The seventh slot sits alone in the last row, so it is centred rather than put at
				// x = -100.
				if(i == 6)
				{
					obj.transform.localPosition = new Vector3(0, py, 0);	    	
	    		}
		    	else
		    	{
		    		obj.transform.localPosition = new Vector3( (i % 2 == 0) ? -100 : 100, py, 0);
		    	}
				
				buttonBonus[i] = obj.transform;
			}  
		}
		
		for(int i = 0; i < BONUS_ITEM_COUNT; ++i)
		{
			buttonBonus[i].Find("count").GetComponent<UILabel>().text = "" + dailyReward[i];
	    	// Day labels run 1 to 7 after a fixed prefix, and icons are "jinbi1" to "jinbi7".
	    	buttonBonus[i].Find("day/Label").GetComponent<UILabel>().text = "星期" + (1 + i);
	    	
	    	ChangeSpriteName(buttonBonus[i].Find("image").gameObject, "jinbi" + (1 + i));
	    	
	    	// The click id is the slot index, which OnButtonClick compares against bonusIndex.
	    	GameHelper.InitButtonClickListener(buttonBonus[i].gameObject, i, this);
	    	
	    	Transform tf =  buttonBonus[i].Find("light");
			if(tf != null)
			{
				lightArray[i] = tf.gameObject;
			}
		}
	}
	
	public override void OnShowWindow(WindowCoreData data = null)
	{
		base.OnShowWindow(data);
		Init();
	}
	
	public void OnButtonClick(string buttonName, int buttonId)
	{
		// Also closes without paying when bonusIndex is -1, since slot ids 0 to 6 never equal it.
		if(buttonId == (int)DailyBonusButtonId.BUTTON_CLOSE || buttonId != bonusIndex)
		{
			Dismiss();
		}
		else if(buttonId >= 0 && buttonId < buttonBonus.Length && bonusIndex >= 0)
		{
    		// Disabling the button before paying stops a second click on the same slot from paying
    		// twice.
    		buttonBonus[bonusIndex % 7].GetComponent<UIButton>().enabled = false;
    	
			DoodlePref.Instance.AddCoins(dailyReward[bonusIndex % 7]);
			Platform.SetBonusCount();
	    	
	    	Dismiss();
	    }
	}
	
	public void Init()
	{
		bonusIndex = Platform.GetBonusCount();
		Debug.Log("---bonus dialog init: " + bonusIndex);
		
		// -1 means no slot is today: slots up to the claimed count (mod 7) are shown as past and
		// no light is lit. For example, 9 claimed gives 2, so slots 0 to 2 are past.
		if(bonusIndex == -1)
		{
			int t = Platform.GetBonusAlreadyGot();
	    	t = t % 7;
	    
	    	for(int i = 0; i < BONUS_ITEM_COUNT; ++i)
	    	{
		    	ChangeButtonSpriteName(buttonBonus[i].gameObject, (i <= t) ? bgYesterday : bgTomorrow);
		    	NGUITools.SetActive(lightArray[i], false);
    		}
			
			return;
		}
		
		// Wraps longer counts onto the week, so 10 becomes 3.
		bonusIndex = bonusIndex % 7;
		
		// In C#, % keeps the sign, so -2 stays -2. No slot is then highlighted, and the loop below
		// marks every slot as upcoming.
		if(bonusIndex >= 0 && bonusIndex < BONUS_ITEM_COUNT)
		{
    		ChangeButtonSpriteName(buttonBonus[bonusIndex].gameObject, bgToday);
	    	NGUITools.SetActive(lightArray[bonusIndex], true);
		}
    	
    	for(int i = 0; i < BONUS_ITEM_COUNT; ++i)
    	{
    		if(i == bonusIndex) continue;
    	
	    	ChangeButtonSpriteName(buttonBonus[i].gameObject, (i < bonusIndex) ? bgYesterday : bgTomorrow);
	    	NGUITools.SetActive(lightArray[i], false);
    	}
	}
	
	public static void ChangeSpriteName(GameObject go, string spriteName)
	{
		Debug.Log("!$! DialogDailyBonus ChangeSpriteName ===========" + spriteName);
		if (go == null) return;

		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite == null) return;
		sprite.spriteName = spriteName;
		// Resizes the sprite to its native pixel size after the swap.
		sprite.MakePixelPerfect();
	}

	/// <summary>
	/// Sets all four button state sprites to the same image, so the slot looks the same whether
	/// normal, pressed, hovered or disabled.
	/// </summary>
	public static void ChangeButtonSpriteName(GameObject go, string spriteName)
	{
		ChangeSpriteName(go, spriteName);
		UIButton btn = go.GetComponent<UIButton>();
		if(btn == null) return;
		btn.normalSprite = spriteName;
		btn.disabledSprite = spriteName;
		btn.pressedSprite = spriteName;
		btn.hoverSprite = spriteName;
	}
}
