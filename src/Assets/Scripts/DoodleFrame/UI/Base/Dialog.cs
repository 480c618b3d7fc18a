using UnityEngine;

// A modal window: shows with UIAnimations.DoDialogShow and hides (through UICoroutineWindow's coroutine)
// after UIAnimations.DoDialogHide's animation time; it gets a background collider object (OnAddColliderBg).
public abstract class Dialog : UICoroutineWindow
{
    protected Dialog()
    {
        windowData.windowType = UIWindowType.Dialog;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }

    public override void OnShowWindow(WindowCoreData data = null)
    {
        base.OnShowWindow(data);
        UIAnimations.DoDialogShow(transform, GetComponent<UIPanel>());
    }

    public override float OnPreHideWindow()
    {
        return UIAnimations.DoDialogHide(transform, GetComponent<UIPanel>());
    }
}
