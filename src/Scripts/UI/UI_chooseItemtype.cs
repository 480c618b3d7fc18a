/*
 * Makes one button in a row of sibling item-type tabs, where the selected type is kept in the
 * static UI_data.chooseItemType. Awake derives the tab's type from its object name, collects the
 * sibling tabs and hooks up the click. A click on an unselected tab stores its type, raises that
 * tab and lowers every sibling.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_chooseItemtype : MonoBehaviour {

	// Use this for initialization

    UI_chooseItemtype instance;

    UISprite spriteIcon;
    List<UI_chooseItemtype> otherButtons;

    Transform tr;

    Values.ItemType thisIconType = Values.ItemType.wuqi;//GUN

    void Awake()
    {

        instance = this;
        tr = gameObject.transform;
        spriteIcon = gameObject.GetComponent<UISprite>();
        // setSprite must run after spriteIcon is fetched, and findBrothers must run before any
        // click because check iterates otherButtons.
        setSprite();

        findBrothers();
        UIEventListener.Get(gameObject).onClick = clickHandle;

        if (thisIconType == UI_data.chooseItemType)
            lightUp();
        else
            lightDown();

    }



    void findBrothers()
    {
        otherButtons = new List<UI_chooseItemtype>();
        GameObject parent = this.gameObject.transform.parent.gameObject;

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            // Siblings without a UI_chooseItemtype return null and are skipped, as is this button
            // itself.
            UI_chooseItemtype chooseItem = (UI_chooseItemtype)parent.transform.GetChild(i).GetComponent("UI_chooseItemtype");
            if (chooseItem != null && chooseItem != this)
            {
                Debug.Log("ui_chooseItemtype: " + chooseItem);
                otherButtons.Add(chooseItem);
            }
        }
        Debug.Log(this.gameObject.name + " _otherButtons: " + otherButtons.Count);
    }


    void setSprite()
    {

        // Object names other than ui_1 to ui_4 keep the field's default type.
        switch (this.gameObject.name) { 
        
            case "ui_1":
                thisIconType = Values.ItemType.wuqi;
                break;
            case "ui_2":
                thisIconType = Values.ItemType.cheshen;
                break;
            case "ui_3":
                thisIconType = Values.ItemType.peijian;
                break;
            case "ui_4":
                thisIconType = Values.ItemType.luntai;
                break;

        }
        if (thisIconType == UI_data.chooseItemType)
        {
            spriteIcon.spriteName = "UI_zhuangBeiXuanZe_1";
            spriteIcon.depth = 3;

        }
        else
        {
            spriteIcon.spriteName = "UI_zhuangBeiXuanZe_2";
            spriteIcon.depth = 2;


        }
    }



    void clickHandle(GameObject go)
    {
        
        check();

    }

    public void check()
    {
        // Clicking the tab that is already selected changes nothing.
        if (UI_data.chooseItemType != thisIconType)
        {
            UI_data.chooseItemType = thisIconType;
            lightUp();
            foreach (UI_chooseItemtype other in otherButtons) {
                other.lightDown();
            }
        }
    }
  
    public void lightUp()
    {
        spriteIcon.spriteName = "UI_zhuangBeiXuanZe_1";
        spriteIcon.depth = 3;
        Vector3 vec = gameObject.transform.localPosition;
        // Selected tabs sit at y -42 with depth 3 and unselected ones at y -48 with depth 2, so
        // the chosen tab is drawn 6 units higher and on top.
        vec.y = -42;
        tr.localPosition = vec;
        Debug.Log(name + "_tr.localPosition");
    }


    public void lightDown()
    {
        spriteIcon.spriteName = "UI_zhuangBeiXuanZe_2";
        spriteIcon.depth = 2;
        Vector3 vec = tr.localPosition;
        vec.y = -48;
        tr.localPosition = vec;
    }




    void Start()
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
