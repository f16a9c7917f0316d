/*
 * Pauses a running game when the app loses focus or is paused, and resumes it afterwards, both
 * through FightUI.OnClickPauseTimeGameBtn and only while PlayState is Game. The first pause event
 * pauses. Resume waits for a focus event that follows either a second pause event or an earlier
 * focus event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauseManager : MonoBehaviour
{
    bool isPause = false;
    bool isFocus = false;
    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }
    void OnApplicationPause()
    {
        if (!isPause)
        {
            pauseTime();
        }
        else
        {
            isFocus = true;
        }
        isPause = true;
    }
    void OnApplicationFocus()
    {
        if (isFocus)
        {
            resumeTime();
            isPause = false;
            isFocus = false;
        }
        if (isPause)
        {
            isFocus = true;
        }
    }
    private void pauseTime()
    {
        if (GameManager.PlayState == PlayState.Game)
        {
            TipsManager.Instance.FightUI.OnClickPauseTimeGameBtn();
        }
    }
    private void resumeTime()
    {
        if (GameManager.PlayState == PlayState.Game)
        {
            TipsManager.Instance.FightUI.OnClickPauseTimeGameBtn();
        }
    }
}
