/*
 * Dialog with no extra content, whose close hooks do nothing.
 */
using UnityEngine;


public class DialogItem : BaseDialog {
    void Start()
    {
    }

    void Update()
    {
    }

    protected override void BeforeClose()
    {
    }

    protected override void AfterClose()
    {
    }
}
