/*
 * Shows the battle clock and the pre-start countdown image on the battle HUD. Each physics step,
 * FixedUpdate first updates the countdown sprite from BattleControlCenter.totalTime. It then
 * formats BattleControlCenter.gameDaoJiShiTime as a zero-padded minutes:seconds label. The
 * countdown sprite is switched off once the game state leaves preStart, and whenever the
 * new-player guide is running.
 */
using UnityEngine;

public class UI_gameTime : MonoBehaviour
{

	public UILabel timeLabel;
	public UISprite daojishi;
	/// <summary>
	/// Counts down from 3 toward 0 only while totalTime is in [1, 2); each FixedUpdate in that
	/// window lowers it by one. The sprite choice below reads totalTime, not this field.
	/// </summary>
	private int daojishiNum = 3;

	
    void Start()
    {
		if(!NewPlayerGuide.isOnGuide){
        	AudioController.instance.play(AudioType.s_air_01);
		}
		
    }
    
    // Update is called once per frame
    void Update()
    {
       
    }

	
	void FixedUpdate ()
	{
		showPreDaoJiShi();
		
		// The cast drops the fraction: 125.7 becomes 125, so seconds 5 and minutes 2 are shown as
		// 02:05.
		int gameDaoJiShiTime = (int)BattleControlCenter.gameDaoJiShiTime;
		
		
		int seconds = gameDaoJiShiTime % 60;
		int minutes = gameDaoJiShiTime / 60;

		string currentSeconds = string.Empty + seconds;
		string currentMinutes = string.Empty + minutes;

		if (seconds <= 9) {
			currentSeconds = "0" + currentSeconds;
		}

		// Only single digits are padded; 100 or more minutes shows three digits.
		if (minutes <= 9) {
			currentMinutes = "0" + currentMinutes;
		}

		timeLabel.text = currentMinutes + ":" + currentSeconds;    
    }
	
	void showPreDaoJiShi ()
	{
		if (BattleControlCenter.myGameState == BattleControlCenter.GameState.preStart) {
			if (daojishiNum == 3) {
				if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2) {
					daojishiNum = 2;
				}
			} else if (daojishiNum == 2) {
				if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2) {
					daojishiNum = 1;
				}
			} else if (daojishiNum == 1) {
				if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2) {
					daojishiNum = 0;
				}
			}
			// Each one-second band of totalTime picks UI_GO_1 to UI_GO_4; from 4 on, the last
			// chosen sprite stays.
			if (BattleControlCenter.totalTime >= 0 && BattleControlCenter.totalTime < 1) {
				daojishi.spriteName = "UI_GO_" + 1;
				daojishi.MakePixelPerfect();
			} else if (BattleControlCenter.totalTime >= 1 && BattleControlCenter.totalTime < 2) {
				daojishi.spriteName = "UI_GO_" + 2;
				daojishi.MakePixelPerfect();
			} else if (BattleControlCenter.totalTime >= 2 && BattleControlCenter.totalTime < 3) {
				daojishi.spriteName = "UI_GO_" + 3;
				daojishi.MakePixelPerfect();
			} else if (BattleControlCenter.totalTime >= 3 && BattleControlCenter.totalTime < 4) {
				daojishi.spriteName = "UI_GO_" + 4;
				daojishi.MakePixelPerfect();
			}
		} else if (daojishi.enabled) {
			daojishi.enabled = false;
		}
		// This runs after the preStart branch, so the guide hides the sprite even during the
		// countdown.
		if (NewPlayerGuide.isOnGuide && daojishi.enabled) {
			daojishi.enabled = false;
		}
	}
	
}
