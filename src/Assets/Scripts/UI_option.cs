/*
 * Options dialog that toggles music and sound. Start wires the click and press handlers, then sets
 * each label and icon from MyGameData.MusicOn and SoundOn. Each toggle flips its flag, swaps the
 * "开"/"关" text and the icon, and starts or stops audio. It then saves both flags with
 * MyPrefsControl.writeSound. closeScale shrinks the dialog to zero and deactivates it when the
 * tween ends.
 */
using UnityEngine;
public class UI_option : BaseDialog
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened dialog.
    /// </summary>
    public static UI_option instance;
	public Transform soundButton;
	public Transform musicButton;
	public UILabel sound_on_off;
	public UILabel music_on_off;
	public UISprite sound_icon;
	public UISprite music_icon;
	public Transform exit;


	/// <summary>
	/// Press feedback tweens buttons to 0.9 times this scale and back.
	/// </summary>
	private Vector3 originScale = Vector3.one;
	
	void Awake ()
	{
		instance = this;
	}

	
	void Start ()
	{
		Debug.Log("!$! UI_option Start =====================================");
		
		// Assigning with = replaces any handler already on these listeners rather than adding to
		// it.
		UIEventListener.Get (exit.gameObject).onClick = exitClick;
		
		UIEventListener.Get (musicButton.gameObject).onClick = setMusic;
		UIEventListener.Get (soundButton.gameObject).onClick = setSound;
		
		UIEventListener.Get (soundButton.gameObject).onPress = ButtonPress;
		UIEventListener.Get (musicButton.gameObject).onPress = ButtonPress;
		
		// The exit button gets its press feedback from UI_ButtonPress; the sound and music buttons
		// use ButtonPress below.
		exit.gameObject.AddComponent<UI_ButtonPress> ();
		if (MyGameData.MusicOn) {
			music_on_off.text = "开";
			music_icon.spriteName = "UI_yinYue_kaiQi";
			music_icon.MakePixelPerfect();
		} else {
			music_on_off.text = "关";
			music_icon.spriteName = "UI_yinYue_guanBi";
			music_icon.MakePixelPerfect();
		}
		
		if (MyGameData.SoundOn) {
			sound_on_off.text = "开";
			sound_icon.spriteName = "UI_yinXiao_kaiQi";
			sound_icon.MakePixelPerfect();
		} else {
			sound_on_off.text = "关";
			sound_icon.spriteName = "UI_yinXiao_guanBi";
			sound_icon.MakePixelPerfect();
		}
	}

    void exitClick(GameObject go)
    {
        closeScale(0.3f);
    }
    void setMusic(GameObject go)
    {
        if (MyGameData.MusicOn)
        {
            MyGameData.MusicOn = false;
            music_on_off.text = "关";
			music_icon.spriteName ="UI_yinYue_guanBi";
			music_icon.MakePixelPerfect();
            // stopAll runs before the click is played, so the click itself is not cut off.
            AudioController.instance.stopAll();
            AudioController.instance.play(AudioType.s_button);
        }
        else
        {
            MyGameData.MusicOn = true;
            music_on_off.text = "开";
			music_icon.spriteName ="UI_yinYue_kaiQi";
			music_icon.MakePixelPerfect();
            AudioController.instance.play(AudioType.s_button);
            // Turning music back on restarts the track for the current place: m_main on the main
            // screen. Otherwise quickSceneNum 1 gives ship and 2 gives rome, while 0 and any other
            // value give arena.
            if (MyGameData.currentScreen == MyScreen.main)
            {
                AudioController.instance.play(AudioType.m_main);
            }
            else
            {
                switch (AssembleCenter.quickSceneNum) { 
					default:
						AudioController.instance.play(AudioType.m_arena);
						break;

					case 0:
						AudioController.instance.play(AudioType.m_arena);
						break;

					case 1:
						AudioController.instance.play(AudioType.m_ship);
						break;
					case 2:
						AudioController.instance.play(AudioType.m_rome);
						break;
					}
            }
        }
        // Both flags are saved after either branch, so the stored state matches the one just
        // shown.
        MyPrefsControl.writeSound();
    }
    void setSound(GameObject go)
    {
        if (MyGameData.SoundOn)
        {
            MyGameData.SoundOn = false;
            sound_on_off.text = "关";
			sound_icon.spriteName ="UI_yinXiao_guanBi";
			sound_icon.MakePixelPerfect();
        }
        else
        {
			// The click plays only when sound is being turned on; turning it off is silent.
			sound_icon.spriteName ="UI_yinXiao_kaiQi";
			sound_icon.MakePixelPerfect();
            MyGameData.SoundOn = true;
            sound_on_off.text = "开";
            AudioController.instance.play(AudioType.s_button);
        }
            
        MyPrefsControl.writeSound();
    }

    public override void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        // The tween takes 70% of time: 0.3 gives 0.21 seconds. isOpen is already false and
        // AfterClose runs before the tween ends; the object is deactivated only in the finish
        // callback.
        TweenScale script = TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero);
        script.SetOnFinished(() => { gameObject.SetActiveRecursively(false); });
        AfterClose();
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
    
    
    void ButtonPress(GameObject button, bool isPressed)
    {
	if (isPressed) {
			TypeChooseIconScale (button.transform, 0.3f, originScale*0.9f);
		} else {
			TypeChooseIconScale (button.transform, 0.3f, originScale);
		}
    }
	public void TypeChooseIconScale (Transform trMove, float duration, Vector3 scale)
	{
		
				// The tween length here is the literal 0.3 seconds.
				TweenScale.Begin (trMove.gameObject, 0.3f, scale);
		
	}
}
