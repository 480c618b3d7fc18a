/*
 * Instantiates dialog prefabs by name and tracks open dialogs on a stack. Awake sets the static
 * instance and creates the stack, so other scripts can use instance only after it runs. OpenDialog
 * does not touch the stack, and callers push and pop dialogs themselves.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MainContainer : MonoBehaviour {
    
    /// <summary>
    /// Each constant names a prefab that OpenDialog loads from a Resources/UI folder.
    /// </summary>
    public const string PANEL_NAME_SIGN = "SignPanel";

    public const string PANEL_NAME_SETTING = "SettingPanel";
    public const string PANEL_NAME_LIMIT = "LimitSellPanel";
    public const string PANEL_NAME_CRED = "CredictsPanel";

    public const string PANEL_NAME_DAILYSHOP = "DailyShopPanel";
    public const string PANEL_NAME_MISSIONBIG = "MissionBig";
    public const string PANEL_NAME_MISSIONBOARD = "MissionBoard";
    public const string PANEL_NAME_STOREPANEL = "StorePanel";


    public const string PANEL_NAME_PAY = "DialogPay";
    public const string PANEL_NAME_RANCH = "DialogRanch";
    public const string PANEL_NAME_PRODUCE = "DialogProduce";
    public const string PANEL_NAME_STORAGE = "DialogStorage";
    public const string PANEL_NAME_UPGRADE = "DialogUpgrade";
    public const string PANEL_NAME_COMFIRM = "DialogComfirm";
    public const string PANEL_NAME_HELP = "PanelHelp";
    public const string PANEL_NAME_QUIT = "DialogQuit";
    public const string PANEL_NAME_RATE = "RatePanel";




    public static MainContainer instance;

    public Stack<BaseDialog> stackDialog;
    // Use this for initialization
    void Awake() {
        instance = this;
        stackDialog = new Stack<BaseDialog>();
    }
// Update is called once per frame
    void Update () {
	}

    public Transform OpenDialog(string panelName){
        UnityEngine.Object obj = Resources.Load("UI/" + panelName);
        GameObject gob = Instantiate(obj) as GameObject;
        // Parenting under this container keeps world scale, so localScale is reset to one
        // afterwards.
        gob.transform.parent = this.transform;
        gob.transform.localScale = Vector3.one;
        obj = null;

        return gob.transform;
    }

    public void PushDialog(BaseDialog dialog){
        // The same dialog can be pushed more than once, because nothing checks for duplicates.
        stackDialog.Push(dialog);
    }

   public BaseDialog PopDialog(){
       // Pop and Peek return null on an empty stack instead of throwing.
       if (stackDialog.Count > 0) {
           return stackDialog.Pop();
       }

       return null;
    }

   public BaseDialog PeekDialog(){
       if (stackDialog.Count > 0) {
           return stackDialog.Peek();
       }

       return null;
    }

    public int CountDialog(){
        return stackDialog.Count;
    }
}
