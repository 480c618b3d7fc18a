/*
 * Keeps the shown windows in a list ordered by when each was last shown. ShowWindow moves a window
 * to the end of that list and activates it. If the window's collider mode asks for one, it adds a
 * single ColliderBg child, then calls OnShowWindow. GetShownWindow searches from the end, so the
 * latest shown window with a key wins. HideWindow drops a window and deactivates it, while
 * RemoveWindow only drops it from the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Doodle
{
    // Keeps the shown windows of the Doodle UI framework by key. Windows call HideWindow/RemoveWindow from their hide routine.
    public class UIManagerBase : Singleton<UIManagerBase>
    {
        private readonly List<UIWindowBase> shownWindows = new List<UIWindowBase>();

        // listeners of the UI events UIEventManager.HandleEvent passes on
        public event XEventListener eventListeners;

        public void ShowWindow(UIWindowBase window, WindowCoreData data = null)
        {
            if (window == null)
                return;

            // Removing the window first keeps one entry per window, so showing it again moves it
            // to the end; destroyed windows compare equal to null under Unity and are cleared here
            // as well.
            shownWindows.RemoveAll(w => w == null || w == window);
            shownWindows.Add(window);

            window.gameObject.SetActive(true);
            window.Enable = true;

            // The FindChild check means a window shown again keeps its first ColliderBg instead of
            // gaining another.
            if (window.windowData.colliderMode != UIWindowColliderMode.None && window.transform.FindChild("ColliderBg") == null)
            {
                GameObject bg = new GameObject("ColliderBg");
                bg.transform.parent = window.transform;
                bg.transform.localPosition = Vector3.zero;
                bg.transform.localScale = Vector3.one;
                if (window.windowData.colliderMode == UIWindowColliderMode.WithBg)
                    bg.AddComponent<UISprite>();
                window.OnAddColliderBg(bg);
            }

            window.OnShowWindow(data);
        }

        // the last shown window with this key that is still shown, or null
        public UIWindowBase GetShownWindow(int key)
        {
            for (int i = shownWindows.Count - 1; i >= 0; i--)
            {
                if (shownWindows[i] != null && shownWindows[i].Key() == key)
                    return shownWindows[i];
            }
            return null;
        }

        public void HideWindow(int key, UIWindowBase window)
        {
            shownWindows.Remove(window);
            window.gameObject.SetActive(false);
        }

        public void RemoveWindow(int key, UIWindowBase window)
        {
            shownWindows.Remove(window);
        }

        public void DispatchEvent(string eventName, int id)
        {
            if (eventListeners != null)
                eventListeners(eventName, id);
        }
    }
}
