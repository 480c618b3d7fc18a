/*
 * Rating prompt dialog: the exit and rate buttons both shrink it closed, and the rate button also
 * calls Platform.Rating.
 */
using UnityEngine;

public class UI_rate : BaseDialog {
	public Transform rateButton;
	public Transform exit;

	public static UI_rate instance;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	void Start () {
		Debug.Log("!$! UI_rate Start =================================================================");

		UIEventListener.Get(exit.gameObject).onClick = exitClick;
		exit.gameObject.AddComponent<UI_ButtonPress>();
		// Start invokes the exit handler itself, so the dialog starts closing as soon as it is set
		// up.
		exitClick(exit.gameObject);

		UIEventListener.Get(rateButton.gameObject).onClick = rateClick;
		rateButton.gameObject.AddComponent<UI_ButtonPress>();

		
	}

	void exitClick(GameObject go)
	{
		closeScale(0.3f);
		
	}
	void rateClick(GameObject go)
	{
		closeScale(0.3f);
		Platform.Rating();
	}

	// Update is called once per frame
	void Update () {

	}
	
	public override void closeScale(float time)
	{
		BeforeClose();
		isOpen=false;
		// The shrink uses 70% of the given time (0.21 s for 0.3). The object is only deactivated
		// when the tween finishes, while AfterClose runs right away.
		TweenScale temp  =TweenScale.Begin(gameObject,time*0.7f,Vector3.zero);
		temp.SetOnFinished(()=>{
			gameObject.SetActiveRecursively(false);
		});
		AfterClose();
	}		
	protected override void BeforeClose()
	{

	}
	protected override void AfterClose()
	{

	}
}
