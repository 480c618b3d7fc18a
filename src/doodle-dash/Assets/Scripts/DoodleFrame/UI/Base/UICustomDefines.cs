/*
 * Maps integer window IDs 1 to 9 to UI prefab names, alongside a shared folder prefix.
 */
using System.Collections.Generic;

public class UICustomDefines : UnityEngine.MonoBehaviour
{
    public static Dictionary<int, string> windowPrefabPath = new Dictionary<int, string>()
    {
        { 1, "UIMainMenu" },        
        { 2, "UITopBar" },        
        { 3, "UIGaming" },        
        { 4, "UIGameOver" },        
        { 5, "DialogSettings" },        
        { 6, "DialogPause" },        
        { 7, "dialogDailyBonus" },        
        { 8, "dialogRate" },        
        { 9, "dialogExit" },        
    };

    /// <summary>
    /// The prefix ends in a slash, so appending a name like UITopBar gives uiprefabs/UITopBar.
    /// </summary>
    public static string UIPrefabPath = "uiprefabs/";
}
