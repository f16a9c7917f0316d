/*
 * Holds the run-wide state: static play state, score, gold and audio/shake switches, plus a lazily
 * created singleton that loads the best score, gold, tutorial flag and saved screen size from
 * PlayerPrefs. StartGame resets the counters and starts the player, UI and collectible managers
 * through TipsManager, and SaveScore ends a run. Missiles come from PoolManager under names "00"
 * plus a type number. Live counts and caps for types 2 and 3 limit how many of those exist at
 * once, so RemoveMissile must be called for each despawned missile to keep the counts right.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager
{
    private static GameManager _instance;
    /// <summary>
    /// The instance is created on first access, and its constructor overwrites the static Gold with
    /// the saved value at that moment.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }
    }
    public static int videoInt;
    
    public const int TypeCount = 1;
    public static PlayState PlayState;
    public static int PlayScore;
    public static int Gold;
    public static bool isPlayAds;
    public static bool isPlayAudio = true;
    public static bool isPlayShake = true;
    public static PlayAdaType PlayAdaType;

    /// <summary>
    /// 玩了多少局游戏了
    /// </summary>
    public int PlayGameCount;
    public float startTime;
    private int TopPlayScore;


    public bool isLoad = true;
    /// <summary>
    /// 是否出过新手导弹
    /// </summary>
    public bool isNewGame = true;
    /// <summary>
    /// 存读取 0分辨率存读取anddrod1 ios2
    /// </summary>
    public bool isSaveLoad;
    private bool isAndroidPad;

    private int Width;
    public int Height;


    public List<GameObject> missileList = new List<GameObject>();
    private int missileType = 1;

    //导弹生成方式

    //第二种导弹个数
    public int CreatType3Count = 0;
    //第二种导弹最大个数
    private int maxCreatType3Count = 2;
    /// <summary>
    /// Cap on live type 3 missiles: StartGame sets it to 1, and each removal raises it by one up to
    /// maxCreatType3Count.
    /// </summary>
    public int currentMaxCreatType3Count = 1;

    //第三种导弹个数
    public int CreatType2Count = 0;
    //第三种导弹最大个数
    private int CreatCount;
    private List<int> creatID = new List<int>() { 1, 2, 3 };
    private int maxCreatType2Count = 3;
    /// <summary>
    /// Works like the type 3 cap, but rises to 3.
    /// </summary>
    public int currentMaxCreatType2Count = 1;
    /// <summary>
    /// Set by RandomName and read right after it in AddMissile to push a type 3 missile sideways.
    /// </summary>
    private bool isCreatType3;
    public bool isClickMove = true;
    public static List<GameObject> missionGameList;
    public GameManager()
    {
        TopPlayScore = PlayerPrefs.GetInt("PlayScore0");
        isNewGame = PlayerPrefs.GetInt("NewGame0") == 1;
        Gold = PlayerPrefs.GetInt("Gold0");
        Width = PlayerPrefs.GetInt("Width0");
        Height = PlayerPrefs.GetInt("Height0");
        isAndroidPad = PlayerPrefs.GetInt("isAndriodPad0") == 1;

        SetScreen();
    }

    public void Init()
    {
    }
    /// <summary>
    /// Example: with pos.x of 0, a type 3 pick ends up at x between -25 and -11, or between 10 and
    /// 24, because Random.Range with ints excludes its maximum.
    /// </summary>
    public void AddMissile(Vector3 pos)
    {
        var m = PoolManager.Instance.GetInst(RandomName(), pos);
        missileList.Add(m);

        if (isCreatType3)
        {
            if (Random.Range(0, 2) == 0)
            {
                m.transform.position = new Vector3(pos.x + Random.Range(-25, -10), pos.y, pos.z);
            }
            else
            {
               m.transform.position = new Vector3(pos.x + Random.Range(10, 25), pos.y, pos.z);
            }

        }
    }
    public void ChangecurrentMaxCreatType2Count()
    {
        if (currentMaxCreatType2Count < maxCreatType2Count)
        {
            currentMaxCreatType2Count++;
        }

    }
    public void ChangecurrentMaxCreatType3Count()
    {
        if (currentMaxCreatType3Count < maxCreatType3Count)
        {
            currentMaxCreatType3Count++;
        }
    }
    /// <summary>
    /// Picks a missile type and counts it. With currentCreatTypeCount 3, CreatType3Count 1 and a
    /// cap of 1, type 3 is dropped and CreatCount falls to 2. The pick is then creatID[0 or 1],
    /// meaning type 1 or 2, and picking 2 raises CreatType2Count. Above 4 the type limits are not
    /// applied: one draw in four gives 1 to 4, otherwise 5 up to CreatCount minus one.
    /// </summary>
    private string RandomName()
    {
        isCreatType3 = false;
        CreatCount = TipsManager.Instance.MissilManager.currentCreatTypeCount;
        creatID = new List<int>() { 1, 2, 3 };
        if (TipsManager.Instance.MissilManager.currentCreatTypeCount <= 4)
        {
            if (CreatType3Count >= currentMaxCreatType3Count)
            {
                CreatCount--;
                creatID.Remove(3);
            }
            if (CreatType2Count >= currentMaxCreatType2Count)
            {
                CreatCount--;
                creatID.Remove(2);
            }
            missileType = creatID[Random.Range(0, Mathf.Min(CreatCount, creatID.Count))];
            if (missileType == 2)
            {
                CreatType2Count++;
            }
            if (missileType == 3)
            {
                CreatType3Count++;
            }
        }
        else
        {
            if (Random.Range(0, 4) == 0)
            {
                missileType = Random.Range(1, 5);
            }
            else
            {
                missileType = Random.Range(5, CreatCount);

            }
        }
        isCreatType3 = missileType == 3;
        // Pool name, e.g. type 2 gives "002".
        return "00" + missileType;
    }
    /// <summary>
    /// Spawns the given type 7 units behind createPoints along its forward axis. Every id of 3 or
    /// more counts toward the type 3 total.
    /// </summary>
    public void AddMissileType(int id)
    {
        var m = PoolManager.Instance.GetInst("00" + id, TipsManager.Instance.PlayerManager.createPoints.position - TipsManager.Instance.PlayerManager.createPoints.forward * 7);
        missileList.Add(m);
        if (id == 2)
        {
            CreatType2Count++;

        }
        if (id >= 3)
        {
            CreatType3Count++;

        }
    }
    /// <summary>
    /// Each despawn of a type 2 or type 3 missile lowers that type's live count and raises its cap
    /// by one, so later spawns allow more of that type at once.
    /// </summary>
    public void RemoveMissile(GameObject go, int id)
    {
        missileList.Remove(go);
        if (id == 2)
        {
            CreatType2Count--;
            ChangecurrentMaxCreatType2Count();
        }
        if (id >= 3)
        {
            CreatType3Count--;
            ChangecurrentMaxCreatType3Count();
        }
    }
    /// <summary>
    /// Calls SetDead on every tracked missile. With isOnce set, one type 2 and one type 3 missile
    /// are then spawned behind the player.
    /// </summary>
    public void SetSuperState(bool isOnce = true)
    {
        for (int i = 0; i < missileList.Count; i++)
        {
            if (missileList[i] != null)
            {
                missileList[i].GetComponent<Missile>().SetDead();
            }
        }
        if (isOnce)
        {
            CreatSuperStateOverMissile();
        }
    }
    public void CreatSuperStateOverMissile()
    {
        AddMissileType(2);
        AddMissileType(3);
    }

    //记最高记录
    public void SaveScore()
    {
        if (TopPlayScore < PlayScore)
        {
            TopPlayScore = PlayScore;
            PlayerPrefs.SetInt("PlayScore0", TopPlayScore);
        }
        // The state becomes Over before the UI is told. The second argument is true when this run
        // set or equalled the record.
        PlayState = PlayState.Over;

        TipsManager.Instance.FightUI.SetDead(TopPlayScore, TopPlayScore == PlayScore);
        // Half speed for the death sequence; StartGame sets it back to 1.
        Time.timeScale = 0.5f;
        TipsManager.Instance.MainCamera.Shake();
        TipsManager.Instance.AudioManager.PlaySound("Dead");
        TipsManager.Instance.AudioManager.StopMusic();


        TipsManager.Instance.PlayerManager.SetModelShow();
    }

    //记当前局数计算分数
    public void UpdateScore(int score)
    {
        PlayScore += score;
        TipsManager.Instance.FightUI.UpdateScoreShow(PlayScore + string.Empty);
        // No sound while the total is 0, so the reset call in StartGame stays silent.
        if (PlayScore > 0)
        {
            TipsManager.Instance.AudioManager.PlayAddScoreSound();

        }
    }

    public void StartGame(bool isGameShow = true)
    {
        startTime = Time.time;
        isPlayAds = false;
        // Clears the tracked list and puts type counts and caps back to their starting values for
        // the new run.
        missileList.Clear();
        CreatType3Count = 0;
        CreatType2Count = 0;
        currentMaxCreatType2Count = 1;
        currentMaxCreatType3Count = 1;
        PlayScore = 0;
        UpdateScore(PlayScore);
        PlayState = PlayState.Game;
        Time.timeScale = 1;
        TipsManager.Instance.PlayerManager.StartGame(isGameShow);
        PlayGameChangeCount();
        TipsManager.Instance.FightUI.UpdateScoreShow(0 + string.Empty);
        TipsManager.Instance.FightUI.SetTaskShow(false, true);
        TipsManager.Instance.GetEscapeManager.StartGame();
    }
    public void SetAudio()
    {
        isPlayAudio = !isPlayAudio;
    }

    public void SetShake()
    {
        isPlayShake = !isPlayShake;
    }
    //记录当前金币
    public void SaveGold(int goldCount = 1, bool isShowGoldEff = true)
    {
        // A negative goldCount spends gold and is saved at once. The pickup effect plays only for
        // a positive gain with isShowGoldEff set.
        Gold += goldCount;
        PlayerPrefs.SetInt("Gold0", Gold);
        TipsManager.Instance.FightUI.UpdateGoldCountShow(Gold, goldCount);
        SaveGoldEff(goldCount > 0 && isShowGoldEff);
        TipsManager.Instance.FightUI.shopTipShow();
    }
    private void SaveGoldEff(bool isShow)
    {
        if (isShow)
        {
            TipsManager.Instance.FightUI.SaveGoldEff();
        }
    }

    /// <summary>
    /// Only the constructor reads these keys, so they take effect on the next launch. The pad flag
    /// is only ever set here, never cleared.
    /// </summary>
    public void SaveScreen(int width, int height, bool isMiPad = false)
    {
        PlayerPrefs.SetInt("Width0", width);
        PlayerPrefs.SetInt("Height0", height);
        if (isMiPad)
        {
            PlayerPrefs.SetInt("isAndriodPad0", 1);
        }
    }

    /// <summary>
    /// 设置分辨率
    /// </summary>
    private void SetScreen()
    {
        // A saved pad flag skips the resolution change. Otherwise, a stored size with both sides
        // above 0 is applied in windowed mode. Either branch turns on isSaveLoad, which FpsCounter
        // uses to cap the frame rate at 30.
        if (isAndroidPad)
        {
            isSaveLoad = true;
            isLoad = false;
        }
        else if (Width > 0 && Height > 0)
        {
            Screen.SetResolution(Width, Height, false);
            isSaveLoad = true;
            isLoad = false;
        }
    }

    /// <summary>
    /// 已经玩游戏的次数变化
    /// </summary>
    private void PlayGameChangeCount()
    {
        PlayGameCount++;
    }
}
