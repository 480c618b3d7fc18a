/*
 * Rating prompt. Both buttons play the button sound first; close (10001) only dismisses, while
 * rate (10002) dismisses and then calls Platform.Rating.
 */
using UnityEngine;

public class DialogRate : Dialog, OnButtonClickListener
{
	public UIButton buttonClose;
	public UIButton buttonRate;
	public UIAtlas atlas;
	
	///////////////////////////////////////
	
	public string darkSpriteName = "Mask02";
	
	///////////////////////////////////////
	public override int Key()
	{
		return (int)WindowID.Dialog_Rating;
	}
	
	public override void OnAwakeInit()
	{
		windowData.destroyAfterHide = true;
		
		GameHelper.InitButtonClickListener(buttonClose, 10001, this);
		GameHelper.InitButtonClickListener(buttonRate, 10002, this);
	}
	
	/// <summary>
	/// Reskins the background object handed over by Dialog with darkSpriteName from this dialog's
	/// atlas; a missing object or sprite is skipped.
	/// </summary>
	public override void OnAddColliderBg(GameObject obj)
	{
		if(obj == null) return;
		UISprite sprite = obj.GetComponent<UISprite>();
		if(sprite == null) return;
		sprite.atlas = atlas;
		sprite.spriteName = darkSpriteName;
	}
	
	public void OnButtonClick(string buttonName, int buttonId)
	{
		SoundManager.PlaySound(SoundManager.SOUND_BUTTON, true, false);

		switch(buttonId)
		{
			case 10001:
				Dismiss();
				break;

			case 10002:
				Dismiss();
				Platform.Rating();
				break;
		}
	}
}
