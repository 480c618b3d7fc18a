using UnityEngine;
/// <summary>
/// Chooses what happens to other windows when this one is shown.
/// </summary>
public enum UIWindowShowMode
{
    DoNothing,				// 什么也不做
    HideOtherWindow,		// 隐藏其他窗口
    DestoryOtherWindow		// 销毁其他窗口
}
