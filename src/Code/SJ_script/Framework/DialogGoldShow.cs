/*
 * Reward popup that shows a money or diamond amount by filling the name label, optional large
 * icon, small currency sprite and amount text.
 */
using UnityEngine;

public class DialogGoldShow : BaseDialog {
    public UILabel itemName;
    public UISprite itemIcon;
    public UISprite gold;
    public UILabel gold_num;

    public void setGoldDialogByMoney(int gold0)
    {
        Debug.Log("gold： " + gold0);
        itemName.text = "MONEY";
        //zuanShi icon + gold_icon
        if (itemIcon != null)
        {
            // Only itemIcon may be left unassigned; the other widgets are used without a null
            // check.
            itemIcon.spriteName = "UI_jinBi_4";
        }
        gold.spriteName = "UI_jinBi_1";
        gold_num.text = string.Empty + gold0;
    }

    public void setGoldDialogByDiamond(int diamond0)
    {
        Debug.Log("gold： " + diamond0);
        itemName.text = "DIAMOND";
        //zuanShi icon + gold_icon
        if (itemIcon != null)
        {
            itemIcon.spriteName = "UI_zuanShi_2";
            // Diamond sprites are resized to their native pixel size, while money sprites keep the
            // widget's set size.
            itemIcon.MakePixelPerfect();
        }
        gold.spriteName = "UI_zuanShi_1";
        gold.MakePixelPerfect();
        gold_num.text = string.Empty + diamond0;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    protected override void BeforeClose()
    {
    }

    protected override void AfterClose()
    {
    }
}
