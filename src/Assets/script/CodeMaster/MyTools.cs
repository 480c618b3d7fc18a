/*
 * Routes debug output through a static switch, and setting hideAllDebug silences myPrint.
 */
using UnityEngine;
using System;


public class MyTools
{
    // print control
    public static bool hideAllDebug = false;
    public static void myPrint(UnityEngine.Object ob)
    {
        if (hideAllDebug)
            return;
        Debug.Log(ob.name + ": " + ob);
    }


}
