// WindowID
public enum WindowID
{
    /// <summary>
    /// Zero marks an invalid window and is the enum's default value.
    /// </summary>
    WindowID_Invaild = 0x00,

    WindowID_MainMenu = 0x01,	// 主菜单界面
    WindowID_Shop = 0x02,		// 游戏商店界面
    WindowID_Gaming = 0x03,	    // 游戏中界面
    WindowID_GameOver = 0x04,	// 游戏结束界面

    Dialog_Settings = 0x05,		// 设置
    Dialog_Pause = 0x06,		// 暂停对话框
    Dialog_DailyBonus = 0x07,	// DailyBounds对话框
    Dialog_Rating = 0x08,		// Rating对话框
    Dialog_Exit = 0x09,			// 强制退出对话框
};
