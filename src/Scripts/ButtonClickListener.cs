using UnityEngine;

// Put on a button; GameHelper.InitButtonClickListener sets who hears it and the id it reports.
// A click on the object (NGUI UIEventListener onClick) calls buttonClickListener.OnButtonClick(name, buttonId),
// unless the object's UIButton is switched off (the dialogs switch off the buttons that must not react).
public class ButtonClickListener : MonoBehaviour
{
	public OnButtonClickListener buttonClickListener;
	public int buttonId;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClick;
	}

	void OnClick(GameObject go)
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null && !button.enabled)
			return;
		if (buttonClickListener != null)
			buttonClickListener.OnButtonClick(gameObject.name, buttonId);
	}
}
