/*
 * A dialog that shrinks to zero scale and then hides itself when its exit button is clicked; Awake
 * stores the newest instance in the static field, and Start wires the click.
 */
using UnityEngine;

public class UI_unLockLevel : BaseDialog {
	public Transform exit;
	public static UI_unLockLevel instance;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	void Start () {
		UIEventListener.Get(exit.gameObject).onClick = exitClick;
		exit.gameObject.AddComponent<UI_ButtonPress>();
	}
	
	void exitClick(GameObject go)
	{
		closeScale(0.3f);
	}
	
	public override void closeScale(float time)
	{
		BeforeClose();
		isOpen=false;
		// Runs for 70% of the given time. Deactivation waits for the tween to finish, but
		// AfterClose runs right away.
		TweenScale temp  =TweenScale.Begin(gameObject,time*0.7f,Vector3.zero);
		temp.SetOnFinished(()=>{
			gameObject.SetActiveRecursively(false);
		});
		AfterClose();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	protected override void BeforeClose()
	{
		
	}
	protected override void AfterClose()
	{
		
	}
}
