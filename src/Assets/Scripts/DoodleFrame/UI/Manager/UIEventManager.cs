/*
 * Relays UI events in two steps: listeners registered on a multicast delegate get each HandleEvent
 * call first. The event then goes on to UIManagerBase's DispatchEvent when that singleton exists.
 */
using Doodle;
using UnityEngine;

public class UIEventManager : Singleton<UIEventManager>
{
    event XEventListener xEventListeners;

    protected override void InitOnAwake()
    {
    }

    public void RegisterListener(XEventListener action)
    {
        Debug.Log("-----register");

        xEventListeners += action;
    }

    public void UnRegisterListener(XEventListener action)
    {
        Debug.Log("-----unregister");

        xEventListeners -= action;
    }

    public void HandleEvent(string eventName, int id)
    {
        // The event is null once every listener is removed, so this check skips the call.
        if (xEventListeners != null)
        {
            xEventListeners(eventName, id);
        }

        if (Singleton<UIManagerBase>.Instance != null)
            Singleton<UIManagerBase>.Instance.DispatchEvent(eventName, id);
    }
}
