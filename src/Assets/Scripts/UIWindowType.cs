using UnityEngine;
/// <summary>
/// Normal is first, hence 0 and the default for unset fields.
/// </summary>
public enum UIWindowType
{
    Normal,		// 一般窗口
    Fixed,		// 固定窗口
    Dialog		// 对话框窗口
}
