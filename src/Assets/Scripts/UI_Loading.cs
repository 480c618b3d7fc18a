/*
 * Shows a loading screen that fakes progress before switching scenes. Start maps
 * MyGameData.nextScene to a scene name and schedules startLoading after 0.3 seconds. Once that
 * flag is set, Update grows the bar over totalTime and then loads the scene synchronously. Start
 * also makes an ad-related Java bridge call: a banner for battle_1, and for other scenes a 30%
 * interstitial chance that is skipped on the first load. The coroutines offer an async path that
 * reports progress through SetLoadingPercentage.
 */
using UnityEngine;
using System.Collections;

public class UI_Loading : MonoBehaviour
{

    private float barCurrentLen;
	
	public UISprite jindutiao;

    private float barTotalLen = 322;

    private float totalTime = 0.6f;
    private float time = 0;
    private float rate;
    
    //读条对象
    public AsyncOperation asyncOperation;

    private string nextSceneName;

    void Start()
    {
		Debug.Log ("!$! ********************************loading****************************************");
		Debug.Log("!$! MyGame.instance.currentScreen~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~: "+MyGameData.nextScene);

    	// Any value not listed, including none, falls back to the battle_1 scene.
    	switch(MyGameData.nextScene) { 
			case MyGameData.NextScene.main:
				nextSceneName ="scene_main";
				break;
				
				
			case MyGameData.NextScene.battle_1:
			nextSceneName ="scene_leiTai";
			break;
			
			case MyGameData.NextScene.battle_2:
			nextSceneName ="scene_feiChuan";
			break;
			
			case MyGameData.NextScene.battle_3:
			nextSceneName ="scene_jingJiChang";
			break;
			default:
			nextSceneName ="scene_leiTai";
			
			break;
			
		}
    	
    	// rate is still 0 here, so the bar starts at width 0.
    	jindutiao.SetDimensions(Mathf.RoundToInt(859 * rate), 11);
    	// The early return below comes after this call, so the scheduled loading still runs when
    	// the interstitial branch fires.
    	Invoke("startLoading", 0.3f);

        if(MyGameData.NextScene.battle_1 != MyGameData.nextScene){
            // isNative is static, so it survives scene loads; the first non-battle_1 load only
            // sets it, and later ones roll the 30% chance.
            if (isNative)
            {
                Debug.Log("!! -------4798324 ----");
                // Range(0, 10) returns 0 to 9, so values 0, 1 and 2 pass, three in ten.
                if (UnityEngine.Random.Range(0, 10) < 3)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");

                    jc.CallStatic("mediaLoadInter");
                    return;
                }
            }
            else
            {
                isNative = true;
            }
           
        }
        else
        {
            Debug.Log("kiro--进入游戏弹出banner");
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadBanner", true);
        }
    }

    private static bool isBannerAd;
    private static bool isNative;
	

	private bool started;
	private void startLoading(){
		started = true;
	}


    void Update()
    {
		if(started){
        	updateFakeLoading();
		}
    }
    /// <summary>
    /// Trace: after 0.15 s rate is 0.25, and the width becomes RoundToInt(214.75) = 215; once rate
    /// passes 1 the level loads.
    /// </summary>
    void updateFakeLoading()
    {
        time += Time.deltaTime;
        rate = time / totalTime;

        if (rate <= 1)
        {
			jindutiao.SetDimensions(Mathf.RoundToInt(859 * rate), 11);
        }
        else
        {
            // This runs on every frame after rate exceeds 1 until the scene actually changes.
            Application.LoadLevel(nextSceneName);
        }
    }

    void startTrueLoading()
    {
        LoadGame();
    }

    public void LoadGame()
    {
        StartCoroutine(StartLoading_1("scene_main"));
    }

    IEnumerator StartLoading_1(string scene)
    {
        AsyncOperation op = Application.LoadLevelAsync(scene);
        while (!op.isDone)
        {
            SetLoadingPercentage((int)(op.progress * 100));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator StartLoading4(string scene)
    {
        int displayProgress = 0;
        int toProgress = 0;

        // The outer loop advances displayProgress by one step per frame toward op.progress, so the
        // bar never jumps ahead; after progress reaches 0.9 it counts up to 100.
        AsyncOperation op = Application.LoadLevelAsync(scene);

        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);

            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }

    }

    /// <summary>
    /// The fill ends up as displayProgress / 100, so 45 gives 0.45.
    /// </summary>
    void SetLoadingPercentage(int displayProgress)
    {
        Debug.Log("displayProgress: " + displayProgress);

        barCurrentLen = (displayProgress / 100.0f) * barTotalLen;
		
		jindutiao.fillAmount = barCurrentLen/barTotalLen;

    }
}
