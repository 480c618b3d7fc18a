/*
 * Exit confirmation dialog with exit (id 10), cancel (11) and more-games (12) buttons. On show, if
 * Platform reports its small full-screen view ready, it displays that view. The title is then
 * pushed up and the buttons down by yy to leave room; otherwise the layout is compact and the
 * feature view is shown. MoveToPos is registered with Platform when the dialog first wakes and
 * unregistered in Dismiss. When Platform signals that the full-screen view closed, the widgets
 * tween back to the compact layout.
 */
using UnityEngine;

public class DialogExit : Dialog, OnButtonClickListener
{
	public GameObject title;
	public GameObject buttonExit;
	public GameObject buttonMoreGame;
	public GameObject buttonCancel;
	
	/////////////////////////////////////////////
	private float xx;
	private float yy;
	
	/////////////////////////////////////////////
	public override int Key()
	{
		return (int)WindowID.Dialog_Exit;
	}
	
	public override void OnAwakeInit()
	{
		// yy is the vertical gap for the spread-out layout and xx the horizontal spacing between
		// buttons; portrait gets the taller gap.
		if (Doodle.DConsts.isPortrait) {
			yy = 240f;
			xx = 145f;
		} else {
			yy = 170f;
			xx = 145f;
		}
		windowData.destroyAfterHide = true;
		
		GameHelper.InitButtonClickListener(buttonExit, 10, this);
		GameHelper.InitButtonClickListener(buttonCancel, 11, this);
		GameHelper.InitButtonClickListener(buttonMoreGame, 12, this);
		
		// Paired with the unregister in Dismiss so Platform keeps no callback to a destroyed
		// dialog.
		Platform.Instance.RegisterFullScreenExitClosedListener(MoveToPos);
	}
	
	public override void OnShowWindow(WindowCoreData data = null)
	{
		base.OnShowWindow(data);
		
		if(Platform.IsFullScreenSmallReady())
		{
			Debug.Log("!$! 11111111111111");
			Platform.ShowFullScreenExitSmall();
			
			
			title.transform.localPosition = new Vector3(0, yy, 0);
			buttonExit.transform.localPosition = new Vector3(-xx, -yy, 0);
			buttonMoreGame.transform.localPosition = new Vector3(0, -yy, 0);
			buttonCancel.transform.localPosition = new Vector3(xx, -yy, 0);
			
			Platform.HideFeatureView();
		}
		else
		{
			Debug.Log("!$! 22222222222");
			title.transform.localPosition = new Vector3(0, 100, 0);
			buttonExit.transform.localPosition = new Vector3(-xx, 0, 0);
			buttonMoreGame.transform.localPosition = new Vector3(0, 0, 0);
			buttonCancel.transform.localPosition = new Vector3(xx, 0, 0);
			
			Platform.ShowFeatureView();
		}
	}
	
	public void OnButtonClick(string buttonName, int buttonId)
	{
		switch(buttonId)
		{
		case 11:
			{
				Platform.HideFullScreenSmall();
				Dismiss();
			}
		
		break;
		
		case 10:
			{
				// The alarm is set before Quit, because nothing after Quit is guaranteed to run.
				Platform.SetNotificationAlarm();
				Application.Quit();
			}
		
		break;
		
		case 12:
			{
				Platform.ShowMoreGames();
				Dismiss();
			}
		
		break;

		// Id 13 first closes the small full-screen view if it is showing and returns to the
		// compact layout; only a press while it is not showing closes the dialog.
		case 13:
			{
				if(Platform.IsFullScreenSmallShowing()) 
				{
					Platform.HideFullScreenSmall();
					MoveToPos();
				}
				else
				{
					Dismiss();
				}
			}
			
		break;
		}
	}
	
	public override void Dismiss()
	{
		Platform.Instance.UnRegisterFullScreenExitClosedListener(MoveToPos);
		base.Dismiss();
		Platform.HideFeatureView();
	}
	
	public void MoveToPos()
	{
		// Ignores the callback once the dialog is hidden or disabled.
		if(!gameObject.active || !isEnable)
		{
			return;
		}

		// The 0.2-second tweens end at the same positions as the compact branch of OnShowWindow.
		TweenPosition.Begin(title, 0.2f, new Vector3(0, 100, 0));
		TweenPosition.Begin(buttonExit, 0.2f, new Vector3(-xx, 0, 0));
		TweenPosition.Begin(buttonMoreGame, 0.2f, new Vector3(0, 0, 0));
		TweenPosition.Begin(buttonCancel, 0.2f, new Vector3(xx, 0, 0));
	}
}
