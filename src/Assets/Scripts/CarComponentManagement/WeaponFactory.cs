/*
 * Builds the runtime component for a car part from its model name. produceWeaponKind picks the
 * CarComponent subclass and prepares colliders, tags and layers on the part's GameObject. It then
 * copies the ids, the type and the car into the component. The player, AI and challenge entry
 * points differ only in how they get the attack value and in the layer they pass: 10 for the
 * player, 9 for AI. Each entry point also stores that layer on the component through
 * setWeaponLayer. addMeshCollider and addTag are shared helpers that walk the part's hierarchy.
 */
using System.Globalization;
using UnityEngine;
public class WeaponFactory
{
    public WeaponFactory()
    {
    }
    /// <summary>
    /// 生产武器种类
    /// </summary>
    /// <param name="car"></param>
    /// <param name="itemID"></param>
    /// <param name="TypeId"></param>
    /// <param name="type"></param>
    /// <param name="name"></param>
    /// <param name="gob"></param>
    /// <param name="atk"></param>
    /// <param name="layer0"></param>
    /// <returns></returns>
    public static CarComponent produceWeaponKind(GameObject car, int itemID, int TypeId, int type, string name, ref GameObject gob,float atk, int layer0)
    {
        // Dispatch is by exact name string; an unmatched name falls to the default and yields a
        // plain CarComponent with no colliders or tags added.
        CarComponent com = null;
        switch (name)
        {
            case "cheShen_tanKe_1":
                com = new CarComponent();
                break;
            case "lunTai_xiaoLunTai_1":
                com = new XiaoLunTai(ref gob);
                // The bool passed to addMeshCollider makes every added collider a trigger; only
                // daLunTai, daFeiBiao and genZhongDaoDan get trigger colliders, the rest get solid
                // ones.
                addMeshCollider(ref gob, false, layer0);
                break;
            case "lunTai_lvDai_1":
                com = new LvDai(ref gob);
                addMeshCollider(ref gob, false, layer0);
                // These finds run after addMeshCollider, so the two child meshes already carry a
                // MeshCollider to switch to trigger; Find returns null if a path matches no child,
                // and .gameObject then throws.
                com.getGameObject().gameObject.transform.Find("1/lunTai_lvDai_1_b").gameObject.GetComponent<MeshCollider>().isTrigger = true;
                com.getGameObject().gameObject.transform.Find("2/lunTai_lvDai_1_b").gameObject.GetComponent<MeshCollider>().isTrigger = true;
                break;
            case "lunTai_daLunTai_1":
                com = new DaLunTai(ref gob);
                addMeshCollider(ref gob, true, layer0);
                break;
            case "peiJian_chanZi_1":
                com = new ChanZi(ref gob);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "peiJian_jiXieZhua_1":
                com = new JiXieZhua(ref gob);
                // addTag only sets tags and layers; no collider is added for this part, unlike
                // dianZhuan or the Ju weapons, which get both.
                addTag(ref gob, name, layer0);
                break;
            case "peiJian_qiZhongQi_1":
                com = new QiZhongQi(ref gob);
                break;
            case "peiJian_tanSheQi_1":
                com = new TanSheQi(ref gob);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "peiJian_tuiJinQi_1":
                com = new TuiJinQi(ref gob);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "wuQi_changMao_1":
                com = new ChangMao(ref gob, atk);
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_daFeiBiao_1":
                com = new DaFeiBiao(ref gob, atk);
                addMeshCollider(ref gob, true, layer0);
                break;
            case "wuQi_dianCiPao_1":
                com = new DianciPao(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "wuQi_dianZhuan_1":
                com = new DianZuan(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_genZhongDaoDan_1":
                com = new DaoDan(ref gob, atk);
                addMeshCollider(ref gob, true, layer0);

                break;
            case "wuQi_huoYanQiang_1":
                Debug.Log("火焰枪");
                com = new FireGun(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "wuQi_jiaTeLin_1":
                com = new Gatling(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "wuQi_jiXieQuan_1":
                com = new JiXieQuan(ref gob, atk);
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_xiaoFeiBiao_1":
                com = new XiaoFeiBiao(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "wuQi_yuanJu_1":
                com = new YuanJu(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                addTag(ref gob, "wuQI_yuanJu_1", layer0);
                break;
            case "wuQi_duanJu_1":
                com = new DuanJu(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_changJu_1":
                com = new ChangJu(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_zaChui_1":
                com = new ZaChui(ref gob, atk);
                //nocollider
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_lunChui_1":
                com = new Lunchui(ref gob, atk);
                addTag(ref gob, name, layer0);
                break;
            case "wuQi_jiaNongPao_1":
                com = new Cannon(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                break;
            case "wuQi_buLeiQi_1":
                com = new BuLeiQi(ref gob, atk);
                addMeshCollider(ref gob, false, layer0);
                break;
            default:
                com = new CarComponent();
                break;
        }


        // Common setup for every branch; setMotherCar receives the part's own GameObject, while
        // setCarGameObject receives the car.
        com.setCarGameObject(car);
        com.setTypeID(TypeId);
        com.setItemID(itemID);
        com.setType(type);
        com.setMotherCar(gob);
        return com;
    }

    public static CarComponent producePlayerWeapon(GameObject car, int itemID, int TypeId, int type, string name, ref GameObject gob)
    {
         float atk = 0;
        // Only type 3 parts read an attack value; other parts are produced with attack 0. Here
        // itemID indexes the player's weapon list.
        if (type == 3)
        {
            atk = MyGameData.playerItemManager.playerWeaponInfoList[itemID].attack;;
        }


        CarComponent com = WeaponFactory.produceWeaponKind(car,itemID, TypeId, type, name, ref gob,atk, 10);
        com.setWeaponLayer(10);
        return com;
    }
    /// <summary>
    /// 产生电脑的武器
    /// </summary>
    /// <param name="car"></param>
    /// <param name="typeId"></param>
    /// <param name="type"></param>
    /// <param name="name"></param>
    /// <param name="gob"></param>
    /// <returns></returns>
    public static CarComponent produceAIWeapon(GameObject car,int stage, int typeId, int type, string name, ref GameObject gob)
    {
        float atk = 0;
        int itemID;
        int weaponIndex;
        if (type == 3)
        {
            // AI rows in totalWeaponItemData are grouped 15 per weapon, with the stage as the
            // offset, and column 5 holds attack. Example: typeId 14 and stage 3 give weaponIndex 2
            // and row 33. The item id passed on is -1.
            weaponIndex = typeId - 12;
            itemID = weaponIndex * 15 + stage;
            atk = float.Parse(MyGameData.totalWeaponItemData[itemID][5], CultureInfo.InvariantCulture);
        }
        CarComponent com = WeaponFactory.produceWeaponKind(car,-1, typeId, type, name, ref gob,atk, 9);
        com.setWeaponLayer(9);
        return com;
    }
    /// <summary>
    /// 产生电脑的武器
    /// </summary>
    /// <param name="car"></param>
    /// <param name="typeId"></param>
    /// <param name="type"></param>
    /// <param name="name"></param>
    /// <param name="gob"></param>
    /// <returns></returns>
    public static CarComponent produceAIWeaponFroChallenge(GameObject car, float atk, int typeId, int type, string name, ref GameObject gob)
    {
        float atk1 = 0;

        // Divides the given attack by a per-weapon factor; names absent from this switch, such as
        // wheels and fittings, get 0. The cannon's 0.7 divisor pairs with its fire interval of
        // 1/0.7 seconds, and buLeiQi's 0.5 divisor with its 2-second interval, so both deal atk
        // per second.
        switch (name)
        {
            case "wuQi_changMao_1":
                atk1 = atk;
                break;
            case "wuQi_dianZhuan_1":
                atk1 = atk;
                break;
            case "wuQi_yuanJu_1":
                atk1 = atk; ;
                break;
            case "wuQi_duanJu_1":
                atk1 = atk;
                break;
            case "wuQi_changJu_1":
                atk1 = atk;
                break;
            case "wuQi_huoYanQiang_1":
                atk1 = atk;
                break;
            case "wuQi_daFeiBiao_1":
                atk1 = atk / 1f;
                break;
            case "wuQi_dianCiPao_1":
                atk1 = atk / 0.25f;
                break;
            case "wuQi_genZhongDaoDan_1":
                atk1 = atk / 0.8f;
                break;
            case "wuQi_jiaTeLin_1":
                atk1 = atk / 10f;
                break;
            case "wuQi_jiXieQuan_1":
                atk1 = atk / 1f;
                break;
            case "wuQi_xiaoFeiBiao_1":
                atk1 = atk / 2f;
                break;
            case "wuQi_zaChui_1":
                atk1 = atk / 1f;
                break;
            case "wuQi_lunChui_1":
                atk1 = atk / 1.5F;
                break;
            case "wuQi_jiaNongPao_1":
                atk1 = atk / 0.7f;
                break;
            case "wuQi_buLeiQi_1":
                atk1 = atk / 0.5f;
                break;

        }
        CarComponent com = WeaponFactory.produceWeaponKind(car, -1, typeId, type, name, ref gob, atk1, 9);
        com.setWeaponLayer(9);
        return com;
    }
    /// <summary>
    /// 给所有子物体添加名字
    /// </summary>
    /// <param name="gob"></param>
    /// <param name="name"></param>
    /// <param name="layer0"></param>
    public static void addTag(ref GameObject gob, string name,int layer0)
    {
        // GetComponentsInChildren includes gob itself, so the root and its active descendants all
        // get the tag and layer. The tag must be defined in the project's tag list, or Unity
        // throws when it is assigned.
        Transform[] trans = gob.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            tran.tag = name;
            tran.gameObject.layer = layer0;
        }
    }
    /// <summary>
    /// 给所有子物体添加碰撞器
    /// </summary>
    /// <param name="gob"></param>
    /// <param name="isTrigger"></param>
    /// <param name="layer0"></param>
    public static void addMeshCollider(ref GameObject gob, bool isTrigger, int layer0)
    {
        // The layer is set on every node visited, but colliders go only on leaves; inner nodes
        // just recurse into each child.
        gob.layer = layer0;
        if (gob.transform.childCount == 0)
        {
            // A leaf that already has a MeshCollider is left as is, so its trigger flag and
            // material are not changed.
            if (gob.GetComponent<MeshCollider>() != null)
            {
                return;
            }
            gob.layer = layer0;
            MeshCollider mesh = gob.AddComponent<MeshCollider>();
            gob.active = true;
            mesh.enabled = true;
            // Convex is needed for a mesh collider to act as a trigger or to collide with other
            // mesh colliders on moving bodies.
            mesh.convex = true;
            // Every collider added here shares the one material from MyPyhsicMaterial, so changing
            // its friction changes all these parts at once.
            mesh.material = MyPyhsicMaterial.getInstance().physicMaterial;
            mesh.isTrigger = isTrigger;
        }
        else
        {
            for (int i = 0; i < gob.transform.childCount; i++)
            {
                GameObject childGob = gob.transform.GetChild(i).gameObject;
                addMeshCollider(ref childGob, isTrigger, layer0);
            }
        }
    }
}
