/*
 * Runs a startup sequence from Update. It waits until Platform.GetTimeLeft goes negative, then
 * hides the fake loading screen, shows the small full-screen view once, and shows the daily bonus
 * dialog once if Platform.GetBonusCount is at least 0. Keys D and R open the daily bonus and rate
 * dialogs by hand. Escape closes one open dialog or opens the exit dialog.
 */
using Doodle;
using UnityEngine;

public class TestTest : MonoBehaviour
{
    private DialogRate dialogRate;
    private DialogDailyBonus dialogDailyBonus;

    /// <summary>
    /// These flags are static, so each startup step runs at most once per session, even when the
    /// component is recreated.
    /// </summary>
    private static bool isDailyBonusShowed;
    private static bool isFullScreeShowed;
    private static bool isFakeLoadingHided;

    private void Update()
    {
        if (!isFakeLoadingHided)
        {
            if (Platform.GetTimeLeft() < 0)
            {
                isFakeLoadingHided = true;
                Platform.HideFakeLoading();
            }
        }
        if (isFakeLoadingHided && !isFullScreeShowed) 
        {
            isFullScreeShowed = true;
            Platform.ShowFullScreenSmall();
        }
        if (isFakeLoadingHided && !isDailyBonusShowed)
        {
            if (Platform.GetBonusCount() >= 0)
            {
                isDailyBonusShowed = true;
                dialogDailyBonus = UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus") as DialogDailyBonus;
                // Clears the reference when the dialog is destroyed, so the Escape handler no
                // longer treats it as open.
                dialogDailyBonus.SetOnDestroyAction(() =>
                {
                    dialogDailyBonus = null;
                    Debug.Log("dialogDailyBonus onDestroy action callback!");
                });
            }
        }


        if (UnityEngine.Input.GetKeyUp(KeyCode.D))
        {
            dialogDailyBonus = UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus") as DialogDailyBonus;
            dialogDailyBonus.SetOnDestroyAction(() =>
            {
                dialogDailyBonus = null;
                Debug.Log("dialogDailyBonus onDestroy action callback!");
            });
        }

        if (UnityEngine.Input.GetKeyUp(KeyCode.R))
        {
            dialogRate = UIWindowBase.ShowStatic("DoodleHelper/dialogRate") as DialogRate;
            dialogRate.SetOnDestroyAction(() =>
            {
                dialogRate = null;
                Debug.Log("dialograte onDestroy action callback!");
            });
        }

        if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
        {
            // Checks dialogs in priority order: daily bonus first, then rate. Only one dialog
            // closes per press, and the exit dialog opens only when neither reference is set.
            if (dialogDailyBonus != null)
            {
                dialogDailyBonus.Dismiss();
            }
            else if (dialogRate != null)
            {
                dialogRate.Dismiss();
            }
            else UIWindowBase.ShowStatic("DoodleHelper/dialogExit");
        }
    }
}
