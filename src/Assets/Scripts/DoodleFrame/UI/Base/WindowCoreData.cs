// Data handed to a window when it is shown (OnShowWindow); the windows here take none.
public class WindowCoreData
{
}

namespace Doodle
{
    // Per-window settings of the window framework (UIWindowBase.windowData).
    public class UIWindowData
    {
        public UIWindowType windowType = UIWindowType.Normal;
        public UIWindowColliderMode colliderMode = UIWindowColliderMode.None;
        public bool destroyAfterHide = false;

        public UIWindowData Copy()
        {
            return (UIWindowData)MemberwiseClone();
        }
    }
}
