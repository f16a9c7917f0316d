/*
 * Runs the first-play tutorial as a timeline in Update, timed by startTime. startTime adds scaled
 * delta time only while PlayState is NewGame, so it stops whenever Time.timeScale is 0. NewGame
 * shows the how-to panel and switches the state half a second later. At 4.5 seconds time freezes
 * on the drag hint until NewGameTimeScale1 resumes it, and NewGameAddSuper slows time for the
 * charge hint. The closing steps show the end button, then save NewGame0 as 1, set PlayState to
 * Game and notify the Android side.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class NewGameControl : MonoBehaviour
{
    GameObject loadingPanel;
    public bool isClick = false;
    public bool isFirstAddSuper = true;
    private bool isCreatMissile = true;
    private GameObject newGame;
    private GameObject howToPlay;
    private Text newGameEndText;
    public bool isFirstTimeScale = false;
    private float startTime = 0;
    private Button newGameEndBtn;
    private Button ShowButton;
    private bool isStart = false;
    private bool newShowOne = true;

    private bool isCreatMissileText = false;
    private bool isTimeScale1 = false;
    private bool isAddSuper = false;
    private float addSuperTime;
    private bool isEndTime = false;
    private float endTime;

    private bool IsNewShow = false;
    private float newTimes = 0;
    private void Awake()
    {
        // First access to GameManager.Instance here loads the saved score, gold and screen
        // settings.
        GameManager.Instance.Init();
        SkinManager.Instance.SetModelID();
        BG_FXColor.Instance.SetModelID();
        loadingPanel = transform.Find("Loding").gameObject;

        newGame = transform.Find("NewGame").gameObject;
        howToPlay = transform.Find("HowToPlay").gameObject;
        newGameEndBtn = transform.Find("NewGameEndBtn").GetComponent<Button>();
        newGameEndText = newGameEndBtn.transform.Find("NewGameEnd").GetComponent<Text>();
    }
    void Update()
    {
        if (GameManager.PlayState == PlayState.NewGame)
        {
            startTime += Time.deltaTime;
            if (!isCreatMissile && startTime >= 2.0f)
            {
                isCreatMissile = true;
                TipsManager.Instance.MissilManager.CreatMissile();

            }
            if (!isCreatMissileText && startTime >= 3.0f)
            {
                isCreatMissileText = true;

            }
            // Time.timeScale 0 stops startTime, so the later steps wait until NewGameTimeScale1
            // restores normal speed.
            if (!isTimeScale1 && startTime >= 4.5f)
            {
                Time.timeScale = 0;
                newGame.SetActive(true);
                isTimeScale1 = true;
                if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
                {
                    TipsManager.Instance.FightUI.UpdateNewGameShowText("点击并滑动以躲避导弹！");
                }
                else
                {
                    TipsManager.Instance.FightUI.UpdateNewGameShowText("Tap&drag\u00A0to\u00A0move\u00A0the\u00A0plane\n\nAvoid\u00A0missiles！");
                }

            }
            // At timeScale 0.05, these 0.1 scaled seconds take about 2 real seconds.
            if (isAddSuper && startTime - addSuperTime >= 0.1f)
            {
                isAddSuper = false;
                Time.timeScale = 1;
                isEndTime = true;
                endTime = startTime;
                howToPlay.SetActive(false);
            }
            // Two scaled seconds after normal speed returns, the end button appears and time drops
            // to half speed.
            if (isEndTime && startTime - endTime >= 2.0f)
            {
                TipsManager.Instance.FightUI.UpdateNewGameShowText(string.Empty);

                newGameEndBtn.gameObject.SetActive(true);
                isEndTime = false;
                IsNewShow = true;
                Time.timeScale = 0.5f;
                NewShowTip();
            }
            if (IsNewShow)
            {
                // Steps per frame rather than by time. The label switches after about 50 frames,
                // and the tutorial ends after about 150 frames, close to 2.5 seconds at 60 frames
                // per second.
                newTimes += 0.02f;
                if (newTimes > 1.0f && newShowOne)
                {
                    if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
                    {
                        newGameEndText.text = "进入游戏";
                        newGameEndText.fontSize = 70;
                    }
                    else
                    {
                        newGameEndText.text = "Enter the game!";
                    }
                    newShowOne = false;
                }
                if (newTimes > 3.0f)
                {
                    Time.timeScale = 1f;
                    newGameEndBtn.gameObject.SetActive(false);
                    // On later launches, the GameManager constructor reads NewGame0 into
                    // isNewGame.
                    PlayerPrefs.SetInt("NewGame0", 1);
                    howToPlay.SetActive(false);
                    GameManager.PlayState = PlayState.Game;
                    TipsManager.Instance.testAndroidCall.send(TestAndroidCall.newYinDao);
                    IsNewShow = false;
                }
            }
        }
    }

    public void NewGame()
    {
        howToPlay.SetActive(true);
        isFirstAddSuper = false;
        loadingPanel.SetActive(false);
        TipsManager.Instance.FightUI.SetPlayTimeBtn(false, false);
        // Called by name, so renaming progressButtonOnclick breaks the delayed switch to
        // PlayState.NewGame.
        Invoke("progressButtonOnclick", 0.5f);
    }
    public void progressButtonOnclick()
    {
        GameManager.PlayState = PlayState.NewGame;
    }
    public void NewGameTimeScale1()
    {
        isFirstTimeScale = true;
        newGame.SetActive(false);
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Records the moment for the 0.1 second check in Update and slows time to 0.05 for the charge
    /// hint.
    /// </summary>
    public void NewGameAddSuper()
    {
        isFirstAddSuper = true;
        isAddSuper = true;
        addSuperTime = startTime;
        Time.timeScale = 0.05f;
        if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            TipsManager.Instance.FightUI.UpdateNewGameShowText("等待飞机充能，进入无敌状态");
        }
        else
        {
            TipsManager.Instance.FightUI.UpdateNewGameShowText("Missiles\u00A0stay\u00A0in\u00A0the\u00A0circle\n\u00A0While\u00A0the\u00A0progress\u00A0bar\u00A0is\u00A0ready\n\n\u00A0then\u00A0Enter\u00A0fever\u00A0mode");

        }

    }
    public void SetClick()
    {
        isClick = true;
    }
    public void NewShowTip()
    {
        if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            newGameEndText.text = "新手指导已完成";
            newGameEndText.fontSize = 70;
        }
        else
        {
            newGameEndText.text = "Novice instruction is complete";
        }
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so at timeScale 0.5 each wait takes twice as long in real
    /// time. It finishes with the same steps as the frame-count ending in Update.
    /// </summary>
    private IEnumerator EndNewGame()
    {
        yield return new WaitForSeconds(0.5f);


        if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            newGameEndText.text = "点击屏幕任意位置，回到主界面";
            newGameEndText.fontSize = 70;
        }
        else
        {
            newGameEndText.text = "Tap to Start !";
        }
        IsNewShow = false;
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1;
        newGameEndBtn.gameObject.SetActive(false);
        PlayerPrefs.SetInt("NewGame0", 1);
        howToPlay.SetActive(false);
        GameManager.PlayState = PlayState.Game;
        TipsManager.Instance.testAndroidCall.send(TestAndroidCall.newYinDao);

    }


    public void colorone()
    {
        BG_FXColor.Instance.SetModelID();
    }
}
