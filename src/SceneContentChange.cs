using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// On the AudioManager object: the death screenshot and the menu's start effects. ScreenShot waits
/// for the end of the frame, saves it as lastss.jpg under persistentDataPath (the file the share
/// code names), shows it on the game-over and share panels, then goes on to the revive-or-game-over
/// step.
/// </summary>
public class SceneContentChange : MonoBehaviour
{
    public GameObject[] startEffs;
    private Texture2D shot;

    public void SetStartEffDisable(bool isDisable)
    {
        for (int i = 0; i < startEffs.Length; i++)
        {
            startEffs[i].SetActive(!isDisable);
        }
    }

    public void ScreenShot()
    {
        StartCoroutine(CaptureScreen());
    }

    private IEnumerator CaptureScreen()
    {
        yield return new WaitForEndOfFrame();
        // The panels show only the newest shot, so the one before it is freed.
        Destroy(shot);
        shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        shot.Apply();
        File.WriteAllBytes(Application.persistentDataPath + "/lastss.jpg", shot.EncodeToPNG());
        TipsManager.Instance.FightUI.SetSceneShow(shot);
        TipsManager.Instance.FightUI.PlayerHPChange();
    }
}
