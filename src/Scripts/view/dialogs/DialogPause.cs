/*
 * Runs the in-game pause dialog, with scale tweens to open and close it and three buttons to
 * resume, open options or leave the match. Resuming closes the dialog and restarts battle play,
 * and half the time it also calls a static method on an Android Java class. Exiting disposes the
 * player and the game logic, chooses the screen to return to and reloads through the loading
 * scene.
 */
using UnityEngine;

public class DialogPause : BaseDialog {
    public Transform backToGame;
    public Transform options;
    public Transform exit;
    public Transform diban;

    public UI_option ui_option;
    public override void closeScale(float time) {
        BeforeClose();
        // isOpen drops at once and AfterClose runs immediately, but the object is deactivated only
        // when the shrink tween, which lasts 0.7 of time, finishes.
        this.isOpen = false;
        TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero).SetOnFinished(() => {
            gameObject.SetActiveRecursively(false);
        }
        );
        AfterClose();
    }

    public void openScale() {
        Debug.Log("new open ");
        float time = 0.18f;
        this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // With time 0.18 the dialog grows from half size to 1.15 in 0.126 s, then settles to 1 in
        // 0.054 s.
        TweenScale.Begin(gameObject, time * 0.7f, Vector3.one * 1.15f).SetOnFinished(() => {
            TweenScale.Begin(gameObject, time * 0.3f, Vector3.one);
        }
        );
        AfterOpen();
    }

    public void AfterOpen() {
        isOpen = true;
        Platform.ShowFullScreenSmall();
        Platform.ShowFeatureView();
    }
    void Start() {

        Debug.Log("!$! DialogPause Start =========================");
        // The buttons are wired in Start, so they respond only after the dialog has first been
        // activated.
        UIEventListener.Get(backToGame.gameObject).onClick = resumeGame;
        UIEventListener.Get(options.gameObject).onClick = openOptions;
        UIEventListener.Get(exit.gameObject).onClick = exitGame;

        backToGame.gameObject.AddComponent<UI_ButtonPress>();
        options.gameObject.AddComponent<UI_ButtonPress>();
        exit.gameObject.AddComponent<UI_ButtonPress>();
        backToGame.GetComponentInChildren<UILabel>().text = "返回游戏";
        options.GetComponentInChildren<UILabel>().text = "设置";
        exit.GetComponentInChildren<UILabel>().text = "退出";

        Platform.ShowFeatureView();

    }

    public void resumeGame(GameObject gob) {
        Debug.Log("!! resumeGame =====");
        this.closeScale(0.1f);
        Platform.HideFeatureView();
        diban.gameObject.active = false;


        BattleControlCenter.restartGame();
        // Random.Range with int bounds excludes 10, so 5 of the 10 possible values pass, which is
        // a 50 percent chance.
        if (Random.Range(0, 10) < 5) {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadInter");
            jc.Dispose();
        }

    }

    void openOptions(GameObject gob) {
        this.ui_option.gameObject.SetActiveRecursively(true);
        ui_option.openScale();
    }

    void exitGame(GameObject gob) {
        Debug.Log("!! exitGame  1341 ====");
        Platform.HideFeatureView();

        BattleControlCenter.restartGame();

        Destroy(AssembleCenter.player);

        GameLogicControl.diospose();


        // Challenge returns to challenge selection, test returns to edit and quick returns to
        // main; any other screen is left as it is.
        if (MyGameData.currentScreen == MyScreen.challenge) {
            MyGameData.setScreen(MyScreen.challengeChoose);

        } else if (MyGameData.currentScreen == MyScreen.test) {
            MyGameData.setScreen(MyScreen.edit);
        } else if (MyGameData.currentScreen == MyScreen.quick) {
            MyGameData.setScreen(MyScreen.main);
        }
        // Platform.Instance is marked to survive the level load before the dialog's root object is
        // destroyed.
        DontDestroyOnLoad(Platform.Instance);
        Destroy(transform.root.gameObject);
        MyGameData.nextScene = MyGameData.NextScene.main;
        Application.LoadLevel("scene_loading");

    }


    void Update() {

    }

    protected override void BeforeClose() {

    }
    protected override void AfterClose() {

    }

}
