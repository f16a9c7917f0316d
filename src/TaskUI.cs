/*
 * Drives two copies of the mission-end panel, which show the same text, progress bar and skip
 * button. TaskManager pushes the description and progress through UpdateTaskShow and
 * UpdateProgressTaskShow. Update animates both bars through static fill values that TaskManager
 * also writes. Either skip button calls TaskManager.OnClickSkipBtn. SkipBtnClickState enables or
 * disables both buttons by comparing the gold with the last price received.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskUI : MonoBehaviour
{
    Transform TaskEndPanle;//任务结束
    DOTweenAnimation TaskEndPanleAnim;
    Text EndPanleTotalProgress;//任务提示（多少/一百）
    Text EndPanleDescribe;//任务条件描述
    Text EndPanleCurrentProgressText;//任务进度条中间的文本显示
    Image EndPanleCurrentProgressShow;//任务当前进度显示
    Button EndPanleSkipBtn;//跳过 按钮点击
    /// <summary>
    /// All the tweens on the Skip button. Index 0 plays when the end panel is shown, and index 1 is
    /// the pulse that plays or pauses by affordability, so the button needs at least two.
    /// </summary>
    DOTweenAnimation[] EndPanleSkipBtnShowAnim;
    Text EndPanleSkipGold;//跳过需要的金币
    DOTweenAnimation EndPanleSkipGoldAnim;
    DOTweenAnimation EndPanleSkipBGAnim;

    Transform TaskEndPanle2;//任务结束
    DOTweenAnimation TaskEndPanle2Anim;
    Text EndPanle2TotalProgress;//任务提示（多少/一百）
    Text EndPanle2Describe;//任务条件描述
    Text EndPanle2CurrentProgressText;//任务进度条中间的文本显示
    Image EndPanle2CurrentProgressShow;//任务当前进度显示
    Button EndPanle2SkipBtn;//跳过 按钮点击
    Text EndPanle2SkipGold;//跳过需要的金币
    DOTweenAnimation EndPanle2SkipBtnAnim;

    bool isStartSkipBtn = true;

    int skipGold;
    //填充完成
    public static bool IsAddfillAmount = false;

    public static float fillAmount_float;
    public static float lastFillAmount_float;
    public static float thisFillAmount_float;

    void Awake()
    {
        TaskEndPanle = base.transform.Find("Task_End");
        TaskEndPanleAnim = TaskEndPanle.GetComponent<DOTweenAnimation>();
        EndPanleTotalProgress = TaskEndPanle.Find("TotalProgress").GetComponent<Text>();
        EndPanleDescribe = TaskEndPanle.Find("Describe").GetComponent<Text>();
        EndPanleCurrentProgressText = TaskEndPanle.Find("BG_1/Text").GetComponent<Text>();
        EndPanleCurrentProgressShow = TaskEndPanle.Find("BG_1/Progress").GetComponent<Image>();
        
        EndPanleSkipBtn = TaskEndPanle.Find("Skip").GetComponent<Button>();
        EndPanleSkipGold = EndPanleSkipBtn.transform.Find("Text").GetComponent<Text>();
        EndPanleSkipBGAnim = EndPanleSkipBtn.transform.Find("Image").GetComponent<DOTweenAnimation>();
        EndPanleSkipBtnShowAnim = EndPanleSkipBtn.GetComponents<DOTweenAnimation>();
        EndPanleSkipGoldAnim = EndPanleSkipGold.GetComponent<DOTweenAnimation>();

        TaskEndPanle2 = base.transform.Find("Task_End2");
        TaskEndPanle2Anim = TaskEndPanle2.GetComponent<DOTweenAnimation>();
        EndPanle2TotalProgress = TaskEndPanle2.Find("TotalProgress").GetComponent<Text>();
        EndPanle2Describe = TaskEndPanle2.Find("Describe").GetComponent<Text>();
        EndPanle2CurrentProgressText = TaskEndPanle2.Find("BG_1/Text").GetComponent<Text>();
        EndPanle2CurrentProgressShow = TaskEndPanle2.Find("BG_1/Progress").GetComponent<Image>();
        EndPanle2SkipBtn = TaskEndPanle2.Find("Skip").GetComponent<Button>();
        EndPanle2SkipGold = EndPanle2SkipBtn.transform.Find("Text").GetComponent<Text>();
        EndPanle2SkipBtnAnim = EndPanle2SkipBtn.GetComponent<DOTweenAnimation>();

        // Shows both panels at their rest positions on start-up. Both skip buttons share one
        // handler.
        TaskPanleShow(true, false);
        EndPanleSkipBtn.onClick.AddListener(EndPanleOnClickSkipBtn);
        EndPanle2SkipBtn.onClick.AddListener(EndPanleOnClickSkipBtn);

        EndPanleSkipBtnShowAnim[1].DOPause();
        EndPanle2SkipBtnAnim.DOPause();
    }

    // Use this for initialization
    void Start()
    {
        TaskManager.Instance.taskStart();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsAddfillAmount)
        {
            // The bar fills at one unit per second, so 0.4 to 0.6 takes 0.2 s. On reaching the
            // target it is clamped, and last is updated so the idle branch holds the new value.
            thisFillAmount_float += Time.deltaTime;
            EndPanleCurrentProgressShow.fillAmount = thisFillAmount_float;
            EndPanle2CurrentProgressShow.fillAmount = thisFillAmount_float;
            if (thisFillAmount_float >= fillAmount_float)
            {
                thisFillAmount_float = fillAmount_float;
                IsAddfillAmount = false;
                lastFillAmount_float = fillAmount_float;
            }
        }
        else
        {
            // While idle, both bars are forced to lastFillAmount_float every frame, which
            // overrides any fill set elsewhere.
            thisFillAmount_float = lastFillAmount_float;
            EndPanleCurrentProgressShow.fillAmount = thisFillAmount_float;
            EndPanle2CurrentProgressShow.fillAmount = thisFillAmount_float;
        }
    }

    #region 任务结束界面的显示和隐藏

    /// <summary>
    /// 结束界面的显示或隐藏
    /// </summary>
    public void TaskPanleShow(bool isShow, bool isStartPanle)
    {
        if (isShow)
        {
            if (!isStartPanle)
            {
                EndPanleSkipBtnShowAnim[0].DORestart(true);
                EndPanleSkipGoldAnim.DORestart(true);
                EndPanleSkipBGAnim.DORestart(true);
            }
            TaskEndPanle.gameObject.SetActive(!isStartPanle);
            // Positions are reset every time so the panel animations start from the same place.
            // The tween on panel 2 stays paused until ShowEndPanleTask restarts it.
            TaskEndPanle.localPosition = new Vector3(0, -840, 0);
            TaskEndPanle2.gameObject.SetActive(!isStartPanle);
            TaskEndPanle2.localPosition = new Vector3(-2110, -756, 0);
            TaskEndPanle2Anim.DOPause();
            EndPanle2SkipBtn.gameObject.SetActive(true);
        }
        else
        {
            TaskEndPanle.gameObject.SetActive(false);
            TaskEndPanle2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更新任务结束界面的任务描述
    /// </summary>
    public void UpdateTaskShow(string task)
    {
        EndPanleDescribe.text = task;
        EndPanle2Describe.text = task;
    }

    public void taskBuyShow(bool isShow)
    {
        EndPanleSkipBtn.gameObject.SetActive(isShow);
        EndPanle2SkipBtn.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 更新任务结束界面的任务完成进度进度
    /// </summary>
    public void UpdateProgressTaskShow(int currentProgress, int maxProgress, int totalProgress, int skipGold)
    {
        
        this.skipGold = skipGold;
        EndPanleCurrentProgressText.text = currentProgress + "/" + maxProgress;
        EndPanle2CurrentProgressText.text = currentProgress + "/" + maxProgress;
        thisFillAmount_float = (float)currentProgress / maxProgress;
        thisFillAmount_float = lastFillAmount_float;
        EndPanleTotalProgress.text = totalProgress + "/100";
        EndPanle2TotalProgress.text = totalProgress + "/100";
        // The target ratio; 3 of 5 rounds gives 0.6. The bar moves toward it only once
        // IsAddfillAmount is set.
        fillAmount_float = (float)currentProgress / maxProgress;
        if(LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            EndPanleSkipGold.text = skipGold + "跳过";
            EndPanle2SkipGold.text = skipGold + "跳过";
        }
        else
        {
            EndPanleSkipGold.text = skipGold + " Skip";
            EndPanle2SkipGold.text = skipGold + " Skip";
        }
        // Checked again with the new price so the button state matches the current gold.
        SkipBtnClickState();
    }

    #endregion

    #region 点击跳过的方法

    void EndPanleOnClickSkipBtn()
    {
        // Setting this to false makes TaskManager play the end-panel effect instead of the
        // start-panel one.
        isStartSkipBtn = false;
        OnClickSkipBtn();
        EndTaskPanleSkipAnim();
        TipsManager.Instance.FightUI.shopTipShow();
        
    }

    void OnClickSkipBtn()
    {
        TaskManager.Instance.OnClickSkipBtn(isStartSkipBtn);
    }

    void EndTaskPanleSkipAnim()
    {
        TaskEndPanleAnim.DORestart(true);
        TaskEndPanle2Anim.DORestart(true);
    }

    public void ShowEndPanleTask(bool isShow)
    {
        TaskEndPanle2.gameObject.SetActive(isShow);
        TaskEndPanle2.localPosition = new Vector3(-2110, -756, 0);
        // The skip button on panel 2 is shown when the panel is hidden, and hidden when the panel
        // is shown.
        EndPanle2SkipBtn.gameObject.SetActive(!isShow);
        TaskEndPanle2Anim.DORestart(true);
    }

    public void SkipBtnClickState()
    {
        // The same test TaskManager makes before charging, so a disabled button matches a skip
        // that would be refused.
        if (GameManager.Gold - skipGold >= 0)
        {
            EndPanleSkipBtn.interactable = true;
            EndPanle2SkipBtn.interactable = true;
            EndPanleSkipGold.color = Color.white;
            EndPanle2SkipGold.color = Color.white;
            EndPanleSkipBtnShowAnim[1].DORestart(true);
            EndPanle2SkipBtnAnim.DORestart(true);
        }
        else
        {
            EndPanleSkipBtn.interactable = false;
            EndPanle2SkipBtn.interactable = false;
            EndPanleSkipGold.color = Color.red;
            EndPanle2SkipGold.color = Color.red;
            EndPanleSkipBtnShowAnim[1].DOPause();
            EndPanle2SkipBtnAnim.DOPause();
            // After the pause, the scale is set back to one so the button does not freeze
            // mid-pulse.
            EndPanleSkipBtnShowAnim[1].transform.localScale = Vector3.one;
            EndPanle2SkipBtnAnim.transform.localScale = Vector3.one;
        }
    }

    #endregion
}
