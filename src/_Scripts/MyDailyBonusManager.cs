/*
 * Shows a seven-slot daily sign-in dialog and pays out the reward for the current slot.
 * OnAwakeInit finds or builds the seven day buttons, hides their check marks and routes their
 * clicks, with the slot index as id, to OnButtonClick. Start then reads the claimable slot and the
 * claimed count from Platform, picks the first-cycle or repeating reward tables, fills icons and
 * amounts, and marks past, current and future slots. A click on the current slot locks it, adds
 * gold, diamonds and, on two first-cycle slots, a chest, saves player data and calls
 * Platform.SetBonusCount; any other click returns to the main UI.
 */
using UnityEngine;

public class MyDailyBonusManager : Dialog, OnButtonClickListener
{
	public static MyDailyBonusManager instance;
    public override int Key()
    {
        return 8;
    }
	/// <summary>
	/// Slot count; each reward table and each per-day array must hold at least this many entries,
	/// indexed 0 to 6.
	/// </summary>
	private const int BONUS_ITEM_COUNT = 7;
	
	/// <summary>
	/// First-cycle rewards by slot, used while the claimed count is below 6; for example slot 2
	/// pays 200 gold and no diamonds.
	/// </summary>
	public static int[] dailyRewardGold = {
		100, 0, 200, 0, 300, 0, 500
	};
	public static int[] dailyRewardDiamond = {
		0, 0, 0, 10, 0, 30, 0
	};
	/// <summary>
	/// Only entries 1 and 6 are read, passed to Chest as its first argument when those slots are
	/// claimed in the first cycle.
	/// </summary>
	public static int[] dailyRewardChest = {
		0, 4, 0, 0, 0, 0, 6
	};
	/// <summary>
	/// Rewards once the claimed count reaches 6; for example slot 6 pays 500 gold plus 20 diamonds.
	/// </summary>
	public static int[] dailyRewardGoldRound = {
		100, 0, 200, 0, 300, 0, 500
	};
	public static int[] dailyRewardDiamondRound = {
		0, 5, 0, 10, 0, 15, 20
	};
	public static int[] dailyRewardChestRound = {
		0, 0, 0, 0, 0, 0, 0
	};
	
	public GameObject buttonClose;
	
	public GameObject dialogPrefab;
	
	public Transform[] buttonBonus;
	
	public Transform[] buttonBonusBg;
	
	public Transform[] checkedIcon;
	
	public static bool hasFirstShown = false;
	
	private string bgYesterday = "UI_tongYong_1_a";
	private string bgToday = "UI_tongYong_1_aa";
	private string bgTomorrow = "UI_tongYong_1_a";
	
	/// <summary>
	/// Slot claimable today, from Platform.GetBonusCount; -1 means nothing is claimable. Other
	/// values are reduced modulo 7 in Start.
	/// </summary>
	private int bonusIndex = -1;
	
	/// <summary>
	/// Claimed position from Platform.GetBonusAlreadyGot; 6 or more switches both the display and
	/// the payout to the repeating tables.
	/// </summary>
	private int bonusGotIndex = -1;
	
	public override void OnAwakeInit()
	{
		Debug.Log("!$! MyDailyBonusManager OnAwakeInit =======================================");
		
		instance = this;
		windowData.destroyAfterHide = true;
		GameHelper.InitButtonClickListener(buttonClose, (int)DailyBonusButtonId.BUTTON_CLOSE, this);
		buttonClose.GetComponentInChildren<UILabel>().text = "关闭";
		
		// Rebuilds the arrays from children UI_DAY_0 to UI_DAY_6 when the inspector did not supply
		// exactly seven buttons, disabling every button so Start can enable just today's. If seven
		// were supplied, buttonBonusBg and checkedIcon are kept as assigned and must also hold
		// seven entries, since the next loop writes into them.
		if(buttonBonus == null || buttonBonus.Length != BONUS_ITEM_COUNT) {
			buttonBonus = new Transform[BONUS_ITEM_COUNT];
			buttonBonusBg = new Transform[BONUS_ITEM_COUNT];
			checkedIcon = new Transform[BONUS_ITEM_COUNT];
			for(int i=0; i<BONUS_ITEM_COUNT; i++) {
				buttonBonus[i] = transform.FindChild("UI_DAY_" + i);
				buttonBonus[i].GetComponent<UIButton>().enabled = false;
            }
            // Weekday captions, Monday first, so slot 0 reads as Monday.
            buttonBonus[0].GetComponentInChildren<UILabel>().text = "星期一";
            buttonBonus[1].GetComponentInChildren<UILabel>().text = "星期二";
            buttonBonus[2].GetComponentInChildren<UILabel>().text = "星期三";
            buttonBonus[3].GetComponentInChildren<UILabel>().text = "星期四";
            buttonBonus[4].GetComponentInChildren<UILabel>().text = "星期五";
            buttonBonus[5].GetComponentInChildren<UILabel>().text = "星期六";
            buttonBonus[6].GetComponentInChildren<UILabel>().text = "星期日";

        }
		
		for(int i=0; i<BONUS_ITEM_COUNT; i++) {
			buttonBonusBg[i] = buttonBonus[i].FindChild("UI_kaiShiJieMian_DAY_1");
			checkedIcon[i] = buttonBonus[i].FindChild("UI_duiHao");
			checkedIcon[i].gameObject.SetActiveRecursively(false);
			// The id passed is the slot index, which OnButtonClick compares with bonusIndex.
			GameHelper.InitButtonClickListener(buttonBonus[i].gameObject, i, this);
			
			// light action
			Transform light = buttonBonus[i].Find("light");
		}		
	}
	
	void Start()
	{
		Debug.Log("!$! MyDailyBonusManager Start ====================================");
		
		// Both values are read before any drawing, since the table choice and the marking loops
		// below depend on them.
		bonusIndex = Platform.GetBonusCount();
		bonusGotIndex = Platform.GetBonusAlreadyGot();
		
		Debug.Log("bonusIndex: "+ bonusIndex);
		Debug.Log("bonusGotIndex: "+ bonusGotIndex);
		
		// Same threshold as OnButtonClick, so the amounts shown match the amounts paid. The first
		// cycle shows chest icons with blank amounts on slots 1 and 6; later cycles show diamonds
		// there, scaled to 0.7.
		if(bonusGotIndex < 6) 
		{
			ChangeSpriteName(buttonBonus[0].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
			ChangeSpriteName(buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_baoXiang_" + 4);
			ChangeSpriteName(buttonBonus[2].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
			ChangeSpriteName(buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 3);
			ChangeSpriteName(buttonBonus[4].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
			ChangeSpriteName(buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
			ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 6);
			ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject, "UI_baoXiang_" + 6);
			
			buttonBonus[0].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGold[0];
			buttonBonus[2].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGold[2];
			buttonBonus[4].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGold[4];
			buttonBonus[6].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGold[6];
			
			buttonBonus[6].FindChild("UI_kaiShiJieMian_DAY_jiangLi_2/Label_shuLiang").GetComponent<UILabel>().text = string.Empty;
			
			buttonBonus[1].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty;
			buttonBonus[3].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardDiamond[3];
			buttonBonus[5].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardDiamond[5];
			
		} else {
			ChangeSpriteName(buttonBonus[0].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
			ChangeSpriteName(buttonBonus[1].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
			ChangeSpriteName(buttonBonus[2].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
			ChangeSpriteName(buttonBonus[3].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
			ChangeSpriteName(buttonBonus[4].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 5);
			ChangeSpriteName(buttonBonus[5].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_zuanShi_" + 4);
			ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi").gameObject, "UI_jinBi_" + 6);
			ChangeSpriteName(buttonBonus[6].Find("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject, "UI_zuanShi_" + 6);
			
			buttonBonus[1].FindChild("UI_kaiShiJieMian_DAY_jiangLi").gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			buttonBonus[3].FindChild("UI_kaiShiJieMian_DAY_jiangLi").gameObject.transform.localScale = Vector3.one*0.7f;
			buttonBonus[5].FindChild("UI_kaiShiJieMian_DAY_jiangLi").gameObject.transform.localScale = Vector3.one*0.7f;
			buttonBonus[6].FindChild("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject.transform.localScale = Vector3.one*0.7f;
			
			buttonBonus[0].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGoldRound[0];
			buttonBonus[2].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGoldRound[2];
			buttonBonus[4].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGoldRound[4];
			buttonBonus[6].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardGoldRound[6];
			
			buttonBonus[6].FindChild("UI_kaiShiJieMian_DAY_jiangLi_2/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardDiamondRound[6];
			
			buttonBonus[1].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardDiamondRound[1];
			buttonBonus[3].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardDiamondRound[3];
			buttonBonus[5].FindChild("UI_kaiShiJieMian_DAY_jiangLi/Label_shuLiang").GetComponent<UILabel>().text = string.Empty + dailyRewardDiamondRound[5];
		}
		
		for(int i=0; i<BONUS_ITEM_COUNT; ++i) {
			buttonBonus[i].FindChild("UI_kaiShiJieMian_DAY_jiangLi").gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
		
		buttonBonus[6].FindChild("UI_kaiShiJieMian_DAY_jiangLi_2").gameObject.GetComponent<UISprite>().MakePixelPerfect();
		
		// With nothing to claim, every slot up to bonusGotIndex modulo 7 is checked. For example 9
		// becomes 2, so slots 0 to 2 are checked and slots 3 to 6 get the future background.
		if(bonusIndex == -1) { // 7日签到完毕
			bonusGotIndex = bonusGotIndex % 7;
			for(int i=0; i<BONUS_ITEM_COUNT; i++) {
			
				ChangeButtonSpriteName(buttonBonus[i].gameObject, i>bonusGotIndex ? bgTomorrow : bgYesterday);
				checkedIcon[i].gameObject.SetActiveRecursively(i<=bonusGotIndex);
			}		
			
		} else { // 7日签到中
			// For example a count of 10 becomes slot 3: slot 3 gets the today background and an
			// enabled button, slots 0 to 2 are checked, slots 4 to 6 stay unchecked.
			bonusIndex = bonusIndex % 7;
			
			// day of today
			if(bonusIndex >= 0 & bonusIndex < BONUS_ITEM_COUNT) {
				ChangeButtonSpriteName(buttonBonus[bonusIndex].gameObject, bgToday);
				buttonBonus[bonusIndex].GetComponent<UIButton>().enabled = true;
			}
			
			// another days
			for(int i=0; i<BONUS_ITEM_COUNT; i++) {
				if(i != bonusIndex) {
					ChangeButtonSpriteName(buttonBonus[i].gameObject, i>=bonusIndex ? bgTomorrow : bgYesterday);
					checkedIcon[i].gameObject.SetActiveRecursively(i<bonusIndex);
				}			
			}		
		}
	}
	
	/// <summary>
	/// Handles the close button and all seven slots. Only a click whose id equals today's slot pays
	/// out; the close button or any other slot plays the button sound and returns to the main UI.
	/// </summary>
	public void OnButtonClick(string buttonName, int buttonId)
	{
		if(buttonId == (int)DailyBonusButtonId.BUTTON_CLOSE || buttonId != bonusIndex) {
			AudioController.instance.play(AudioType.s_button);
            UI_main.instance.daily2MainUIChange();		
		
		} else if(buttonId >= 0 && buttonId < buttonBonus.Length && bonusIndex >= 0) {
			AudioController.instance.play(AudioType.s_coin);
			// The slot is locked, given the past background and checked before any reward is
			// added.
			buttonBonus[bonusIndex%BONUS_ITEM_COUNT].GetComponent<UIButton>().enabled = false;
			
			ChangeButtonSpriteName(buttonBonus[bonusIndex%BONUS_ITEM_COUNT].gameObject, bgYesterday);
			checkedIcon[bonusIndex%BONUS_ITEM_COUNT].gameObject.SetActiveRecursively(true);
			
			if(bonusGotIndex < BONUS_ITEM_COUNT - 1) { // 首次7日签到中
				// bonusIndex was already reduced to 0..6 in Start, so these lookups stay in range.
				int rewardGold = dailyRewardGold[bonusIndex];
				int rewardDiamond = dailyRewardDiamond[bonusIndex];
				
				// 第二天（index1） 与第七天（index6） 有宝箱奖励
				if(bonusIndex==1 || bonusIndex==6) {
                    // The chest is shown, opened and added to the main UI before currency is
                    // added.
                    Chest b = new Chest(dailyRewardChest[bonusIndex],0,BoxState.canBeOpened);
                    UI_newBox.instance.showNewRewardChest(ref b);
                    b.openBox();
                    UI_main.instance.addNewItemToUI();
					
				}
				
				// 增加货币
				MyGameData.addMoney(rewardGold);
				MyGameData.addDiamond(rewardDiamond);
				// Player data is written after both amounts are added, then Platform.SetBonusCount
				// is called.
				MyPrefsControl.writePlayerInfo();
				
				// 领取日期递增
				Platform.SetBonusCount();
				
			} else { // 轮回7日签到中
				// The repeating cycle pays currency only, with no chest.
				int rewardGoldRound = dailyRewardGoldRound[bonusIndex%BONUS_ITEM_COUNT];
				int rewardDiamondRound = dailyRewardDiamondRound[bonusIndex%BONUS_ITEM_COUNT];
				
				// 增加货币
				MyGameData.addMoney(rewardGoldRound);
				MyGameData.addDiamond(rewardDiamondRound);
				MyPrefsControl.writePlayerInfo();
				
				// 领取日期递增
				Platform.SetBonusCount();
			}
		}
	}
	
	/// <summary>
	/// Does nothing when the object or its UISprite is missing; otherwise swaps the sprite and
	/// resizes it with MakePixelPerfect.
	/// </summary>
	public static void ChangeSpriteName(GameObject go, string spriteName)
	{
		if(go == null) return;
		UISprite us = go.GetComponent<UISprite>();
		if(us == null) return;
		us.spriteName = spriteName;
		us.MakePixelPerfect();
	}
	
	/// <summary>
	/// Sets the normal, pressed, hover and disabled sprites to one name, so a slot keeps the same
	/// background whether its button is enabled or not, which matters after Start and OnButtonClick
	/// disable buttons.
	/// </summary>
	public static void ChangeButtonSpriteName(GameObject go, string spriteName)
	{
		ChangeSpriteName(go, spriteName);
		
		UIButton ub = go.GetComponent<UIButton>();
		if(ub == null) return;
		ub.normalSprite = spriteName;
		ub.disabledSprite = spriteName;
		ub.pressedSprite = spriteName;
		ub.hoverSprite = spriteName;
	}
	
	void Update()
	{
		
	}
	
}
