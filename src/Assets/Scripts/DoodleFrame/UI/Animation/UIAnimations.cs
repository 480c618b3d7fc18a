/*
 * Static helpers that animate NGUI panels and transforms with DOTween. The dialog pair scales a
 * transform between 0.9 and full size. When a panel is given, its alpha fades in parallel within a
 * sequence. Those dialog tweens use unscaled time, so they still play while Time.timeScale is 0.
 * The mask helpers activate the panel and tween its alpha linearly, deactivating it once it
 * reaches zero.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UIAnimations
{
    public static void DoDialogShow(Transform transform, UIPanel uiPanel)
    {
        if (transform == null)
            return;

        // Starting at 0.9 gives OutBack room to overshoot slightly past 1 before settling over 0.3
        // s.
        transform.localScale = new Vector3(0.9f,0.9f,0.9f);
        var tween = transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);

        if (uiPanel != null)
        {
            var seq = DOTween.Sequence();
            uiPanel.alpha = 0;
            var maskTween = DOTween.To(() => uiPanel.alpha, x => { uiPanel.alpha = x; }, 1f, 0.2f);
            seq.Append(tween);
            // Join runs the 0.2 s fade alongside the scale, so the whole sequence lasts 0.3 s.
            seq.Join(maskTween);
            seq.SetUpdate(true);
            return;
        }

        tween.SetUpdate(true);
    }

    public static float DoDialogHide(Transform transform, UIPanel uiPanel)
    {
        if (transform == null)
            return 0;

        var tween = transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.22f).SetEase(Ease.InBack);

        if (uiPanel != null)
        {
            var seq = DOTween.Sequence();
            // The panel dims only to half alpha and is left active.
            var maskTween = DOTween.To(() => uiPanel.alpha, x => { uiPanel.alpha = x; }, 0.5f, 0.25f).SetEase(Ease.InBack);
            seq.Append(tween);
            seq.Join(maskTween);
            seq.SetUpdate(true);
        }
        else
        {
            tween.SetUpdate(true);
        }

        // This is the scale duration, so callers know how long to wait. The alpha tween runs 0.25
        // s.
        return 0.22f;
    }

    /// <summary>
    /// The panel fades 0 to 1 and then back to 0, each leg taking time, so 2 × time in all before
    /// it is deactivated.
    /// </summary>
    public static void DoMaskFadeOutIn(UIPanel panel, float time)
    {
        if (panel == null || time <= 0)
            return;

        NGUITools.SetActive(panel.gameObject, true);
        panel.alpha = 0;
        Sequence seq = DOTween.Sequence();
        Tweener tween1 = DOTween.To(()=>panel.alpha, x=>{panel.alpha = x;}, 1, time).SetEase(Ease.Linear);
        Tweener tween2 = DOTween.To(() => panel.alpha, x => { panel.alpha = x; }, 0, time).SetEase(Ease.Linear).OnComplete(()=> {
            NGUITools.SetActive(panel.gameObject, false);
        });

        seq.Append(tween1);
        seq.Append(tween2);
    }

    public static void DoMaskFadeOut(UIPanel panel, float time)
    {
        if (panel == null || time <= 0)
            return;

        NGUITools.SetActive(panel.gameObject, true);
        panel.alpha = 0;
        // The panel is left active at alpha 1 afterwards.
        Tweener tween1 = DOTween.To(() => panel.alpha, x => { panel.alpha = x; }, 1, time).SetEase(Ease.Linear);
    }

    public static void DoMaskFadeIn(UIPanel panel, float time, Action onFinish = null)
    {
        if (panel == null || time <= 0)
            return;

        NGUITools.SetActive(panel.gameObject, true);
        panel.alpha = 1;
        // onFinish runs only after the fade completes, and is never called on the early return.
        Tweener tween2 = DOTween.To(() => panel.alpha, x => { panel.alpha = x; }, 0, time).SetEase(Ease.Linear).OnComplete(() => {
            NGUITools.SetActive(panel.gameObject, false);
            if (onFinish != null)
                onFinish();
        });
    }
}
