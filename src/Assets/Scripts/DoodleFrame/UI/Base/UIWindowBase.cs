using System;
using UnityEngine;

namespace Doodle
{
    // Base of every window of the Doodle UI framework. The manager (Singleton<UIManagerBase>) keeps the
    // shown windows; a window shows through ShowStatic and hides through Dismiss/InternalHide.
    public abstract class UIWindowBase : MonoBehaviour
    {
        public UIWindowData windowData = new UIWindowData();

        private bool isClonedCopy;
        private Action onDestroyAction;

        public abstract int Key();

        public bool Enable { get; set; }

        public bool isEnable
        {
            get { return Enable; }
        }

        // true for windows made from a prefab by ShowStatic: they are destroyed when hidden
        public bool IsClonedCopy
        {
            get { return isClonedCopy; }
        }

        protected virtual void Awake()
        {
            // a fresh copy of the settings and no state taken over from the object this one was cloned from
            windowData = windowData.Copy();
            onDestroyAction = null;
            isClonedCopy = false;
            Enable = true;
            OnAwakeInit();
        }

        public virtual void OnAwakeInit()
        {
        }

        public virtual void OnShowWindow(WindowCoreData data = null)
        {
        }

        public virtual void OnAddColliderBg(GameObject obj)
        {
        }

        // seconds the hide animation takes
        public virtual float OnPreHideWindow()
        {
            return 0;
        }

        public virtual void OnHideWindow()
        {
        }

        public virtual void OnDestroyWindow()
        {
            Action action = onDestroyAction;
            onDestroyAction = null;
            if (action != null)
                action();
            Destroy(gameObject);
        }

        public void SetOnDestroyAction(Action action)
        {
            onDestroyAction = action;
        }

        public virtual void Dismiss()
        {
            if (!isEnable)
                return;
            InternalHide();
        }

        // hides the window through the manager (UICoroutineWindow: after the hide animation)
        public abstract void InternalHide(Action onFinish = null);

        // Loads the window prefab at Resources/<prefabPath>, makes a copy of it in the scene and shows it.
        public static UIWindowBase ShowStatic(string prefabPath)
        {
            GameObject prefab = Resources.Load(prefabPath) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("UIWindowBase.ShowStatic: no prefab " + prefabPath);
                return null;
            }

            GameObject go = Instantiate(prefab) as GameObject;

            UIWindowBase window = go == null ? null : go.GetComponent<UIWindowBase>();
            if (window == null)
            {
                Debug.LogError("UIWindowBase.ShowStatic: " + prefabPath + " is not a window");
                if (go != null)
                    Destroy(go);
                return null;
            }

            go.name = prefab.name;
            window.isClonedCopy = true;
            Singleton<UIManagerBase>.Instance.ShowWindow(window);
            return window;
        }
    }
}
