/*
 * Runs a three-tab shop panel for gold, diamonds and chests, built from child objects that Awake
 * finds by path. Tab clicks go through onTypeChooseClick into changeGoodsType, which restyles the
 * tabs and refills the goods slots from the static tables. Slot clicks go through onGoodsClick
 * into buyGoods. In gold and diamond mode a click asks Platform.Instance.WatchVideo for a video,
 * and its callback grants a fixed reward through WatchVideoSuccess. In chest mode a click spends
 * diamonds, saves the player, opens a new Chest and adds its items to UI_main's lists.
 */
using UnityEngine;

public class MyStoreManager : MonoBehaviour {

    private const int BONUS_ITEM_COUNT = 7;
    /// <summary>
    /// The goods tables are parallel by slot index: slot i shows goodsGold[i] or goodsDiamond[i]
    /// with price[i], and chest slot i costs priceChest[i] diamonds for chest type goodsChest[i].
    /// The chest tables hold three entries, so chest code reads only slots 0 to 2.
    /// </summary>
    public static int[] goodsDiamond = new int[] { 5, 130, 300, 650, 1700, 3500 };
    public static int[] goodsGold = new int[] { 100, 13000, 30000, 65000, 170000, 350000 };
    public static int[] goodsChest = new int[] { 4, 5, 6 };
    public static float[] price = new float[] { 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };
    public static int[] priceChest = new int[] { 49, 69, 99 };
    public GameObject buttonClose;

    public GameObject dialogPrefab;

    public UnityEngine.Transform[] buttonGoodsType;
    public UnityEngine.Transform[] buttonGoodsTypeIcon;

    public UnityEngine.Transform[] buttonGoods;
    public UnityEngine.Transform[] goodsIcon;
    public UILabel[] priceLabel;
    public UILabel[] countLabel;
    public UnityEngine.Transform[] moneyIcon;
    public UnityEngine.Transform[] adFree;

    public GoodsType currentGoodsType = GoodsType.gold;

    private int bonusIndex = 0;

    public enum GoodsType {
        gold = 0,
        diamond = 1,
        Chest = 2,
    }

    public UI_main ui_main;
    /// <summary>
    /// In typeSpiriteName, index 0 is the selected tab frame and 1 the unselected one. For the
    /// per-tab icon pairs, changeGoodsType gives index 1 to the selected tab and index 0 to the
    /// others.
    /// </summary>
    private string[] typeSpiriteName = new string[] { "UI_xiaoXiaoKuang_2", "UI_xiaoXiaoKuang_1" };
    private string[] typeSpiriteName_0 = new string[] { "UI_mai_jinBi", "UI_mai_jinBi_1" };
    private string[] typeSpiriteName_1 = new string[] { "UI_mai_zuanShi", "UI_mai_zuanShi_1" };
    private string[] typeSpiriteName_2 = new string[] { "UI_mai_baoXiang", "UI_mai_baoXiang_1" };
    private string[] goldSpiriteName = new string[] { "UI_jinBi_2", "UI_jinBi_3", "UI_jinBi_4", "UI_jinBi_5", "UI_jinBi_6", "UI_jinBi_7" };
    private string[] diamondSpiriteName = new string[] { "UI_zuanShi_2", "UI_zuanShi_3", "UI_zuanShi_4", "UI_zuanShi_5", "UI_zuanShi_6", "UI_zuanShi_7" };
    private string[] chestSpiriteName = new string[] { "UI_baoXiang_4", "UI_baoXiang_5", "UI_baoXiang_6" };


    /// <summary>
    /// Fills every reference array before the first changeGoodsType call, because that method
    /// indexes them directly. Each FindChild path must exist, since its result is dereferenced at
    /// once. Tabs must be named type_0 to type_2, which onTypeChooseClick also relies on.
    /// </summary>
    void Awake(){
        instance = this;
        buttonGoodsType = new Transform[3];
        buttonGoodsTypeIcon = new Transform[3];
        buttonGoods = new Transform[6];
        goodsIcon = new Transform[6];
        priceLabel = new UILabel[6];
        countLabel = new UILabel[6];
        moneyIcon = new Transform[6];
        adFree = new Transform[5];
        for (int i = 0; i < 3; i++) {
            
            buttonGoodsType[i] = this.transform.FindChild("type_" + i);
            buttonGoodsTypeIcon[i] = buttonGoodsType[i].FindChild("Sprite");

            UIEventListener.Get(buttonGoodsType[i].gameObject).onClick = this.onTypeChooseClick;
        }
        for (int i = 0; i < 6; i++) {
            // Goods panels are named _diBan_1 to _diBan_6, and onGoodsClick parses that final
            // digit back into the slot index, so the names and this loop must agree. Slots start
            // with gold counts and the price table until changeGoodsType overwrites them.
            buttonGoods[i] = this.transform.FindChild("UI_gouMaiJieMian_diBan_da/UI_gouMaiJieMian_diBan_" + (i + 1));
            goodsIcon[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_diBan_qian_1");
            ChangeButtonSpriteName(goodsIcon[i].gameObject, goldSpiriteName[i]);
            countLabel[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_anNiu_1/Label_shuLiang").GetComponent<UILabel>();
            countLabel[i].text = "" + goodsGold[i];
            priceLabel[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_anNiu_1/Label_qian").GetComponent<UILabel>();
            priceLabel[i].text = "" + price[i];
            moneyIcon[i] = buttonGoods[i].transform.FindChild("UI_gouMaiJieMian_anNiu_1/icon_qian");
            UIEventListener.Get(buttonGoods[i].gameObject).onClick = this.onGoodsClick;

            buttonGoods[i].gameObject.AddComponent<UI_ButtonPress>();
        }

        // adFree holds five entries taken from slots 1 to 5, so adFree[i] belongs to buttonGoods[i
        // + 1]. Slot 0 has no entry.
        for (int i = 0; i < 5; i++) {
            if (i < 5)
            {
                adFree[i] = buttonGoods[i + 1].transform.FindChild("Sprite/Sprite");
            }
        }
        // Opens on the gold tab, which applies the tab styling and hides slots 1 to 5.
        onTypeChooseClick(buttonGoodsType[0].gameObject);
    }



    void onGoodsClick(GameObject go) {
        // Takes the last character of the clicked panel's name and subtracts one, so
        // "UI_gouMaiJieMian_diBan_3" becomes slot 2. This holds only while slot numbers are single
        // digits.
        int num = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        buyGoods(num);
        AudioController.instance.play(AudioType.s_coin);
    }
    private void buyGoods(int num) {
        Debug.Log("num: " + num);
        Debug.Log("!$! MyStoreManager buyGoods ====================================================");

        int goldNum = goodsGold[num];
        int diamondNum = goodsDiamond[num];

        // Gold and diamond purchases do not depend on num. The reward is granted only inside the
        // WatchVideo callback, with amounts fixed in WatchVideoSuccess rather than read from
        // goodsGold or goodsDiamond, and buyGoods returns without waiting for the callback.
        if (currentGoodsType == GoodsType.gold) { //购买金币
            Debug.Log("lordetec--MyStoreManager--buyGoods：" + gameObject.name + "购买金币");
            Platform.Instance.WatchVideo(
                () =>
                {
                    WatchVideoSuccess("gold");
                },
                "gold"
            );
            return;
        }
        if (currentGoodsType == GoodsType.diamond)
        {
            Debug.Log("lordetec--MyStoreManager--buyGoods：" + gameObject.name + "购买钻石");
            Platform.Instance.WatchVideo(
                () =>
                {
                    WatchVideoSuccess("gem");
                },
                "gem"
            );
            return;
        }
        else if (currentGoodsType == GoodsType.Chest) { //购买宝箱
            Debug.Log("!! -----------");
            // The chest key packs stage and chest type as 7 × stage + type. For example, stage 2
            // with slot 0 (type 4) gives 14 + 4 = 18.
            int chestKey = 7 * MyGameData.stage + goodsChest[num];
            // Reports num + 1 (1 to 3) on every chest click and num + 4 (4 to 6) after a
            // successful purchase, so the two events share one numbering without overlap.
            Platform.Flurry_store_chest(num + 1);
            // With exactly priceChest[num] diamonds the check passes; for slot 0, a balance of 49
            // drops to zero. The spend is saved before the chest is created and opened.
            if (MyGameData.diamond >= priceChest[num]) {
                MyGameData.addDiamond(-1 * priceChest[num]);
                MyPrefsControl.writePlayerInfo();
                Platform.Flurry_store_chest(num + 1 + 3);
                MyGameData.newChest = new Chest(chestKey, 0, BoxState.canBeOpened);
                MyGameData.newChest.openBox();

                // The new chest is passed by ref to showNewRewardChest. Each entry of
                // MyGameData.currentBoxItemList is then appended at the end of UI_main's item list
                // and grid for its kind, which is the string from getKindByTyoeId parsed as an
                // integer.
                UI_main.instance.ui_newBox.showNewRewardChest(ref MyGameData.newChest);
                int currentBoxItemNum = MyGameData.currentBoxItemList.Count;
                for (int i = 0; i < currentBoxItemNum; i++) {
                    PlayerItemData playerItemData = MyGameData.currentBoxItemList[i];
                    int kind = int.Parse(MyGameData.getKindByTyoeId(playerItemData.typeId));
                    UI_main.instance.addItemToUI(UI_main.instance.itemList[kind].Count, playerItemData, ref UI_main.instance.itemList[kind], ref UI_main.instance.itemGrid[kind]);
                }
                if (UI_main.instance != null)
                {
                    UI_main.instance.updateChooseType();
                }
                
                // Integer Random.Range excludes its upper bound and yields 0 to 9, so
                // mediaLoadInter is called on five of ten outcomes, about half of chest purchases.
                if (UnityEngine.Random.Range(0, 10) < 5)
                {
                    AndroidJavaClass jo = new AndroidJavaClass("org.roid.sharp.ILBridge");
                    jo.CallStatic("mediaLoadInter");
                }
            }
            else {
                // When diamonds fall short, the player sees a toast and the panel switches to the
                // diamond tab.
                toastText("金币不够了，请先领取金币！");
                currentGoodsType = GoodsType.diamond;
                changeGoodsType(currentGoodsType);
            }
        }
    
    }

    /// <summary>
    /// Maps the tab object's name to a mode. An unrecognized name keeps the current mode but still
    /// refreshes the panel.
    /// </summary>
    public void onTypeChooseClick(GameObject go) {
        string type = go.name;
        if (type == "type_0") {
            currentGoodsType = GoodsType.gold;
        }else if (type == "type_1"){
            currentGoodsType = GoodsType.diamond;
        }else if (type == "type_2")
        {
            currentGoodsType = GoodsType.Chest;
        }
        changeGoodsType(currentGoodsType);
    }

    /// <summary>
    /// Gives the chosen tab the selected frame, its selected icon and a 1.05 scale, and resets the
    /// other tabs. Gold and diamond modes hide slots 1 to 5 and every adFree marker, leaving slot 0
    /// as the free video reward.
    /// </summary>
    private void changeGoodsType(GoodsType goodsType0) {
        currentGoodsType = goodsType0;
        if (currentGoodsType == GoodsType.gold) {
            for (int i = 1; i < 6; i++)
            {
                buttonGoods[i].gameObject.SetActiveRecursively(false);
            }
            for (int i = 0; i < 5; i++) {
                adFree[i].gameObject.SetActiveRecursively(false);
            }
            ChangeButtonSpriteName(buttonGoodsType[0].gameObject, typeSpiriteName[0]);
            ChangeButtonSpriteName(buttonGoodsType[1].gameObject, typeSpiriteName[1]);
            ChangeButtonSpriteName(buttonGoodsType[2].gameObject, typeSpiriteName[1]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[0].gameObject, typeSpiriteName_0[1]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[1].gameObject, typeSpiriteName_1[0]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[2].gameObject, typeSpiriteName_2[0]);
            buttonGoodsType[0].localScale = Vector3.one * 1.05f;
            buttonGoodsType[1].localScale = Vector3.one;
            buttonGoodsType[2].localScale = Vector3.one;
            // Only slot 0 is filled: coin sprite, the goodsGold[0] count and a free-claim label.
            // The currency icon is hidden because no diamonds are spent; diamond mode below does
            // the same with goodsDiamond[0].
            for (int i = 0; i < 1; i++)
            {
                if (goodsIcon[i].gameObject.active)
                {
                    goodsIcon[i].gameObject.SetActiveRecursively(true);
                }
                ChangeButtonSpriteName(goodsIcon[i].gameObject, goldSpiriteName[i]);
                Debug.Log(string.Empty + i);
                moneyIcon[i].gameObject.active = false;
                countLabel[i].text = "" + goodsGold[i];
                priceLabel[i].text = "免费领取";
            }
        }else if (currentGoodsType == GoodsType.diamond){
            for (int i = 1; i < 6; i++)
            {
                buttonGoods[i].gameObject.SetActiveRecursively(false);
            }
            for (int i = 0; i < 5; i++)
            {
                adFree[i].gameObject.SetActiveRecursively(false);
            }
            ChangeButtonSpriteName(buttonGoodsType[0].gameObject, typeSpiriteName[1]);
            ChangeButtonSpriteName(buttonGoodsType[1].gameObject, typeSpiriteName[0]);
            ChangeButtonSpriteName(buttonGoodsType[2].gameObject, typeSpiriteName[1]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[0].gameObject, typeSpiriteName_0[0]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[1].gameObject, typeSpiriteName_1[1]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[2].gameObject, typeSpiriteName_2[0]);
            buttonGoodsType[0].localScale = Vector3.one;
            buttonGoodsType[1].localScale = Vector3.one * 1.05f;
            buttonGoodsType[2].localScale = Vector3.one;
            for (int i = 0; i < 1; i++) {
                if (goodsIcon[i].gameObject.active)
                {
                    goodsIcon[i].gameObject.SetActiveRecursively(true);
                }
                ChangeButtonSpriteName(goodsIcon[i].gameObject, diamondSpiriteName[i]);
                moneyIcon[i].gameObject.active = false;
                countLabel[i].text = "" + goodsDiamond[i];
                priceLabel[i].text = "免费领取";
            }
        }else if (currentGoodsType == GoodsType.Chest) {
            ChangeButtonSpriteName(buttonGoodsType[0].gameObject, typeSpiriteName[1]);
            ChangeButtonSpriteName(buttonGoodsType[1].gameObject, typeSpiriteName[1]);
            ChangeButtonSpriteName(buttonGoodsType[2].gameObject, typeSpiriteName[0]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[0].gameObject, typeSpiriteName_0[0]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[1].gameObject, typeSpiriteName_1[0]);
            ChangeButtonSpriteName(buttonGoodsTypeIcon[2].gameObject, typeSpiriteName_2[1]);
            buttonGoodsType[0].localScale = Vector3.one;
            buttonGoodsType[1].localScale = Vector3.one;
            buttonGoodsType[2].localScale = Vector3.one * 1.05f;
            for (int i = 0; i < 3; i++) {
                ChangeButtonSpriteName(goodsIcon[i].gameObject, chestSpiriteName[i]);
                countLabel[i].text = "";
                priceLabel[i].text = "   " + priceChest[i];
                moneyIcon[i].gameObject.active = true;
            }
            for (int i = 0; i < 5; i++)
            {
                adFree[i].gameObject.SetActiveRecursively(false);
            }
            for (int i = 3; i < 6; i++)
            {
                buttonGoods[i].gameObject.SetActiveRecursively(false);
            }

        }
 
    }

    // Use this for initialization
    void Start() {
        
    }

    public void showSelf() {
    }

    public void hideSelf(GameObject go) {
    }

    public void hideSelf() {
    }

    /// <summary>
    /// Set in Awake, so the last MyStoreManager to wake replaces any earlier one.
    /// </summary>
    public static MyStoreManager instance;

    //修改go的spriteName
    public static void ChangeSpriteName(GameObject go, string spriteName){
        // Returns silently when the object is missing or has no UISprite. Otherwise it sets the
        // sprite, and MakePixelPerfect resizes the widget to the sprite's native size.
        if (go == null) {
            return;
        }
        UISprite spriteComp = go.GetComponent<UISprite>();
        if (spriteComp == null)
        {
            return;
        } 
        spriteComp.spriteName = spriteName;
        spriteComp.MakePixelPerfect();
    }

    public static void ChangeButtonSpriteName(GameObject go, string spriteName)
    {
        ChangeSpriteName(go, spriteName);

        UIButton buttonSelect = go.GetComponent<UIButton>();
        if (buttonSelect == null)
        {
            return;
        }
        // All four UIButton state sprites get the same name, so pressing, hovering or disabling
        // does not swap back to a previous sprite.
        buttonSelect.normalSprite = spriteName;
        buttonSelect.disabledSprite = spriteName;
        buttonSelect.pressedSprite = spriteName;
        buttonSelect.hoverSprite = spriteName;
    }

    private void toastText(object str)
    {
        // Shows an Android short toast through JNI. The toast is built inside runOnUiThread
        // because Android shows toasts from the UI thread, and str becomes a Java string through
        // ToString.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
            Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }

    private void WatchVideoSuccess(string type)
    {
        Debug.Log("lordetec--MyStoreManager--WatchVideoSuccess视频观看成功的id：" + type);
        // Any type other than "gold" grants diamonds. Each branch adds its fixed amount, shows a
        // toast and saves player info.
        if (type.Equals("gold"))
        {
            MyGameData.addMoney(100);
            toastText("领取100金币成功");
            MyPrefsControl.writePlayerInfo();
        }
        else
        {
            MyGameData.addDiamond(5);
            toastText("领取5枚钻石成功");
            MyPrefsControl.writePlayerInfo();
        }
    }
    
}
