/*
 * Shows an exit-confirmation dialog whose title and three buttons switch between two layouts,
 * depending on whether a small full-screen ad is on screen. Start requests the ad, picks a layout
 * from ad-free status and ad readiness, and wires the button clicks. While the dialog is open,
 * Update picks the layout again every frame from whether the ad is showing. Yes quits, No closes
 * the dialog and hides the ad, and More Games leaves the dialog open.
 */
using UnityEngine;

public class UI_exit : BaseDialog {
	
	public UILabel Title;
	public UISprite Yes;
	public UISprite No;
	public UISprite MoreGames;
	public UISprite RedPoint;

	public bool haAds;

	/// <summary>
	/// The Init positions spread the title up and the buttons down for when an ad shows; the Last
	/// positions below draw them toward the centre.
	/// </summary>
	Vector3 TitleInitPos = new Vector3(5,177,0);
	Vector3 YesInitPos = new Vector3(-187,-172,0);
	Vector3 NoInitPos = new Vector3(173,-172,0);
	Vector3 MoreGamesInitPos = new Vector3(-7,-172,0);

	Vector3 TitleLastPos = new Vector3(5,75,0);
	Vector3 YesLastPos = new Vector3(-187,-26,0);
	Vector3 NoLastPos = new Vector3(173,-26,0);
	Vector3 MoreGamesLastPos = new Vector3(-7,-26,0);

	public void Start()
	{

		Platform.ShowFullScreenExitSmall ();
		SetToHaveAdPos ();
		
		// The ad-free or not-ready case overrides the have-ad layout set just above.
		if (Platform.IsAdsFree () || !Platform.IsFullScreenSmallReady ()) 
		{

			SetToNoAdPos();
		}
		else
			SetToHaveAdPos();


		UIEventListener.Get(Yes.gameObject).onClick = YesPressed;
		UIEventListener.Get(No.gameObject).onClick = NoPressed;
		UIEventListener.Get(MoreGames.gameObject).onClick = MoreGamePressed;

		Yes.gameObject.AddComponent<UI_ButtonPress> ();
		No.gameObject.AddComponent<UI_ButtonPress> ();
		MoreGames.gameObject.AddComponent<UI_ButtonPress> ();
	}

	public void SetToHaveAdPos()
	{
		haAds = true;
		Title.transform.localPosition = TitleInitPos;
		Yes.transform.localPosition = YesInitPos;
		No.transform.localPosition = NoInitPos;
		MoreGames.transform.localPosition = MoreGamesInitPos;
	}
	public void SetToNoAdPos()
	{
		haAds = false;
		Title.transform.localPosition = TitleLastPos;
		Yes.transform.localPosition = YesLastPos;
		No.transform.localPosition = NoLastPos;
		MoreGames.transform.localPosition = MoreGamesLastPos;
	}
	public void YesPressed(GameObject g)
	{
		Platform.SetNotificationAlarm ();
		closeScale (0.3f);
		// Quit runs at once, without waiting for the close tween to finish.
		Application.Quit ();
	}
	public void NoPressed(GameObject g)
	{
		closeScale (0.3f);
		Platform.HideFullScreenSmall ();
	}
	public void MoreGamePressed(GameObject g)
	{
		Platform.ShowMoreGames();
	}
	
	public override void closeScale(float time)
	{
		BeforeClose();
		// The shrink takes 70% of the given time, so 0.3 gives 0.21 seconds; AfterClose runs
		// immediately, not when the tween ends.
		TweenScale tS = TweenScale.Begin(this.gameObject, time *0.7f, Vector3.zero);
		tS.SetOnFinished(new EventDelegate.Callback( () => {
			this.gameObject.SetActiveRecursively(false);
		}));
		
		AfterClose();
	}

	protected override void BeforeClose()
	{
		this.isOpen=false;
	}
	
	
	protected override void AfterClose()
	{
		
	}

	void Update()
	{
		// BeforeClose clears isOpen, so layout switching stops once closing begins.
		if (isOpen) {
			if (Platform.IsFullScreenSmallShowing ()) {
				Title.transform.localPosition = TitleInitPos;
				Yes.transform.localPosition = YesInitPos;
				No.transform.localPosition = NoInitPos;
				MoreGames.transform.localPosition = MoreGamesInitPos;
				haAds = true;
			}
			else
			{
				Title.transform.localPosition = TitleLastPos;
				Yes.transform.localPosition = YesLastPos;
				No.transform.localPosition = NoLastPos;
				MoreGames.transform.localPosition = MoreGamesLastPos;
				haAds =false;
			}
		}
	}
}
