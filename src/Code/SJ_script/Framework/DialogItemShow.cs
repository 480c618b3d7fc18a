/*
 * Item detail popup filled from a PlayerItemData. It looks up the item's name, icon file and kind
 * in MyGameData, shows attack or HP depending on the kind, and shows power. It then lights a row
 * of five star slots for the item's star level. The star row sits at other offsets when itemIcon
 * is absent, because the layout differs then.
 */
using UnityEngine;

public class DialogItemShow : BaseDialog {
    public UILabel itemName;
    public UISprite itemIcon;
    public UISprite atkLife;
    public UILabel atkLifeNum;
    public UISprite power;
    public UILabel powerNum;

    public Transform starTotal;
    public Transform[] stars = new Transform[5];

    public void setDialogByData(PlayerItemData playerItemData)
    {
        int typeId0 = playerItemData.typeId;
        string kind = MyGameData.getKindByTyoeId(typeId0);
        itemName.text = MyGameData.getShowNameByTyoeId(typeId0);
        if (itemIcon != null)
        {
            string iconNameOrigin0 = MyGameData.getFileNameByTyoeId(typeId0);
            int stage = playerItemData.stage;
            // Integer division gives the icon tier: stages 0–4 give 1, stages 5–9 give 2, and so
            // on.
            int iconIndex1 = (stage / 5) + 1;

            // Swaps the file name's last character for the tier; for example, tier 2 turns a name
            // ending in "1" into one ending in "2".
            string iconNameFinal = iconNameOrigin0.Substring(0, iconNameOrigin0.Length - 1) + iconIndex1;
            itemIcon.spriteName = iconNameFinal;
        }

        // Kind "3" shows attack, and every other kind shows HP; both values are truncated to int.
        if (kind == "3")
        {
            atkLife.spriteName = "UI_gongJiLi_1";
            atkLifeNum.text = string.Empty + (int)playerItemData.attack;
        }
        else
        {
            atkLife.spriteName = "UI_shengMingZhi_1";
            atkLifeNum.text = string.Empty + (int)playerItemData.itemHP;
        }
        powerNum.text = string.Empty + playerItemData.power;

        // star is zero-based, so star 0 shows one star; any count outside 1–5 matches no case and
        // leaves the slots as they were.
        int stars0 = playerItemData.star + 1;
        // 星级根据size设置星星span

        if (itemIcon != null)
        {
            // Default row position, kept for odd counts.
            starTotal.localPosition = new Vector3(0,23,0);
        }
        else
        {
            starTotal.localPosition = new Vector3(11, 57.8f, 0);
        }

        // 开启星级至本等级表示星
        switch (stars0)
        {
            // Odd counts light slots centred on slot 2, so the row needs no shift.
            case 1:
                stars[0].gameObject.active = false;
                stars[1].gameObject.active = false;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = false;
                stars[4].gameObject.active = false;
                break;
            // Even counts light slots starting at slot 0, so the whole row is moved to centre
            // them.
            case 2:
                stars[0].gameObject.active = true;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = false;
                stars[3].gameObject.active = false;
                stars[4].gameObject.active = false;

                if (itemIcon != null)
                {
                    starTotal.localPosition = new Vector3(43, 23, 0);
                }
                else
                {
                    starTotal.localPosition = new Vector3(40, 57.8f, 0);
                }

                break;
            case 3:
                stars[0].gameObject.active = false;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = true;
                stars[4].gameObject.active = false;
                break;
            case 4:
                stars[0].gameObject.active = true;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = true;
                stars[4].gameObject.active = false;

                if (itemIcon != null)
                {
                    starTotal.localPosition = new Vector3(13, 23, 0);
                }
                else
                {
                    starTotal.localPosition = new Vector3(10, 57.8f, 0);
                }

                break;
            case 5:
                stars[0].gameObject.active = true;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = true;
                stars[4].gameObject.active = true;
                break;
        }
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
