using UnityEngine;
/// <summary>
/// Shows a sale dialog with a countdown of MyGameData.currentSaleTime as HH:MM:SS. Its buy button
/// starts billing for coin SKU 12 and then closes the dialog with a shrink tween.
/// </summary>
public class UI_sales : BaseDialog
{
    public static UI_sales instance;
    public UILabel daojishi;
    public Transform exit;
    public Transform buy;

    public static bool preOpen;
    void Awake()
    {

    }
	// Use this for initialization
	void Start ()
	{
	    // instance is set in Start, not Awake, so it is null until the first frame after
	    // activation.
	    instance = this;
        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        exit.gameObject.AddComponent<UI_ButtonPress>();

        UIEventListener.Get(buy.gameObject).onClick = buyClick;
        buy.gameObject.AddComponent<UI_ButtonPress>();
        

   
	}
	
    void exitClick(GameObject go)
    {
        closeScale(0.3f);
    }
    void buyClick(GameObject go)
    {
        buyItems();
    }
    public void buyItems()
    {
        Platform.Billing(Platform.coinSkus[12]);
        closeScale(0.3f);
    }
    public override void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        // The shrink takes 70% of the given time, and the object is deactivated only when the
        // tween finishes. AfterClose runs right away, before the tween ends.
        TweenScale script = TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero);
        script.SetOnFinished(() => { gameObject.SetActiveRecursively(false); });
        AfterClose();
    }
	// Update is called once per frame
	void Update ()
	{
        // Example: 3725 seconds gives hour 1, min (3725 - 3600) / 60 = 2, sec 5, shown as
        // "01:02:05".
        int saleTime = (int)MyGameData.currentSaleTime;
        int hour = saleTime / 3600;
        int min = (saleTime - hour * 3600) / 60;
        int sec = (saleTime - hour * 3600 - min * 60);
        daojishi.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec); 
	}

    protected override void BeforeClose()
    {
    }
    protected override void AfterClose()
    {
    }
}
