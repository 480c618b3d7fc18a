/*
 * Holds the item type currently chosen in the UI as static state.
 */
using UnityEngine;

public class UI_data {

    public static Values.ItemType chooseItemType;



    static UI_data()
    {

    }



    public static void seTchooseItemType(Values.ItemType type) {

        chooseItemType = type;
    }
}
