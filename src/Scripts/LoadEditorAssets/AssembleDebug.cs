/*
 * A debug overlay: when the static show flag is set, OnGUI lists the current blueprint's body type
 * ID, hole count and each hole's weapon type ID in 20-pixel rows.
 */
using UnityEngine;

public class AssembleDebug : MonoBehaviour {
	public static bool show;
	// Use this for initialization
	void Start () {
		// show is static, so the last AssembleDebug to run Start resets it for every instance.
		show = false;
	}
	// Update is called once per frame
	void Update () {
	
	}

    private void OnGUI()
    {
		if (!show) {
			return;
		}
        int bodyId = AssembleCenter.currentBluePrint.getBodyTypeID();

        int holeNum = AssembleCenter.currentBluePrint.getHoleNum();
        int[] holeWeaponId = new int[holeNum];

        GUI.Label(new Rect(350, 20, 200, 20), "bodyId : " + bodyId);
        GUI.Label(new Rect(350, 40, 200, 20), "holeNum : " + holeNum);

        for (int i = 0; i < holeNum; i++)
        {
            holeWeaponId[i] = AssembleCenter.currentBluePrint.getWeaponTypeID(i);
            GUI.Label(new Rect(350, 60 + i * 20, 200, 20), "holeWeaponId[" + i +"] : " + holeWeaponId[i]);
        }
    }
}
