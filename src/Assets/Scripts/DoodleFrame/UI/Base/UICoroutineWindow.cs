/*
 * Hides a window over time. InternalHide runs HideCoroutine on the UIEventManager singleton. The
 * coroutine disables the window and waits the seconds returned by OnPreHideWindow. It then has
 * UIManagerBase hide it, runs OnHideWindow and the callback, and destroys the window when
 * configured to or when it is a clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Doodle;
using UnityEngine;

public abstract class UICoroutineWindow : UIWindowBase
{
    protected UICoroutineWindow()
    {
    }

    public override void InternalHide(Action onFinsih = null)
    {
        Singleton<UIEventManager>.Instance.StartCoroutine(HideCoroutine(onFinsih));
    }

    private IEnumerator HideCoroutine(Action onFinsih)
    {
        Enable = false;

        var preHideTime = OnPreHideWindow();
        var time = Time.realtimeSinceStartup;

        // Real time keeps the wait going even when Time.timeScale is zero; a zero or negative
        // delay skips it.
        while (Time.realtimeSinceStartup < time + preHideTime)
        {
            yield return null;
        }

        Singleton<UIManagerBase>.Instance.HideWindow(Key(), this);
        OnHideWindow();

        if (onFinsih != null)
            onFinsih();

        if (windowData.destroyAfterHide)
        {
            Singleton<UIManagerBase>.Instance.RemoveWindow(Key(), this);
            OnDestroyWindow();
        }
        else if (IsClonedCopy)
        {
            OnDestroyWindow();
        }
    }
}
