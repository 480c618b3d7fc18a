/*
 * Base for NGUI dialog windows. The open and close methods set the isOpen flag that IsOpen
 * reports, either at once or with TweenScale animations. On closing they call the BeforeClose and
 * AfterClose hooks, which each subclass must supply. closeNormal destroys the window, while
 * closeScale only shrinks it and deactivates its GameObject.
 */
using UnityEngine;

public abstract class BaseDialog : BaseType {

    protected bool isOpen;

    protected bool isAfterShow;

    protected bool isChangeCameraMode = true;

    protected override void myawake()
    {
        base.myawake();
        // A dialog counts as closed from Awake until one of the open methods runs.
        isOpen = false;
    }

    /// <summary>
    /// 直接显示窗口(几何中心不偏移）
    /// </summary>
    public void openNormal()
    {
        transform.localScale = Vector3.one;
        //unity不用写这句，NGUI后面逻辑都要用，所以统一写吧
        AfterOpen();
    }

    public void openScale(){
        float target_sc0 = 1.15f;
        float time = 0.18f;
        
        // Starts at half size, grows to 1.15 over 70% of the time (0.126 s of 0.18 s), then
        // settles back to 1 over the remaining 0.054 s.
        transform.localScale = Vector3.one*0.5f;
        TweenScale tws = TweenScale.Begin(gameObject, time * 0.7f,            Vector3.one * target_sc0); 
        tws.SetOnFinished(new EventDelegate.Callback(() =>
        {
            TweenScale tww = TweenScale.Begin(gameObject, time * 0.3f,          Vector3.one);
        }));

        // isOpen turns true right away, before the pop-in tween has finished.
        AfterOpen();  
    }

    public void AfterOpen()
    {
        isOpen = true;
    }

    /// <summary>
    /// 直接关闭窗口
    /// </summary>
    public void closeNormal()
    {
        BeforeClose();
        isOpen = false;
        // Destroy is deferred to the end of the frame, so CommonClose still runs on this object.
        Destroy(this.gameObject);
        CommonClose();
    }

    public virtual void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        TweenScale tw = TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero);
        tw.SetOnFinished(new EventDelegate.Callback(() =>
        {
            gameObject.SetActiveRecursively(false);
        }));
        // AfterClose runs at once, before the 0.7*time shrink ends and the object is deactivated.
        AfterClose();
    }

    void CommonClose()
    {
    }

    public bool IsOpen()
    {
        return isOpen;
    }

    protected abstract void BeforeClose();
    protected abstract void AfterClose();

}
