/*
 * Tracks the player's current mission across rounds and sessions. The constructor builds the
 * mission list from the GameObjectPool asset and replaces it with any saved copy. It then restores
 * the mission index, the round progress and the skip count from PlayerPrefs. At the end of each
 * round, GameEndTask picks a handler by taskType, and that handler applies the Type counting rule
 * to update currentGameCount. OverTaskNext then saves the progress and, when currentGameCount
 * reaches GameCount, moves to the next mission through OverCurrentTask. TaskUI reads and writes
 * the static fill values shared with this class.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TaskManager
{

    /// <summary>
    /// Built lazily on first access to Instance. The constructor already calls
    /// TipsManager.Instance.FightUI, so that UI must exist before the first access.
    /// </summary>
    private static TaskManager _instance = null;

    /// <summary>
    /// Not read: the mission index wraps at the size of useTaskInfoList.
    /// </summary>
    TaskInfo[] taskInfos = new TaskInfo[100];

    GameObject PopupTipGame;
    #region 当前任务
    public Dictionary<int, TaskInfo> taskInfoDic = new Dictionary<int, TaskInfo>();

    public UseTaskInfo useTaskInfo = new UseTaskInfo();
    /// <summary>
    /// This is an index into useTaskInfoList, not a TaskInfo.Id. It is persisted under "TaskID0".
    /// </summary>
    int currentTaskID;//当前的任务id

    TaskInfo currentTaskInfo;//当前任务信息
    public GameTaskType _GameTaskType;
    public TaskType _TaskType;

    /// <summary>
    /// The number of rounds counted toward the current mission. IsTaskShow compares it with
    /// GameCount, and it is persisted under "currentGameCount0".
    /// </summary>
    int currentGameCount;//当前完成的局数
    public int currentSuperCount;//当前无敌持续时长
    public int currentGoldCount;    //当前获得金币
    public int currentMissileCount; //当前发射导弹
    public int currentBuyPlaneCount;//购买飞机次数

    int taskNumCount;

    /// <summary>
    /// The exponent in the skip price 2^SkipCount × 100. It has a floor of 1, so skips cost 200,
    /// then 400, then 800.
    /// </summary>
    int SkipCount = 1;//跳过的次数

    string taskManagerKey = "taskMangeerKey";

    #endregion
    #region 动态设置每局的任务

    /// <summary>
    /// Per-round values for the AddCount and InTotal rules. They are cleared only when a mission
    /// ends, in OverCurrentTask.
    /// </summary>
    public List<int> ScoreList = new List<int>();//飞机获得close总和

    public List<int> FeverList = new List<int>();//连击
    public List<int> GoldList = new List<int>();//金币
    public List<int> Missilelist = new List<int>();//导弹列表
    #endregion


    public TaskManager()
    {
        // This must run first, because GetStartCurrentTask indexes the list it fills.
        SetTaskInfo();

        if (!PlayerPrefs.HasKey("TaskID0"))
        {
            PlayerPrefs.SetInt("TaskID0", 0);
        }
        // A saved index must be below the list count, since GetStartCurrentTask indexes the list
        // directly.
        currentTaskID = PlayerPrefs.GetInt("TaskID0");
        currentGameCount = PlayerPrefs.GetInt("currentGameCount0");

        SkipCount = PlayerPrefs.GetInt("SkipCount");
        if (SkipCount < 1)
        {
            SkipCount = 1;
        }

        GetStartCurrentTask();
    }

    public static TaskManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new TaskManager();
            return _instance;
        }
    }

    #region 管理类基础方法


    public void Init()
    {
    }


    #endregion

    #region 获取当前任务方法

    /// <summary>
    /// 游戏初始化获取当前任务和当前的局数
    /// </summary>
    private void GetStartCurrentTask()
    {
        // Caches the two type fields that GameEndTask switches on. UpdateCurrentTask then saves
        // the list and pushes the progress to FightUI.
        currentTaskInfo = useTaskInfo.useTaskInfoList[currentTaskID];
        _GameTaskType = currentTaskInfo.Type;
        _TaskType = currentTaskInfo.taskType;
        UpdateCurrentTask();
    }

    public void taskStart()
    {
        // Seeds the shared bar value before any animation runs; 2 of 5 rounds gives 0.4.
        // TaskUI.Start calls this.
        TaskUI.lastFillAmount_float = (float)currentGameCount / currentTaskInfo.GameCount;
    }

    /// <summary>
    /// 更新当前任务并保存
    /// </summary>
    private void UpdateCurrentTask()
    {
        UpdateTaskType();

        saveTask();
        // The last argument uses the same price formula that OnClickSkipBtn charges, so the label
        // matches the deduction.
        TipsManager.Instance.FightUI.UpdateProgressTaskShow(currentGameCount, currentTaskInfo.GameCount, currentTaskID, (int)(Mathf.Pow(2, SkipCount) * 100));
    }

    /// <summary>
    /// 更新任务描述显示
    /// </summary>
    void UpdateTaskType()
    {

        if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            TipsManager.Instance.FightUI.UpdateTaskShow(currentTaskInfo.ChinaTip);
        }
        else
        {
            TipsManager.Instance.FightUI.UpdateTaskShow(currentTaskInfo.EnglishTip);
        }
    }
    #endregion

    #region 获取当前任务类别，点数的操作
    /// <summary>
    /// 得分
    /// </summary>
    void ScoreToGet()
    {
        // DoubleCount needs consecutive qualifying rounds. Each round at or above MinCount adds
        // one, and any miss resets progress to 0.
        if (currentTaskInfo.Type == GameTaskType.DoubleCount)
        {
            if (GameManager.PlayScore >= currentTaskInfo.MinCount)
            {
                currentGameCount += 1;
            }
            else
            {
                currentGameCount = 0;
                skipButtonShow();
            }
        }
        else if (currentTaskInfo.Type == GameTaskType.AddCount)
        {
            // AddCount keeps a running total over every round in the list. Once the total reaches
            // MinCount, each further round adds one. With MinCount 100 and scores 60, 50 and 30,
            // the totals are 60, 110 and 140, and progress goes 0, 1, 2.
            int SumOfScores = 0;
            ScoreList.Add(GameManager.PlayScore);
            for (int i = 0; i < ScoreList.Count; i++)
            {
                SumOfScores += ScoreList[i];
            }
            if (SumOfScores >= currentTaskInfo.MinCount)
            {
                currentGameCount += 1;
            }
            skipButtonShow();

        }
        //总共达到的飞机数量
        else if (currentTaskInfo.Type == GameTaskType.InTotal)
        {
            // InTotal keeps a window of the last GameCount-1 scores. Once the window is full,
            // progress is pinned at GameCount-1, and it jumps to GameCount when the window sum
            // reaches MinCount. With GameCount 3, MinCount 50 and scores 20, 10, 15, the third
            // round drops the 20. The window [10,15] sums to 25, so progress stays at 2.
            int SumOfScores = 0;
            ScoreList.Add(GameManager.PlayScore);
            currentGameCount += 1;
            if (ScoreList.Count > currentTaskInfo.GameCount - 1)
            {
                currentGameCount = currentTaskInfo.GameCount - 1;
                ScoreList.RemoveAt(0);
                skipButtonShow();
            }
            for (int i = 0; i < ScoreList.Count; i++)
            {
                SumOfScores += ScoreList[i];
            }
            if (SumOfScores >= currentTaskInfo.MinCount)
            {
                currentGameCount = currentTaskInfo.GameCount;
            }
        }
    }
    /// <summary>
    /// 连击
    /// </summary>
    void SuperToGet()//无敌
    {
        // Applies the same DoubleCount and AddCount rules to currentSuperCount. Any other Type
        // leaves progress unchanged.
        if (currentTaskInfo.Type == GameTaskType.DoubleCount)
        {
            if (currentSuperCount >= currentTaskInfo.MinCount)
            {
                currentSuperCount = 0;
                currentGameCount += 1;
            }
            else
            {
                currentSuperCount = 0;
                currentGameCount = 0;
                skipButtonShow();
            }
        }
        else if (currentTaskInfo.Type == GameTaskType.AddCount)
        {
            Debug.Log(currentSuperCount + "ferver数量");
            int SumOfFevers = 0;
            FeverList.Add(currentSuperCount);
            for (int i = 0; i < FeverList.Count; i++)
            {
                SumOfFevers += FeverList[i];
            }
            Debug.Log(SumOfFevers + "FeverNum");
            if (SumOfFevers >= currentTaskInfo.MinCount)
            {
                currentGameCount += 1;
            }
            skipButtonShow();
        }


    }
    /// <summary>
    /// 导弹
    /// </summary>
    void MissileToGet()
    {
        if (currentTaskInfo.Type == GameTaskType.DoubleCount)
        {
            if (currentMissileCount >= currentTaskInfo.MinCount)
            {
                currentGameCount += 1;
            }
            else
            {
                // On a failed round this zeroes the gold counter, not the missile counter;
                // OverTaskNext resets both before the next round.
                currentGoldCount = 0;
                currentGameCount = 0;
                skipButtonShow();
            }
        }
        else if (currentTaskInfo.Type == GameTaskType.AddCount)
        {
            int SumOfMissile = 0;
            Missilelist.Add(currentMissileCount);
            for (int i = 0; i < Missilelist.Count; i++)
            {
                SumOfMissile += Missilelist[i];
            }
            if (SumOfMissile >= currentTaskInfo.MinCount)
            {
                currentGameCount += 1;
            }
            skipButtonShow();

        }
    }
    /// <summary>
    /// 金币
    /// </summary>
    void GoleToGet()
    {
        if (currentTaskInfo.Type == GameTaskType.DoubleCount)
        {
            if (currentGoldCount >= currentTaskInfo.MinCount)
            {
                currentGoldCount = 0;
                currentGameCount += 1;
            }
            else
            {
                currentGoldCount = 0;
                currentGameCount = 0;
                skipButtonShow();
            }
        }
        else if (currentTaskInfo.Type == GameTaskType.AddCount)
        {
            int SumOfGold = 0;
            GoldList.Add(currentGoldCount);
            for (int i = 0; i < GoldList.Count; i++)
            {
                SumOfGold += GoldList[i];
            }
            if (SumOfGold >= currentTaskInfo.MinCount)
            {
                currentGameCount += 1;
            }
            skipButtonShow();
        }
        else if (currentTaskInfo.Type == GameTaskType.InTotal)
        {
            // The same sliding-window rule as InTotal in ScoreToGet, applied to gold per round.
            int SumOfGold = 0;
            GoldList.Add(currentGoldCount);
            currentGameCount += 1;
            if (GoldList.Count > currentTaskInfo.GameCount - 1)
            {
                currentGameCount = currentTaskInfo.GameCount - 1;
                GoldList.RemoveAt(0);
                skipButtonShow();
            }
            for (int i = 0; i < GoldList.Count; i++)
            {
                SumOfGold += GoldList[i];
            }
            if (SumOfGold >= currentTaskInfo.MinCount)
            {
                currentGameCount = currentTaskInfo.GameCount;
            }
        }
    }
    /// <summary>
    /// 关卡模式
    /// </summary>
    void CountToGet()
    {
        // A BuyPlane round counts only once currentBuyPlaneCount reaches 2. With Type Count, every
        // finished round counts.
        if (currentTaskInfo.Type == GameTaskType.BuyPlane)
        {
            TipsManager.Instance.FightUI.BuyPlane();
            Debug.Log(currentBuyPlaneCount + "currentBuyPlaneCount");
            if (currentBuyPlaneCount >= 2)
            {
                currentSuperCount = 0;
                currentGameCount += 1;
            }
            skipButtonShow();
        }
        else if(currentTaskInfo.Type == GameTaskType.Count)
        {
            currentGameCount += 1;
        }

    }
    #endregion

    #region 任务飞机关闭后执行的方法，并保存
    /// <summary>
    /// 游戏关闭时调用
    /// </summary>
    public void GameEndTask()
    {
        // The switch uses taskType, not Type: Count goes to the missile handler and None goes to
        // CountToGet. Type then picks the counting rule inside each handler.
        switch (_TaskType)
        {
            case TaskType.None:
                CountToGet();
                break;
            case TaskType.Count:
                MissileToGet();
                break;
            case TaskType.Score:
                ScoreToGet();
                break;
            case TaskType.Gole:
                GoleToGet();
                break;
            case TaskType.SuperCount:
                SuperToGet();
                break;
            default:
                break;
        }
        TipsManager.Instance.FightUI.UpdateProgressTaskShow(currentGameCount, currentTaskInfo.GameCount
            , currentTaskID, (int)(Mathf.Pow(2, SkipCount) * 100));
        TipsManager.Instance.FightUI.taskTipShow(currentTaskInfo);

        // skipShow goes up through skipButtonShow. Once it reaches 10, the task panel is shown
        // with true.
        if (PlayerPrefs.GetInt("skipShow") >= 10)
        {
            TipsManager.Instance.FightUI.FightUITaskShow(true);
        }
        else
        {
            TipsManager.Instance.FightUI.FightUITaskShow(false);
        }

    }
    /// <summary>
    /// 飞机关闭界面上方提示的个数总和
    /// </summary>
    public void skipButtonShow()
    {
        // Adds one to the persisted skipShow count that GameEndTask compares with 10.
        // OverCurrentTask resets it to 0.
        if (!PlayerPrefs.HasKey("skipShow"))
        {
            PlayerPrefs.SetInt("skipShow", 0);
        }
        taskNumCount = PlayerPrefs.GetInt("skipShow");
        PlayerPrefs.SetInt("skipShow", taskNumCount + 1);
    }
    /// <summary>
    /// 是否任务完成，完成则刷新界面直接进入任务完成结束界面
    /// </summary>
    public bool IsTaskShow()
    {
        // Returns true once progress reaches GameCount. InTotal can reach this in one round by
        // jumping straight to GameCount.
        if (currentGameCount >= currentTaskInfo.GameCount)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 一定的延迟时间再进入到下个任务
    /// </summary>
    public IEnumerator OverTaskNext(float time)//延时一段时间执行下个任务
    {
        // This runs as a coroutine, so a MonoBehaviour must start it. Progress is saved first,
        // then the mission advances if it is complete, and the per-round counters are cleared
        // either way.
        yield return new WaitForSeconds(time);
        PlayerPrefs.SetInt("currentGameCount0", currentGameCount);

        if (currentGameCount >= currentTaskInfo.GameCount)
        {
            OverCurrentTask();
        }
        currentSuperCount = 0;
        currentGoldCount = 0;
        currentMissileCount = 0;
    }
    /// <summary>
    /// 进入到下个任务
    /// </summary>
    void OverCurrentTask(bool isSkip = false)
    {
        // Clearing the lists first keeps old round values out of the next mission's totals.
        ScoreList.Clear();
        FeverList.Clear();
        GoldList.Clear();
        Missilelist.Clear();

        currentGameCount = 0;//任务完成局数设置为0，
        currentSuperCount = 0;//局内的每局任务值的设置为0
        currentGoldCount = 0;
        // A skip gives no 200-gold reward, because the player has just paid for it.
        if (!isSkip)
        {
            TaskEndAward();
        }
        currentTaskID++;
        Debug.Log(currentTaskID + "===========idpppp");
        // Wraps to 0 after the last mission, so the sequence loops.
        currentTaskID = currentTaskID % useTaskInfo.useTaskInfoList.Count;
        Debug.Log(currentTaskID + "===========id");
        GetStartCurrentTask();//任务设置为第几个之后获得当前任务
        PlayerPrefs.SetInt("TaskID0", currentTaskID);
        // The HasKey check means the flag is written only once: the first time the saved index
        // reaches 4 or more.
        if (!PlayerPrefs.HasKey("finishMissionFore")
            && PlayerPrefs.GetInt("TaskID0") > 3)
        {
            PlayerPrefs.SetInt("finishMissionFore", 1);
        }
        
        PlayerPrefs.SetInt("currentGameCount0", currentGameCount);
        TipsManager.Instance.FightUI.shopTipShow();
        // Zeroes the shared bar so TaskUI shows an empty bar for the new mission.
        TaskUI.lastFillAmount_float = 0.0f;
        PlayerPrefs.SetInt("skipShow", 0);
        if (PlayerPrefs.GetInt("skipShow") >= 10)
        {
            TipsManager.Instance.FightUI.FightUITaskShow(true);
        }
        else
        {
            TipsManager.Instance.FightUI.FightUITaskShow(false);
        }
    }
    #endregion

    #region 跳过任务的方法
    public void OnClickSkipBtn(bool isStartPanle)
    {
        // The cost doubles with each skip. At SkipCount 1 a skip costs 200, the count becomes 2
        // and the next skip costs 400. The count is persisted, so the price carries over between
        // runs.
        if (GameManager.Gold - Mathf.Pow(2, SkipCount) * 100 >= 0)
        {
            GameManager.Instance.SaveGold(-(int)(Mathf.Pow(2, SkipCount) * 100), false);
            SkipCount++;
            PlayerPrefs.SetInt("SkipCount", SkipCount);
            OverCurrentTask(true);

            // Turning the effect off and then on restarts it from the beginning.
            if (isStartPanle)
            {
                StartPanleSkipEff.SetActive(false);
                StartPanleSkipEff.SetActive(true);
            }
            else
            {
                EndPanleSkipEff.SetActive(false);
                EndPanleSkipEff.SetActive(true);
            }
            
        }
        else
        {
            Debug.Log("金币不足跳过失败");
        }
    }

    GameObject startPanleSkipEff;

    private GameObject StartPanleSkipEff
    {
        get
        {
            // The effect is instantiated on first use, parented to the effect camera with its
            // local transform reset, and reused afterwards. Unity's null check also returns true
            // for a destroyed object, which causes a new instance.
            if (startPanleSkipEff == null)
            {
                startPanleSkipEff = Object.Instantiate(Resources.Load<GameObject>("Effect/Eff_TiaoGuo_Start"));
                startPanleSkipEff.transform.SetParent(TipsManager.Instance.EffCameraTrans);
                startPanleSkipEff.transform.localPosition = Vector3.zero;
                startPanleSkipEff.transform.localScale = Vector3.one;
            }
            return startPanleSkipEff;
        }
    }

    GameObject endPanleSkipEff;

    private GameObject EndPanleSkipEff
    {
        get
        {
            if (endPanleSkipEff == null)
            {
                endPanleSkipEff = Object.Instantiate(Resources.Load<GameObject>("Effect/Eff_TiaoGuo_End"));
                endPanleSkipEff.transform.SetParent(TipsManager.Instance.EffCameraTrans);
                endPanleSkipEff.transform.localPosition = Vector3.zero;
                endPanleSkipEff.transform.localScale = Vector3.one;
            }
            return endPanleSkipEff;
        }
    }

    private void TaskEndAward()
    {
        GameManager.Instance.SaveGold(200, false);
    }
    #endregion

    #region 任务序列的存储方法


    private void SetTaskInfo()
    {
        // Dictionary.Add throws on a duplicate Id. The list order then follows the dictionary's
        // enumeration through ElementAt.
        for (int i = 0; i < Resources.Load<GameObjectPoolList>("GameObjectPool").TaskInfoList.Count; i++)
        {
            TaskInfo task = Resources.Load<GameObjectPoolList>("GameObjectPool").TaskInfoList[i];
            taskInfoDic.Add(task.Id, task);
        }
        for (int i = 0; i < taskInfoDic.Count; i++)
        {
            useTaskInfo.useTaskInfoList.Add(taskInfoDic.ElementAt(i).Value);
        }
        // ReadTask runs last, so a saved non-empty list replaces the asset list. Once a save
        // exists, later edits to the asset are not used.
        ReadTask();
    }
    public void saveTask()
    {
        // Serializes the whole mission list with LitJson. This happens on every UpdateCurrentTask.
        string saveInfo = JsonMapper.ToJson(useTaskInfo);

        if (saveInfo != string.Empty)
        {
            PlayerPrefs.SetString(taskManagerKey, saveInfo);
        }
    }
    public void ReadTask()
    {
        string saveInfo = PlayerPrefs.GetString(taskManagerKey);
        if (saveInfo != string.Empty)
        {
            useTaskInfo = JsonMapper.ToObject<UseTaskInfo>(saveInfo);
        }
    }
    #endregion
}
#region 任务类
/// <summary>
/// One mission. Type picks the counting rule, taskType picks which counter is judged, GameCount is
/// the progress target and MinCount is the threshold.
/// </summary>
[System.Serializable]
public class TaskInfo
{
    [Header("任务id")]
    public int Id;
    [Header("任务类型")]
    public GameTaskType Type;
    [Header("任务模式")]
    public TaskType taskType;
    [Header("任务进行的多少局")]
    public int GameCount;
    [Header("最少得分")]
    public int MinCount;
    [Header("最大得分")]
    public int MaxCount;
    [Header("最少获得的金币数")]
    public int GoldNum;

    public bool isFixed;

    [Header("中文提示")]
    public string ChinaTip;
    [Header("英文提示")]
    public string EnglishTip;

    public TaskInfo()
    {
    }

    public TaskInfo(int Id, GameTaskType Type, TaskType taskType, int gameCount, int minCount, int maxCount, bool isFixed)
    {
        this.Id = Id;
        this.Type = Type;
        this.taskType = taskType;
        GameCount = gameCount;
        MinCount = minCount;
        MaxCount = maxCount;
        this.isFixed = isFixed;
    }
}
#endregion

/// <summary>
/// A wrapper object so that LitJson can round-trip the list.
/// </summary>
[System.Serializable]
public class UseTaskInfo
{
    public List<TaskInfo> useTaskInfoList = new List<TaskInfo>();
}
