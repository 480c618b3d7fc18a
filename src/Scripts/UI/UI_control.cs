/*
 * Hides and shows UI by moving its local y up by 10000 and back down, so calls must pair: two
 * hides need two shows to return.
 */
using UnityEngine;

public class UI_control : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    static public void hideUI(ref Transform ui_tr){
        Vector3 newracerUITrans = ui_tr.localPosition;
        ui_tr.localPosition = new Vector3(newracerUITrans.x, newracerUITrans.y + 10000, newracerUITrans.z);
    }

    static public void showUIfromHide(ref Transform ui_tr)
    {
        Vector3 newracerUITrans = ui_tr.localPosition;
        ui_tr.localPosition = new Vector3(newracerUITrans.x, newracerUITrans.y - 10000, newracerUITrans.z);
    }
}
