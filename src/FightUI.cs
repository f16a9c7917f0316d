/*
 * Runs the menu, in-run HUD, revive, game-over, shop, top-up and first-run guide screens of a
 * flight game from one MonoBehaviour. Awake finds every panel, button and tween by a fixed child
 * path and wires the click handlers, and Start syncs icons, shop tips and task display from saved
 * state. Update then drives the per-frame timers: the revive countdown, the loading bar, the gold
 * count-up, the interstitial clocks and the Android back key. A run goes from a Play button
 * through playBtnOnclick into the game. On death, PlayerHPChange either opens the revive countdown
 * or calls OnClickEndBtn, which leads to endPanelShow after a delay. State is shared through
 * PlayerPrefs keys, GameManager statics and GameManager.videoInt, which is set before each
 * rewarded-video request.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 战斗逻辑
/// </summary>
public class FightUI : MonoBehaviour
{
    /// <summary>
    /// 快捷方式
    /// </summary>
    public static SkinType _skinType;

    /// <summary>
    /// 超级护盾
    /// </summary>
    private Image superTimeProgressShow;

    /// <summary>
    /// 超级进度条
    /// </summary>
    private Image superProgressShow;

    /// <summary>
    /// 超级模式背景
    /// </summary>
    private Image superBGShow;

    /// <summary>
    /// 当前飞行分数
    /// </summary>
    private Text scoreShow;

    /// <summary>
    /// 死亡面板
    /// </summary>
    private GameObject DeadPanle;

    /// <summary>
    /// 死亡时的进度条值
    /// </summary>
    private Image deadProgress;

    /// <summary>
    /// 死亡时的重生按钮
    /// </summary>
    private Button RestartBtn;

    /// <summary>
    /// 死亡时的退出按钮
    /// </summary>
    private Button EndBtn;

    /// <summary>
    /// 是否死亡
    /// </summary>
    private bool isDead;

    /// <summary>
    /// 死亡计时时间
    /// </summary>
    private float deadTime;

    /// <summary>
    /// 最大死亡计时时间
    /// </summary>
    private float maxDeadTime = 0.8f;

    /// <summary>
    /// Tweens on the revive panel's children. PlayerHPChange restarts all five, together with
    /// endGamePanleAnim, every time the panel opens, so each opening replays the same intro.
    /// </summary>
    private DOTweenAnimation BG_1_Anim;
    private DOTweenAnimation BG_2_Anim;
    private DOTweenAnimation BG_3_Anim;
    private DOTweenAnimation BG_4_Anim;
    private DOTweenAnimation BG_5_Anim;
    private DOTweenAnimation endGamePanleAnim;

    /// <summary>
    /// 超级模式开启状态背景
    /// </summary>
    private Image superStateBG;

    /// <summary>
    /// 超级模式状态次数显示
    /// </summary>
    private Text superCountShow;

    /// <summary>
    /// 超级状态显示图片
    /// </summary>
    private string normalSuperShow = "Normal";

    /// <summary>
    /// 超级状态显示图片
    /// </summary>
    private string superSuperShow = "Super";

    /// <summary>
    /// 开始游戏界面
    /// </summary>
    private GameObject loading;

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    private Button playBtn;

    /// <summary>
    /// 结束游戏界面
    /// </summary>
    private GameObject gameOverPanle;

    /// <summary>
    /// 皮肤收集未完成提示图片
    /// </summary>
    private GameObject tipGameObject;

    /// <summary>
    /// 皮肤图片
    /// </summary>
    private GameObject startTipGameObject;

    /// <summary>
    /// 任务提示
    /// </summary>
    private GameObject missionTipGame;

    /// <summary>
    /// 快捷方式
    /// </summary>
    private GameObject collectGame;

    /// <summary>
    /// 继续游戏
    /// </summary>
    private Button ContinueButton;

    /// <summary>
    /// 商店按钮
    /// </summary>
    private Button shopButton;

    /// <summary>
    /// 签到按钮
    /// </summary>
    private Button signButton;

    /// <summary>
    /// 右侧签到按钮
    /// </summary>
    private Button readSignButton;

    /// <summary>
    /// 分享按钮
    /// </summary>
    private Button ShareButton;

    /// <summary>
    /// 每次都显示动画
    /// </summary>
    private DOTweenAnimation scoreAnim;

    /// <summary>
    /// 底部显示的玩家飞行分数
    /// </summary>
    private Text currentScore;

    /// <summary>
    /// 玩家最高飞行分数
    /// </summary>
    private Text baseScore;

    /// <summary>
    /// 玩家最高飞行分数前面的皇冠
    /// </summary>
    private GameObject baseScoreShow;

    /// <summary>
    /// 是否播放插页广告
    /// </summary>
    private bool isPlayIntersitial;

    /// <summary>
    /// 插页广告的时间显示
    /// </summary>
    public float isPlayIntersitialTime;

    /// <summary>
    /// 做谜面板
    /// </summary>
    private GameObject waitPanleShow;

    /// <summary>
    /// 配音按钮
    /// </summary>
    private Button startGamePanelAudioBtn;

    /// <summary>
    /// 配音背景
    /// </summary>
    private Image startGamePanelAudioShow;

    /// <summary>
    /// 结束游戏面板上的配音按钮
    /// </summary>
    private Button endGamePanelAudioBtn;

    /// <summary>
    /// 结束游戏面板上的配音背景
    /// </summary>
    private Image endGamePanelAudioShow;

    /// <summary>
    /// 开始菜单面板上的菜单
    /// </summary>
    private Button startGamePanelMenuBtn;

    /// <summary>
    /// 开始菜单面板上的皮肤
    /// </summary>
    private Button startGamePanelSkinBtn;

    /// <summary>
    /// 开始菜单面板上的帮助
    /// </summary>
    private Button startGamePanelHelpBtn;

    /// <summary>
    /// 配音文件不显示
    /// </summary>
    private string playAudio = "FeiJi_18";

    /// <summary>
    /// 静音文件不显示
    /// </summary>
    private string mute = "FeiJi_17";

    /// <summary>
    /// 开始菜单面板上的震动
    /// </summary>
    private Button startGamePanelShakeBtn;

    /// <summary>
    /// 开始菜单面板上的震动背景
    /// </summary>
    private Image startGamePanelShakeShow;

    /// <summary>
    /// 结束游戏面板上的震动
    /// </summary>
    private Button endGamePanelShakeBtn;

    /// <summary>
    /// 结束游戏面板上的震动背景
    /// </summary>
    private Image endGamePanelShakeShow;

    /// <summary>
    /// 震动
    /// </summary>
    private string playShake = "FeiJi_19";

    /// <summary>
    /// 不震动
    /// </summary>
    private string noShake = "FeiJi_20";

    /// <summary>
    /// 飞行时的暂停按钮
    /// </summary>
    private Button pauseTimeGameBtn;

    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool isPause;

    /// <summary>
    /// 广告显示的10秒
    /// </summary>
    private float pauseTime;

    /// <summary>
    /// 播放的动画
    /// </summary>
    private DOTweenAnimation PlayBtnAnim;

    /// <summary>
    /// 死亡时的继续游戏按钮
    /// </summary>
    private Button playTimeGameBtn;

    /// <summary>
    /// 加载界面
    /// </summary>
    private GameObject loadPanle;

    /// <summary>
    /// 加载界面显示的背景
    /// </summary>
    private GameObject showBG;

    /// <summary>
    /// 加载面板背景
    /// </summary>
    private GameObject showBGS;

    /// <summary>
    /// 加载的进度
    /// </summary>
    public float loadGress;

    /// <summary>
    /// 加载的进度条
    /// </summary>
    private Text LoadShow;

    /// <summary>
    /// 加载的进度条的值
    /// </summary>
    private Image loadProgress;

    /// <summary>
    /// 加载图片的截屏
    /// </summary>
    private RawImage sceneShot;

    /// <summary>
    /// 截取图的背景
    /// </summary>
    private Button sceneShotBG;

    /// <summary>
    /// 截屏的背景推出按钮
    /// </summary>
    private GameObject sceneShotBGNewScore;

    /// <summary>
    /// 分享面板
    /// </summary>
    private GameObject SharePanle;

    /// <summary>
    /// 分享面板的背景
    /// </summary>
    private Button ShareBG;

    /// <summary>
    /// 分享面板的截屏
    /// </summary>
    private RawImage sharePanleSceneShot;

    /// <summary>
    /// 新游戏做出的提示
    /// </summary>
    private Text newGameShowText;

    /// <summary>
    /// 新游戏的引导界面
    /// </summary>
    private GameObject Guidance;

    /// <summary>
    /// 左
    /// </summary>
    private Button LeftBtn;

    /// <summary>
    /// 右
    /// </summary>
    private Button RightBtn;


    /// <summary>
    /// 1
    /// </summary>
    private GameObject show1;

    /// <summary>
    /// 2
    /// </summary>
    private GameObject show2;

    /// <summary>
    /// 3
    /// </summary>
    private GameObject show3;

    /// <summary>
    /// 4
    /// </summary>
    private GameObject show4;

    /// <summary>
    /// 5
    /// </summary>
    private GameObject show5;

    /// <summary>
    /// 显示当前是第几步
    /// </summary>
    private Text CountShow;

    /// <summary>
    /// 退出按钮
    /// </summary>
    private Button GuidanceExitBtn;

    /// <summary>
    /// 显示第几步
    /// </summary>
    public int ShowCount = 1;

    /// <summary>
    /// 是否为第一次游戏
    /// </summary>
    private bool isFirstGameGuidanceShow;

    /// <summary>
    /// 一直按左右键判断
    /// </summary>
    private bool isTypeCount = true;

    /// <summary>
    /// 计算时间
    /// </summary>
    private float TypeCountTime;

    /// <summary>
    /// 显示当前金币数量
    /// </summary>
    private Text goldCount;

    /// <summary>
    /// 放置任务的TopGode
    /// </summary>
    private TaskUI TaskUI;

    /// <summary>
    /// 任务全部完成的提示
    /// </summary>
    private DOTweenAnimation taskOverShow;

    /// <summary>
    /// 签到完成的提示
    /// </summary>
    private DOTweenAnimation signOverShow;

    /// <summary>
    /// 任务完成的粒子特效
    /// </summary>
    private GameObject taskOverEffShow;

    /// <summary>
    /// 添加金币的特效
    /// </summary>
    private GameObject addGoldEffShow;

    /// <summary>
    /// 盛装金币的特效
    /// </summary>
    private GameObject goldBG;

    /// <summary>
    /// 金币盒子一直到之前相同的金币
    /// </summary>
    private bool isStartGoldAnim;

    /// <summary>
    /// 金币盒子增长的值
    /// </summary>
    private float startGoldAnimValue;

    /// <summary>
    /// 金币增加的速度
    /// </summary>
    private float startGoldAnimSpeed = 100f;

    /// <summary>
    /// 商店面板
    /// </summary>
    private GameObject skinPanle;

    /// <summary>
    /// 显示皮肤面板上的金币数量
    /// </summary>
    private Text skinGoldShow;

    /// <summary>
    /// 皮肤面板上的退出按钮
    /// </summary>
    private Button skinExitBtn;

    /// <summary>
    /// 皮肤类型Model上的按钮
    /// </summary>
    private GameObject skinModePanle;

    /// <summary>
    /// 皮肤类型Fever上的按钮
    /// </summary>
    private GameObject skinFeverPanle;

    /// <summary>
    /// 皮肤类型SceneBG上的按钮
    /// </summary>
    private GameObject skinSceneBGPanle;

    /// <summary>
    /// 商店界面看广告增加金币
    /// </summary>
    private GameObject SkinVideoGame;

    /// <summary>
    /// 商店界面看广告增加金币按钮
    /// </summary>
    private Button skinVideoButton;

    /// <summary>
    /// 商店界面看广告增加金币取消按钮
    /// </summary>
    private Button exitVideoButton;

    /// <summary>
    /// 皮肤锁定面板的显示
    /// </summary>
    private GameObject skinLockedPanle;

    /// <summary>
    /// propUpAnim
    /// </summary>
    private DOTweenAnimation propUpAnim;

    /// <summary>
    /// 皮肤锁定面板上  物品图标
    /// </summary>
    private Image skinLockedIconShow;

    /// <summary>
    /// 皮肤锁定面板上显示的金币
    /// </summary>
    private Text skinLockedGoldShow;

    /// <summary>
    /// 皮肤锁定购买按钮
    /// </summary>
    private Button skinLockedBuyBtn;

    /// <summary>
    /// 皮肤锁定面板购买按钮的存储
    /// </summary>
    private int skinLockedCurrentID;

    /// <summary>
    /// 皮肤锁定类型
    /// </summary>
    private SkinType skinLockedType;

    /// <summary>
    /// 皮肤锁定金币
    /// </summary>
    private int skinLockedPrice;

    /// <summary>
    /// 皮肤名称
    /// </summary>
    private string skinLockedName;

    /// <summary>
    /// 游戏结束时任务完成的面板
    /// </summary>
    private Transform GetEscapeOverPanel;

    /// <summary>
    /// 任务完成特效
    /// </summary>
    private GameObject effTaskOver;

    /// <summary>
    /// 获得1000特效
    /// </summary>
    private GameObject effTaskOverAdd1000;

    /// <summary>
    /// 获得2000特效
    /// </summary>
    private GameObject effTaskOverAdd2000;

    /// <summary>
    /// 换成金币1
    /// </summary>
    private Button GetEscapeAward1;

    /// <summary>
    /// 换成金币2
    /// </summary>
    private Button GetEscapeAward2;

    /// <summary>
    /// 任务完成退出按钮
    /// </summary>
    private Button GetEscapeQuit;

    /// <summary>
    /// 不弹出第二次签到
    /// </summary>
    private bool isSign;

    /// <summary>
    /// 安卓退出
    /// </summary>
    private GameObject ExitPanle;

    /// <summary>
    /// 安卓退出按钮
    /// </summary>
    private Button exitBtn;

    /// <summary>
    /// 记录每次进入游戏行插屏广告次数
    /// </summary>
    private int playDayCount;

    /// <summary>
    /// 记录每次进入游戏的当前时间
    /// </summary>
    private string playDayTime;

    /// <summary>
    /// 记录打开游戏事件
    /// </summary>
    private System.DateTime playDateTime;

    /// <summary>
    /// 上传游戏打开总次数
    /// </summary>
    private bool isStartTotalEventCount;

    /// <summary>
    /// 判断用户是否点击过签到按钮
    /// </summary>
    private bool isSignButton;

    /// <summary>
    /// 离开记录统计
    /// 超过30秒才记录为离开
    /// </summary>
    private int totalEventCount;

    /// <summary>
    /// 签到领取面板
    /// </summary>
    private GameObject SignIn_game;

    /// <summary>
    /// 签到按钮动画
    /// </summary>
    private DOTweenAnimation signBreakDoTweenAnimation;

    /// <summary>
    /// 快捷方式的背景
    /// </summary>
    private GameObject ChannelPanel;

    /// <summary>
    /// 当前广告面板
    /// </summary>
    private GameObject videoGame;

    /// <summary>
    /// 快捷方式按钮
    /// </summary>
    private Button QuickAccessButton;

    /// <summary>
    /// 看广告获得金币按钮
    /// </summary>
    private Button videoButton;

    /// <summary>
    /// 点击任务任务提示面板
    /// </summary>
    private GameObject taskTipShowPanel;

    /// <summary>
    /// 动画
    /// </summary>
    private DOTweenAnimation taskTipAnimation;

    /// <summary>
    /// 任务的提示框
    /// </summary>
    private TaskTipUi taskTipUi;

    /// <summary>
    /// 充值界面
    /// </summary>
    private GameObject topUpGame;

    /// <summary>
    /// 免除广告
    /// </summary>
    private Button ADSButton;

    /// <summary>
    /// 看广告获得3000金币
    /// </summary>
    private Button topUpVideoButton;

    /// <summary>
    /// 买3000金币
    /// </summary>
    private Button RechargeButtonOne;

    /// <summary>
    /// 买10工颗币
    /// </summary>
    private Button RechargeButtonTwo;

    /// <summary>
    /// 提示框
    /// </summary>
    private GameObject PopupTipGame;

    /// <summary>
    /// 退出
    /// </summary>
    private Button exitButton;

    /// <summary>
    /// 金币特效
    /// </summary>
    private GameObject eff_jinBiGame;

    /// <summary>
    /// 登陆按钮Play控制显示隐藏
    /// </summary>
    private Button loginButton;

    /// <summary>
    /// 皮肤购买界面
    /// </summary>
    private Button skinNeigouButton;

    /// <summary>
    /// 充值界面退出按钮
    /// </summary>
    private Button topUpExitButton;

    /// <summary>
    /// 计算时间是否弹出插页评价
    /// </summary>
    private float chaYe_time;

    /// <summary>
    /// 是否弹出插页评价
    /// </summary>
    private bool IsChaYe;

    /// <summary>
    /// 购买的名称
    /// </summary>
    private string payIdString;

    /// <summary>
    /// 恢复购买按钮
    /// 因为ios上线需要 所以添加这个功能
    /// </summary>
    private Button readRosButton;

    /// <summary>
    /// 恢复购买按钮
    /// 因为ios上线需要 所以添加这个功能
    /// </summary>
    private Button overRosButton;

    //每次暂停玩家OR死亡到主界面插入广告次数 
    private int chayeNum;

    //每次暂停插入广告判断
    private int pauseChaYeNum;

    //游戏场次
    private int gameCount;

    #region 任务tween动画

    /// <summary>
    /// Ease for the first leg of each flying coin, from the start point to the child of Pos with
    /// the same index.
    /// </summary>
    [Header("第一阶段动画方式")]
    public Ease ease_01;

    /// <summary>
    /// Ease for the second leg of each flying coin, from its spread point to the gold target passed
    /// to FlyCoin.
    /// </summary>
    [Header("第二阶段动画方式")]
    public Ease ease_02;

    /// <summary>
    /// Second-leg durations, indexed by coin. FlyCoin reads indexes 0 to 6, so the array needs at
    /// least seven entries or that coroutine throws IndexOutOfRangeException.
    /// </summary>
    [Header("第二阶段时间组(7)"), Range(0f, 1f)]
    public float[] timerList;

    /// <summary>
    /// First-leg durations, indexed like timerList and also read at indexes 0 to 6. Range caps each
    /// entry at 1 s, so one coin's two legs last at most 2 s, which is inside FlyCoin's 3 s hide
    /// delay.
    /// </summary>
    [Header("第一阶段时间组(7)"), Range(0f, 1f)]
    public float[] time_01;

    /// <summary>
    /// Tweenr is the group that is moved and toggled. FlyCoinObj's first seven children are the
    /// coins, and Pos's first seven children are their spread targets, paired by index.
    /// </summary>
    private Transform Tweenr,
        FlyCoinObj,
        Pos;

    #endregion 

    private static UnityEngine.Events.UnityAction bg;
    private static UnityEngine.Events.UnityAction bh;

    #region 商店

    /// <summary>
    /// Shop button and gold display under Skin. Awake moves both for one exact screen size only.
    /// </summary>
    private Transform shopTrs, goldTRS;

    #endregion

    // Use this for initialization
    void Awake()
    {
        // Every lookup in Awake uses a fixed child path. Renaming or moving a child makes Find
        // return null, and the next GetComponent or gameObject access then throws, which stops the
        // rest of Awake from wiring anything.
        shopTrs = transform.Find("Skin/Shop");
        goldTRS = transform.Find("Skin/GoldShow");
        // Only a screen of exactly 1125 by 2436 pixels gets these local positions. Any other size
        // keeps the positions from the scene.
        if (Screen.width == 1125 && Screen.height == 2436)
        {
            shopTrs.localPosition = new Vector3(-245, 820, 0);
            goldTRS.localPosition = new Vector3(64, 812, 0);
        }
        Tweenr = transform.Find("Tweenr");
        FlyCoinObj = transform.Find("Tweenr/CoinFly");
        Pos = transform.Find("Tweenr/Pos");

        // superBGShow must be found first, because the two progress images are looked up as its
        // children.
        superBGShow = transform.Find("superBG").GetComponent<Image>();
        scoreShow = transform.Find("Score").GetComponent<Text>();

        goldCount = transform.Find("GoldCount").GetComponent<Text>();
        goldBG = transform.Find("GoldBG").gameObject;
        superTimeProgressShow = superBGShow.transform.Find("Progress").GetComponent<Image>();
        superProgressShow = superBGShow.transform.Find("SuperProgress").GetComponent<Image>();
        // On the revive panel, BG_3 holds the countdown fill, BG_4 the revive button and BG_1 the
        // give-up button. The same children also carry the tweens found just below.
        DeadPanle = transform.Find("Resurgence").gameObject;
        deadProgress = DeadPanle.transform.Find("BG_3").GetComponent<Image>();
        RestartBtn = DeadPanle.transform.Find("BG_4").GetComponent<Button>();
        EndBtn = DeadPanle.transform.Find("BG_1").GetComponent<Button>();
        BG_1_Anim = DeadPanle.transform.Find("BG_1").GetComponent<DOTweenAnimation>();
        BG_2_Anim = DeadPanle.transform.Find("BG_2").GetComponent<DOTweenAnimation>();
        BG_3_Anim = DeadPanle.transform.Find("BG_3").GetComponent<DOTweenAnimation>();
        BG_4_Anim = DeadPanle.transform.Find("BG_4").GetComponent<DOTweenAnimation>();
        BG_5_Anim = DeadPanle.transform.Find("BG_5").GetComponent<DOTweenAnimation>();
        endGamePanleAnim = DeadPanle.transform.Find("endGamePanleAnim").GetComponent<DOTweenAnimation>();

        /**
        *签到界面
        */
        signOverShow = transform.Find("SignShow").GetComponent<DOTweenAnimation>();

        superStateBG = transform.Find("superBG/SuperStateBG").GetComponent<Image>();
        superCountShow = transform.Find("superBG/SuperCount").GetComponent<Text>();
        loading = transform.Find("Loding").gameObject;
        // The start menu's buttons are all children of Loding. Several of them have counterparts
        // on the game-over panel that share the same handlers.
        playBtn = loading.transform.Find("Play").GetComponent<Button>();
        startGamePanelMenuBtn = loading.transform.Find("Set/Set").GetComponent<Button>();
        startGamePanelSkinBtn = loading.transform.Find("Aircraft").GetComponent<Button>();
        startGamePanelHelpBtn = loading.transform.Find("Set/Help").GetComponent<Button>();
        startGamePanelAudioBtn = loading.transform.Find("Set/Audio").GetComponent<Button>();
        readSignButton = loading.transform.Find("Help").GetComponent<Button>();
        startGamePanelAudioShow = startGamePanelAudioBtn.gameObject.GetComponent<Image>();
        startGamePanelShakeBtn = loading.transform.Find("Set/Shake").GetComponent<Button>();
        loading = transform.Find("Loding").gameObject;
        loginButton = loading.transform.Find("loginButton").GetComponent<Button>();
        startGamePanelShakeShow = startGamePanelShakeBtn.gameObject.GetComponent<Image>();
        startTipGameObject = startGamePanelSkinBtn.transform.Find("Image").gameObject;

        // This restore button and the one on the game-over panel both call RestoreIap on the
        // shared purchaser.
        readRosButton = loading.transform.Find("Set/ros").GetComponent<Button>();
        readRosButton.onClick.AddListener(() =>
                                          {
                                              TipsManager.Instance.purchaser.RestoreIap();
                                          });

        // The game-over panel holds a second audio button, shake button, Play button and shop
        // button, mirroring the start menu.
        gameOverPanle = transform.Find("Defeated").gameObject;
        endGamePanelAudioBtn = gameOverPanle.transform.Find("Set/Audio").GetComponent<Button>();
        endGamePanelAudioShow = endGamePanelAudioBtn.gameObject.GetComponent<Image>();
        endGamePanelShakeBtn = gameOverPanle.transform.Find("Set/Shake").GetComponent<Button>();
        endGamePanelShakeShow = endGamePanelShakeBtn.gameObject.GetComponent<Image>();
        scoreAnim = gameOverPanle.transform.Find("BG_3").GetComponent<DOTweenAnimation>();
        currentScore = gameOverPanle.transform.Find("Grade").GetComponent<Text>();
        baseScore = gameOverPanle.transform.Find("Best/Score").GetComponent<Text>();
        baseScoreShow = gameOverPanle.transform.Find("Best/Crown").gameObject;
        waitPanleShow = gameOverPanle.transform.Find("waitPanle").gameObject;
        // These are the four bottom panels on the game-over screen: shortcut, mission tip, video
        // offer and collect. QuickAccessGame shows at most one of them per end screen.
        ChannelPanel = gameOverPanle.transform.Find("Channel").gameObject;
        missionTipGame = gameOverPanle.transform.Find("Mission").gameObject;
        eff_jinBiGame = missionTipGame.transform.Find("Eff_JinBi").gameObject;
        videoGame = gameOverPanle.transform.Find("Video").gameObject;
        collectGame = gameOverPanle.transform.Find("collect").gameObject;
        QuickAccessButton = gameOverPanle.transform.Find("Channel/Image").GetComponent<Button>();
        pauseTimeGameBtn = transform.Find("PauseBtn").GetComponent<Button>();
        videoButton = videoGame.transform.Find("Image").GetComponent<Button>();
        overRosButton = gameOverPanle.transform.Find("Set/ros").GetComponent<Button>();
        overRosButton.onClick.AddListener(() =>
                                          {
                                              TipsManager.Instance.purchaser.RestoreIap();
                                          });

        // The resume button lives at the root because it is used both after pause and after a
        // revive; SetPlayTimeBtn swaps it with the pause button.
        playTimeGameBtn = transform.Find("PlayBtn").GetComponent<Button>();
        ContinueButton = gameOverPanle.transform.Find("Play").GetComponent<Button>();
        shopButton = gameOverPanle.transform.Find("Aircraft").GetComponent<Button>();
        signButton = gameOverPanle.transform.Find("Help").GetComponent<Button>();
        ShareButton = gameOverPanle.transform.Find("Share").GetComponent<Button>();
        tipGameObject = shopButton.transform.Find("Image").gameObject;
        PlayBtnAnim = playTimeGameBtn.GetComponent<DOTweenAnimation>();
        // The screenshot texture set by SetSceneShow goes into this thumbnail and into the large
        // share view found a few lookups later.
        sceneShot = gameOverPanle.transform.Find("SceneShot/Show").GetComponent<RawImage>();
        sceneShotBG = gameOverPanle.transform.Find("SceneShotBG").GetComponent<Button>();
        sceneShotBGNewScore = sceneShotBG.transform.Find("Image").gameObject;
        showBG = transform.Find("ShowBG").gameObject;
        SharePanle = transform.Find("Share").gameObject;
        ShareBG = SharePanle.transform.Find("BG").GetComponent<Button>();
        sharePanleSceneShot = SharePanle.transform.Find("Show").GetComponent<RawImage>();
        newGameShowText = transform.Find("newGameShowText").GetComponent<Text>();
        // The guide has five page objects but only four page numbers; the counter text below shows
        // n/4.
        Guidance = transform.Find("Guidance").gameObject;
        LeftBtn = Guidance.transform.Find("Left").GetComponent<Button>();
        RightBtn = Guidance.transform.Find("Right").GetComponent<Button>();
        GuidanceExitBtn = Guidance.transform.Find("Exit").GetComponent<Button>();
        show1 = Guidance.transform.Find("BG_1/Guidance_1").gameObject;
        show2 = Guidance.transform.Find("BG_1/Guidance_2").gameObject;
        show3 = Guidance.transform.Find("BG_1/Guidance_3").gameObject;
        show4 = Guidance.transform.Find("BG_1/Guidance_4").gameObject;
        show5 = Guidance.transform.Find("BG_1/Guidance_5").gameObject;
        CountShow = Guidance.transform.Find("Text").GetComponent<Text>();
        TaskUI = transform.Find("Task").GetComponent<TaskUI>();
        taskOverShow = transform.Find("TaskOverShow").GetComponent<DOTweenAnimation>();
        // This effect lives under TipsManager's effect camera, not under this UI, so
        // TipsManager.Instance must already be set up when Awake runs.
        taskOverEffShow = TipsManager.Instance.EffCameraTrans.Find("Eff_RenWuWanCheng").gameObject;
        addGoldEffShow = transform.Find("Eff_JiaJinBi").gameObject;
        skinPanle = transform.Find("Skin").gameObject;
        skinExitBtn = skinPanle.transform.Find("Exit").GetComponent<Button>();
        skinGoldShow = skinPanle.transform.Find("GoldShow/Text").GetComponent<Text>();
        skinModePanle = skinPanle.transform.Find("BG_01").gameObject;
        SkinVideoGame = skinPanle.transform.Find("Popup_3").gameObject;
        skinVideoButton = SkinVideoGame.transform.Find("Bg/Buy").GetComponent<Button>();
        skinFeverPanle = skinPanle.transform.Find("BG_02").gameObject;
        skinSceneBGPanle = skinPanle.transform.Find("BG_03").gameObject;
        PopupTipGame = skinPanle.transform.Find("Popup_1").gameObject;
        skinLockedPanle = skinPanle.transform.Find("Popup").gameObject;
        propUpAnim = skinLockedPanle.transform.Find("Bg").GetComponent<DOTweenAnimation>();
        skinLockedIconShow = skinLockedPanle.transform.Find("Bg/Prop").GetComponent<Image>();
        skinLockedGoldShow = skinLockedPanle.transform.Find("Bg/Buy/GoldCount").GetComponent<Text>();
        skinLockedBuyBtn = skinLockedPanle.transform.Find("Bg/Buy").GetComponent<Button>();
        exitVideoButton = SkinVideoGame.transform.Find("Bg/Exit").GetComponent<Button>();
        skinNeigouButton = skinPanle.transform.Find("GoldShow/Image").GetComponent<Button>();
        // This handler only restarts the top-up panel's tween. It never calls SetActive on
        // topUpGame.
        skinNeigouButton.onClick.AddListener(() =>
                                             {
                                                 topUpGame.transform
                                                          .Find("Bg")
                                                          .GetComponent<DOTweenAnimation>()
                                                          .DORestart(true);
                                             });

        // Task-complete reward panel: two award buttons, a Quit button and three effects that are
        // toggled to restart.
        GetEscapeOverPanel = transform.Find("TaksPopup");
        effTaskOver = GetEscapeOverPanel.Find("Eff_RenWuWanCheng").gameObject;
        effTaskOverAdd1000 = GetEscapeOverPanel.Find("Eff_1000Jingbi").gameObject;
        effTaskOverAdd2000 = GetEscapeOverPanel.Find("Eff_2000Jingbi").gameObject;
        GetEscapeAward1 = GetEscapeOverPanel.Find("Image/Award_1").GetComponent<Button>();
        GetEscapeAward2 = GetEscapeOverPanel.Find("Image/Award_2").GetComponent<Button>();
        GetEscapeQuit = GetEscapeOverPanel.Find("Quit").GetComponent<Button>();
        ExitPanle = transform.Find("ExitPanle").gameObject;
        exitBtn = ExitPanle.transform.Find("BG/Yes").GetComponent<Button>();
        SignIn_game = transform.Find("SignIn").gameObject;
        signBreakDoTweenAnimation = SignIn_game.transform.Find("Image").GetComponent<DOTweenAnimation>();

        topUpGame = transform.Find("TopUp").gameObject;
        ADSButton = topUpGame.transform.Find("Bg/ADS").GetComponent<Button>();
        topUpVideoButton = topUpGame.transform.Find("Bg/Video").GetComponent<Button>();
        RechargeButtonOne = topUpGame.transform.Find("Bg/TopUp_1/Image (1)").GetComponent<Button>();
        RechargeButtonTwo = topUpGame.transform.Find("Bg/TopUp_2/Image (1)").GetComponent<Button>();
        topUpExitButton = topUpGame.transform.Find("Bg/Exit").GetComponent<Button>();
        // Exit plays the open tween backwards and deactivates the panel 0.3 s later, so the
        // closing animation can run first.
        topUpExitButton.onClick.AddListener(() =>
                                            {
                                                topUpGame.transform.Find("Bg").GetComponent<DOTweenAnimation>().DOPlayBackwards();
                                                StartCoroutine(popupPanelFalse(topUpGame, 0.3f));
                                            });

        /**
        *任务提示框
        */
        taskTipUi = transform.Find("TaskTipUi").GetComponent<TaskTipUi>();
        // Starts hidden; taskShowUimove shows it when a run ends with a task, and IEendPanelShow
        // hides it once the end panel is up.
        taskTipAnimation = taskTipUi.gameObject.GetComponent<DOTweenAnimation>();
        taskTipUi.gameObject.SetActive(false);

        /**
        *提示框
        */
        exitButton = PopupTipGame.transform.Find("Bg/Exit").GetComponent<Button>();

        // Listeners are added once, and several controls share a handler. Both Play buttons call
        // OnClickPlayBtn, both audio and both shake buttons share one toggle each, both shop
        // buttons open the shop, and both sign buttons call SignOverShow.
        playBtn.onClick.AddListener(OnClickPlayBtn);
        RestartBtn.onClick.AddListener(OnClickResBtn);
        EndBtn.onClick.AddListener(OnClickEndBtn);
        startGamePanelAudioBtn.onClick.AddListener(OnClickAudioBtn);
        endGamePanelAudioBtn.onClick.AddListener(OnClickAudioBtn);
        startGamePanelMenuBtn.onClick.AddListener(OnClickLoadMenuBtn);
        startGamePanelSkinBtn.onClick.AddListener(OnClickLoadSkinBtn);
        startGamePanelHelpBtn.onClick.AddListener(OnClickLoadHelpBtn);
        startGamePanelShakeBtn.onClick.AddListener(OnClickShakeBtn);
        endGamePanelShakeBtn.onClick.AddListener(OnClickShakeBtn);
        // videoButton, skinVideoButton and topUpVideoButton all request a rewarded video with
        // videoInt 0.
        videoButton.onClick.AddListener(videoButtonOnclick);
        skinVideoButton.onClick.AddListener(lookVideoButtonOnclick);
        pauseTimeGameBtn.onClick.AddListener(OnClickPauseTimeGameBtn);
        playTimeGameBtn.onClick.AddListener(OnClickPlayTimeGameBtn);
        sceneShotBG.onClick.AddListener(OnClickSceneShotBG);
        ShareBG.onClick.AddListener(OnClickSharePanleBtn);
        LeftBtn.onClick.AddListener(OnClickLeftBtn);
        RightBtn.onClick.AddListener(OnClickRightBtn);
        GuidanceExitBtn.onClick.AddListener(OnClickGuidanceExitBtn);
        skinExitBtn.onClick.AddListener(OnClickSkinExit);
        skinLockedBuyBtn.onClick.AddListener(OnClickLockedBuyBtn);
        GetEscapeAward1.onClick.AddListener(GetEscapeAward1Btn);
        GetEscapeAward2.onClick.AddListener(GetEscapeAward2Btn);
        GetEscapeQuit.onClick.AddListener(GetEscapeExitBtn);
        exitBtn.onClick.AddListener(OnClickExitBtn);
        ContinueButton.onClick.AddListener(OnClickPlayBtn);
        shopButton.onClick.AddListener(OnClickLoadSkinBtn);
        signButton.onClick.AddListener(SignOverShow);
        readSignButton.onClick.AddListener(SignOverShow);
        QuickAccessButton.onClick.AddListener(QuickAccessButtonOnclick);
        ADSButton.onClick.AddListener(cleanBanner);
        topUpVideoButton.onClick.AddListener(VideoButtonOnclick);
        RechargeButtonOne.onClick.AddListener(RechargeButtonOneOnclick);
        RechargeButtonTwo.onClick.AddListener(RechargeButtonTwoOnclick);
        loginButton.onClick.AddListener(loginButtonOnclick);
        // Both popup close buttons hide their panel after 0.2 s of scaled time, without a reverse
        // tween.
        exitButton.onClick.AddListener(() =>
                                       {
                                           StartCoroutine(popupPanelFalse(PopupTipGame, 0.2f));
                                       });

        exitVideoButton.onClick.AddListener(() =>
                                            {
                                                StartCoroutine(popupPanelFalse(SkinVideoGame, 0.2f));
                                            });

        #region loadPanle

        loadPanle = transform.Find("Load").gameObject;
        LoadShow = loadPanle.transform.Find("Text").GetComponent<Text>();
        loadProgress = loadPanle.transform.Find("BG_2").GetComponent<Image>();

        #endregion 

        #region Guidance

        // The counter starts at 1/4 to match ShowCount's initial value of 1.
        CountShow.text = 1 + "/4";

        #endregion 

        #region 签到类

        // The sign-in manager is initialised first. GetPlayDayCount then reads its saved keys and
        // decides whether revives are counted this launch.
        TipsManager.Instance.SingInManager.Init();
        GetPlayDayCount();

        #endregion 

        // shopUpdate hands each shop item its data and saves the three skin lists, so the shop is
        // filled before Start computes unlock tips.
        shopUpdate();
    }

    // Use this for initialization
    void Start()
    {
        // The start effect is disabled exactly when isNewGame is false.
        TipsManager.Instance.SceneContentChange.SetStartEffDisable(!GameManager.Instance.isNewGame);
        GameManager.Instance.SaveGold(0, false);
        TaskManager.Instance.Init();
        // The menu model is shown at launch; playBtnOnclick hides it when a run starts.
        TipsManager.Instance.PlayerManager.SetModelShow(true);

        // The shop gold text is written before the shop is hidden. The fever and background tabs
        // and the shop itself all start inactive.
        UpdateSkinPanleGoldShow();
        skinFeverPanle.SetActive(false);
        skinSceneBGPanle.SetActive(false);
        skinPanle.SetActive(false);
        shopTipShow();
        // The start menu's shop marker and the game-over shop marker are both driven by
        // SkinManager.shopButtonTip.
        startTipGameObject.gameObject.SetActive(SkinManager.Instance.shopButtonTip());
        signButtonShow();

        // The icons on both panels are set from the saved audio and shake flags, so they show the
        // current state at launch.
        UpdateShakeImageShow(GameManager.isPlayShake);
        UpdateAudioImageShow(GameManager.isPlayAudio);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a new player gets
        // FightUITaskShow(false) until skipShow reaches 10.
        if (PlayerPrefs.GetInt("skipShow") >= 10)
        {
            FightUITaskShow(true);
        }
        else
        {
            FightUITaskShow(false);
        }
        // The first-run loading bar and guide are started last, after every panel above has its
        // initial state.
        EnableFPSLoad();
    }


    // Update is called once per frame
    void Update()
    {
        //测试
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Pressing P plays the coin flight from the mission tip to the gold box.
            FlyCoinFunc(goldBG.transform, missionTipGame.transform.position);
        }

        if (isDead)
        {
            // deltaTime is scaled, and PlayerHPChange sets timeScale to 0.1. The counter therefore
            // gains 2 × 0.1 = 0.2 per real second, and with maxDeadTime 0.8 the countdown lasts
            // about 4 s of real time.
            deadTime += Time.deltaTime * 2.0f;

            // fillAmount goes from 0 to 1 as deadTime goes from 0 to 0.8.
            deadProgress.fillAmount = deadTime / maxDeadTime;

            if (deadTime >= maxDeadTime)
            {
                // A timeout counts as pressing give up. OnClickEndBtn clears isDead, so this
                // branch fires only once per countdown.
                OnClickEndBtn();
            }
        }


        // chaYe_time counts only while a run is in progress: OnClickPlayBtn sets IsChaYe and
        // endPanelShow clears it. It is reset only when endPanelShow uses it, so short runs add up
        // across games.
        if (IsChaYe)
        {
            chaYe_time += Time.deltaTime;
        }

        // EnableFPSLoad tweens loadGress up to 101. Values below 101 redraw the bar, and reaching
        // 101 (the tween's end value) clears isLoad and closes the panel; that is why the target
        // is one past 100.
        if (GameManager.Instance.isLoad)
        {
            if (loadGress < 101)
            {
                SetLoadShow(loadGress);
            }
            else
            {
                GameManager.Instance.isLoad = false;
                loadPanle.SetActive(false);

                // The menu model is shown again once loading ends.
                TipsManager.Instance.PlayerManager.SetModelShow(true);
            }
        }

        if (isStartGoldAnim)
        {
            // The text counts up from the old balance. UpdateGoldCountShow sets the speed to twice
            // the added amount, so any gain takes about half a second; for example, +300 runs at
            // 600 per second. This uses scaled time, so the count-up stalls while timeScale is 0.
            startGoldAnimValue += startGoldAnimSpeed * Time.deltaTime;
            // An overshoot is clamped to GameManager.Gold, which also ends the animation.
            if (startGoldAnimValue > GameManager.Gold)
            {
                isStartGoldAnim = false;
                startGoldAnimValue = GameManager.Gold;
            }
            goldCount.text = "" + (int)startGoldAnimValue;
        }

        // Unscaled time is used because timeScale is 0 while paused. pauseTime wraps to 0 every 30
        // s.
        if (isPause)
        {
            pauseTime += Time.unscaledDeltaTime;
            if (pauseTime >= 30)
            {
                pauseTime = 0;
            }
        }

        // This clock uses unscaled time and stops for good once the flag turns true after 30 s.
        if (!isPlayIntersitial)
        {
            isPlayIntersitialTime += Time.unscaledDeltaTime;
            if (isPlayIntersitialTime >= 30f)
            {
                isPlayIntersitialTime = 0;
                isPlayIntersitial = true;
            }
        }

        // The Escape key code is the Android back button; it is checked only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickAndroidBackBtn();
            }
        }
    }

    /// <summary>
    /// 金币飞行
    /// </summary>
    public void FlyCoinFunc(Transform targetTransform, Vector3 startPosition)
    {
        // The whole Tweenr group is moved to the start point. Coins are reset to local zero after
        // each flight, so they all begin at this point.
        Tweenr.transform.position = startPosition;
        StartCoroutine(FlyCoin(targetTransform));
    }

    /// <summary>
    /// Waits 0.5 s of scaled time, shows the group and then starts all seven two-leg coin flights
    /// at once without waiting on them. The group is hidden 3 s later whether or not every coin has
    /// arrived.
    /// </summary>
    private IEnumerator FlyCoin(Transform Gold)
    {
        yield return new WaitForSeconds(0.5f);
        Tweenr.gameObject.SetActive(true);
        FlyCoinObj.GetChild(0).gameObject.SetActive(true);
        // Coin 0 moves to Pos child 0 with ease_01 over time_01[0]. Only when that leg completes
        // is the second leg created, so the target position is read at that moment and a target
        // that has moved in between is still reached.
        FlyCoinObj.GetChild(0).transform
                  .DOMove(Pos.GetChild(0).transform.position, time_01[0])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(0).transform
                                            .DOMove(Gold.transform.position, timerList[0])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            // Hiding the coin and resetting it to local zero
                                                            // readies it for the next call.
                                                            FlyCoinObj.GetChild(0).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(0).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });


        // Coin 1 repeats the same two legs, using index 1 of Pos, time_01 and timerList.
        FlyCoinObj.GetChild(1).gameObject.SetActive(true);
        FlyCoinObj.GetChild(1).transform
                  .DOMove(Pos.GetChild(1).transform.position, time_01[1])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(1).transform
                                            .DOMove(Gold.transform.position, timerList[1])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            FlyCoinObj.GetChild(1).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(1).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });


        // Coin 2 repeats the same two legs with index 2.
        FlyCoinObj.GetChild(2).gameObject.SetActive(true);
        FlyCoinObj.GetChild(2).transform
                  .DOMove(Pos.GetChild(2).transform.position, time_01[2])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(2).transform
                                            .DOMove(Gold.transform.position, timerList[2])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            FlyCoinObj.GetChild(2).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(2).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });


        // Coin 3 repeats the same two legs with index 3.
        FlyCoinObj.GetChild(3).gameObject.SetActive(true);
        FlyCoinObj.GetChild(3).transform
                  .DOMove(Pos.GetChild(3).transform.position, time_01[3])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(3).transform
                                            .DOMove(Gold.transform.position, timerList[3])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            FlyCoinObj.GetChild(3).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(3).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });


        // Coin 4 repeats the same two legs with index 4.
        FlyCoinObj.GetChild(4).gameObject.SetActive(true);
        FlyCoinObj.GetChild(4).transform
                  .DOMove(Pos.GetChild(4).transform.position, time_01[4])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(4).transform
                                            .DOMove(Gold.transform.position, timerList[4])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            FlyCoinObj.GetChild(4).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(4).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });


        // Coin 5 repeats the same two legs with index 5.
        FlyCoinObj.GetChild(5).gameObject.SetActive(true);
        FlyCoinObj.GetChild(5).transform
                  .DOMove(Pos.GetChild(5).transform.position, time_01[5])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(5).transform
                                            .DOMove(Gold.transform.position, timerList[5])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            FlyCoinObj.GetChild(5).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(5).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });


        // Coin 6 repeats the same two legs with index 6. FlyCoinObj and Pos need at least seven
        // children, or GetChild throws.
        FlyCoinObj.GetChild(6).gameObject.SetActive(true);
        FlyCoinObj.GetChild(6).transform
                  .DOMove(Pos.GetChild(6).transform.position, time_01[6])
                  .SetEase(ease_01)
                  .OnComplete(() =>
                              {
                                  FlyCoinObj.GetChild(6).transform
                                            .DOMove(Gold.transform.position, timerList[6])
                                            .SetEase(ease_02)
                                            .OnComplete(() =>
                                                        {
                                                            FlyCoinObj.GetChild(6).gameObject.SetActive(false);
                                                            FlyCoinObj.GetChild(6).transform.localPosition =
                                                                Vector3.zero;
                                                        });
                              });

        // A second FlyCoinFunc call within this window reuses the same seven coins and starts new
        // tweens on them. The earlier call's hide can then cut the later flight short.
        yield return new WaitForSeconds(3f);
        Tweenr.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭商店界面看广告面板
    /// </summary>
    public void gameSkinVideoGameFlase()
    {
        // Hides the shop's video popup at once, without the 0.2 s delay its own exit button uses.
        SkinVideoGame.SetActive(false);
    }

    public void gameGetEscapeOverPabelFlase()
    {
        // Hides the task reward panel at once, with none of the 1.5 s wait used after a reward.
        GetEscapeOverPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 当玩家登陆失败点击重新登陆
    /// </summary>
    public void loginButtonOnclick()
    {
        // Retries login by calling logFaceBook with two null arguments.
        TipsManager.Instance.testAndroidCall.logFaceBook(null, null);
    }

    /// <summary>
    /// 提示框关闭
    /// </summary>
    /// <param name="game"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator popupPanelFalse(GameObject game, float time = 0.2f)
    {
        // WaitForSeconds counts scaled time, so with timeScale at 0 the panel stays open until
        // time runs again.
        yield return new WaitForSeconds(time);
        game.SetActive(false);
    }

    /// <summary>
    /// Shows the shop tip popup and restarts its tween. With isTaskCount true, the two task labels
    /// are shown and the number is written out of 100, so "37" becomes "37/100". Otherwise the
    /// labels are hidden and numText is shown as given.
    /// </summary>
    public void TaskSkinTip(string numText, string tip, bool isTaskCount = true)
    {
        PopupTipGame.SetActive(true);
        PopupTipGame.transform.Find("Bg").GetComponent<DOTweenAnimation>().DORestart(true);
        if (isTaskCount)
        {
            PopupTipGame.transform.Find("Bg/wancheng").gameObject.SetActive(true);
            PopupTipGame.transform.Find("Bg/renwu").gameObject.SetActive(true);
            PopupTipGame.transform.Find("Bg/numText").GetComponent<Text>().text = numText + "/" + 100;
        }
        else
        {
            PopupTipGame.transform.Find("Bg/wancheng").gameObject.SetActive(false);
            PopupTipGame.transform.Find("Bg/renwu").gameObject.SetActive(false);
            PopupTipGame.transform.Find("Bg/numText").GetComponent<Text>().text = numText;
        }
        PopupTipGame.transform.Find("Bg/tipText").GetComponent<Text>().text = tip;
    }

    /// <summary>
    /// 签到领取点击
    /// </summary>
    public void singInBreak()
    {
        // Plays the sign-in panel tween backwards, then calls SignButtonNoShow 0.2 s later. Invoke
        // finds that method by name and counts scaled time, so renaming SignButtonNoShow breaks
        // this call.
        signBreakDoTweenAnimation.DOPlayBackwards();
        Debug.Log("播放动画");
        Invoke("SignButtonNoShow", 0.2f);
    }

    /// <summary>
    /// 签到后第二次显示
    /// </summary>
    public void SignButtonNoShow()
    {
        // After the panel is hidden, signButtonShow rereads isSignIn, so the sign buttons vanish
        // once sign-in has been saved.
        SignIn_game.SetActive(false);
        signButtonShow();
    }

    /// <summary>
    /// 普通退出界面获得金币的按钮
    /// </summary>
    public void videoButtonOnclick()
    {
        // videoInt 0 is set before the rewarded video, as for the shop and top-up video buttons.
        // Revive uses 2 and the doubled task reward uses 1.
        GameManager.videoInt = 0;
        TipsManager.Instance.testAndroidCall.PlayerReward();
    }

    /// <summary>
    /// 商店界面点击广告
    /// </summary>
    public void lookVideoButtonOnclick()
    {
        GameManager.videoInt = 0;
        TipsManager.Instance.testAndroidCall.PlayerReward();
    }

    /// <summary>
    /// Progress at or below 0.01, or at or above 1, means no super time: the background and bar are
    /// hidden and the music stops. Inside that range, music starts only when the background goes
    /// from hidden to shown, so calling this every frame never restarts it. fillAmount is written
    /// in both cases.
    /// </summary>
    public void UpdateShowSuperBG(float progress)
    {
        if (progress <= 0.01f || progress >= 1f)
        {
            superBGShow.enabled = false;
            superTimeProgressShow.gameObject.SetActive(false);
            TipsManager.Instance.AudioManager.StopMusic();
        }
        else
        {
            if (!superBGShow.enabled)
            {
                superBGShow.enabled = true;
                TipsManager.Instance.AudioManager.PlayMusic();
            }

            if (!superTimeProgressShow.gameObject.activeInHierarchy)
            {
                superTimeProgressShow.gameObject.SetActive(true);
            }

            // NewGameAddSuper is called every time super time is shown while isFirstAddSuper is
            // still false.
            if (!TipsManager.Instance.NewGameControl.isFirstAddSuper)
            {
                TipsManager.Instance.NewGameControl.NewGameAddSuper();
            }
        }
        superTimeProgressShow.fillAmount = progress;
    }

    /// <summary>
    /// The bar is visible only strictly between 0 and 1. The default argument 0 hides it.
    /// </summary>
    public void UpdateSuperProgressShow(float progress = 0)
    {
        if (progress <= 0 || progress >= 1)
        {
            superProgressShow.gameObject.SetActive(false);
        }
        else
        {
            superProgressShow.gameObject.SetActive(true);
        }

        superProgressShow.fillAmount = progress;
    }

    /// <summary>
    /// With isShow, the badge appears, and the sound plays only when it was hidden before. A count
    /// of 0 leaves the old text and sprite as they were. isShow false hides the badge and text,
    /// clears the text and resets the sprite to Normal.
    /// </summary>
    public void UpdateSuperCount(bool isShow, int count)
    {
        if (isShow)
        {
            if (!superStateBG.gameObject.activeInHierarchy)
            {
                superStateBG.gameObject.SetActive(true);
                TipsManager.Instance.AudioManager.PlaySound("S");
            }

            superCountShow.gameObject.SetActive(true);

            if (count > 0)
            {
                // The scale is reset first, so a count that arrives mid-bounce starts from 1. The
                // bounce shrinks to 0.8 in red, then grows to 1.2 in white over 0.03 s each, and
                // snaps back to 1.
                superCountShow.transform.localScale = Vector3.one;
                superCountShow.text = "X " + count;
                superCountShow.color = Color.red;

                superCountShow.transform.DOScale(0.8f, 0.03f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    superCountShow.color = Color.white;
                    superCountShow.transform.DOScale(1.2f, 0.03f).OnComplete(() =>
                    {
                        superCountShow.transform.localScale = Vector3.one;
                    });
                });

                // Five or more gives the Super sprite and a camera shake on every update; counts 1
                // to 4 use the Normal sprite. Both sprites are loaded from Resources/UI on each
                // call.
                if (count >= 5)
                {
                    superStateBG.sprite = Resources.Load<Sprite>("UI/" + superSuperShow);
                    TipsManager.Instance.CameraShake.Shake(true);
                }
                else
                {
                    superStateBG.sprite = Resources.Load<Sprite>("UI/" + normalSuperShow);
                }
            }
        }
        else
        {
            superStateBG.gameObject.SetActive(false);
            superCountShow.gameObject.SetActive(false);
            superCountShow.text = string.Empty;
            superStateBG.sprite = Resources.Load<Sprite>("UI/" + normalSuperShow);
        }
    }

    public void UpdateScoreShow(string score)
    {
        // The score shows only in the Game state; any other state clears it. endPanelShow relies
        // on this when it passes an empty string.
        if (GameManager.PlayState == PlayState.Game)
        {
            scoreShow.text = score;
        }
        else
        {
            scoreShow.text = string.Empty;
        }
    }

    public void UpdateGoldCountShow(int count, int addCount)
    {
        // For gains above 1, Update animates from GameManager.Gold minus addCount, so the caller
        // must already have added the gold. The count argument is not used in that branch. A gain
        // of 0 or 1 writes count straight into the text.
        if (addCount > 1)
        {
            isStartGoldAnim = true;
            startGoldAnimValue = GameManager.Gold - addCount;
            startGoldAnimSpeed = addCount * 2;
            // TaskUI.SkipBtnClickState is told only when the animated branch runs.
            TaskUI.SkipBtnClickState();
        }
        else
        {
            goldCount.text = "" + count;
        }

        // The gold box is shown on the first update in either branch.
        if (!goldBG.activeInHierarchy)
        {
            goldBG.SetActive(true);
        }
    }

    /// <summary>
    /// 设置重生面板
    /// 飞机死亡时执行
    /// </summary>
    public void SetDead(int topScore, bool isTop = false)
    {
        // Fills the game-over texts from GameManager.PlayScore and topScore. isTop shows both the
        // crown and the new-score mark on the screenshot.
        currentScore.text = GameManager.PlayScore + string.Empty;
        baseScore.text = topScore + string.Empty;
        baseScoreShow.SetActive(isTop);

        sceneShotBGNewScore.SetActive(isTop);
    }

    /// <summary>
    /// 显示重生面板
    /// 当飞机穿出飞机时 显示
    /// </summary>
    public void PlayerHPChange()
    {
        // Revive is offered only if the revive button is still interactable and a rewarded ad is
        // ready. OnClickResBtn disables the button after one use and RestartBtnState turns it back
        // on, so there is at most one revive per run; otherwise the run ends at once.
        if (RestartBtn.interactable && Polymer.PolyBaseApi.isRewardReady())
        {
            DeadPanle.SetActive(true);
            isDead = true;
            deadTime = 0;
            // GameWait with both pause and resume hidden keeps play input off during the
            // countdown.
            GameManager.PlayState = PlayState.GameWait;
            SetPlayTimeBtn(false, false);

            BG_1_Anim.DORestart(true);
            BG_2_Anim.DORestart(true);
            BG_3_Anim.DORestart(true);
            BG_4_Anim.DORestart(true);
            BG_5_Anim.DORestart(true);
            endGamePanleAnim.DORestart(true);
            TipsManager.Instance.PlayerManager.hidePlayer();
            // timeScale 0.1 slows the world behind the panel. The countdown in Update runs on the
            // same scaled time.
            Time.timeScale = 0.1f;
        }
        else
        {
            OnClickEndBtn();
            SetPlayTimeBtn(false, false);
        }

        // The player's super state is ended in both branches.
        TipsManager.Instance.PlayerManager.SetSuperStateEnd();
    }

    /// <summary>
    /// 签到类
    /// </summary>
    public void signButtonShow()
    {
        // The sign buttons stay hidden until the finishMissionFore key exists, and again once
        // isSignIn is 1. Only between those two states are both shown.
        if (!PlayerPrefs.HasKey("finishMissionFore"))
        {
            signButton.gameObject.SetActive(false);
            readSignButton.gameObject.SetActive(false);
            return;
        }
        isSignButton = PlayerPrefs.GetInt("isSignIn") == 1;
        if (isSignButton)
        {
            signButton.gameObject.SetActive(false);
            readSignButton.gameObject.SetActive(false);
            return;
        }
        signButton.gameObject.SetActive(true);
        readSignButton.gameObject.SetActive(true);
    }

    #region 结束界面中的修改

    /// <summary>
    /// 结束游戏界面显示
    /// </summary>
    private void endPanelShow()
    {
        // Unless CleanChaYe is saved (set by the ADS purchase in BuySuccess), every fourth end
        // panel plays an interstitial: chayeNum goes 1, 2, 3, then 4 plays one and resets to 0.
        // The counter is not saved, so it restarts at 0 on every launch.
        if (!PlayerPrefs.HasKey("CleanChaYe"))
        {
            chayeNum++;
            if (chayeNum >= 4)
            {
                TipsManager.Instance.testAndroidCall.PlayerInterstitial();
                chayeNum = 0;
            }
        }

        UpdateShakeImageShow(GameManager.isPlayShake);
        UpdateAudioImageShow(GameManager.isPlayAudio);
        signButtonShow();
        // The score is saved before the panel is shown, so the best score text set by SetDead and
        // the stored value agree.
        GameManager.Instance.SaveScore();
        gameOverPanle.SetActive(true);
        scoreAnim.DORestart(true);
        DeadPanle.SetActive(false);
        UpdateScoreShow(string.Empty);
        // OverTaskNext runs as a coroutine on this object, so deactivating this object stops it.
        StartCoroutine(TaskManager.Instance.OverTaskNext(1));
        TaskUI.IsAddfillAmount = true;
        TipsManager.Instance.PropControl.EndGame();
        TipsManager.Instance.GetEscapeManager.EndGame();
        // The task panel is shown in its end-panel form; OnClickBackBtn switches it to the
        // start-panel form.
        SetTaskShow(true, false);
        IsChaYe = false;
        // The sign-in check runs only after more than 30 s of scaled play time has built up.
        // chaYe_time goes back to 0 only here, so several short runs can add up to one trigger.
        if (chaYe_time > 30)
        {
            Debug.Log(chaYe_time + "chayetime");
            StartCoroutine(EndPanlePlayIntersitial());
            chaYe_time = 0;
        }
        shopTipShow();
        // The game-over shop marker is refreshed together with the item tips.
        tipGameObject.SetActive(SkinManager.Instance.shopButtonTip());
        // QuickAccessGame chooses which bottom panel the end screen shows.
        QuickAccessGame();
    }

    private IEnumerator EndPanlePlayIntersitial()
    {
        // Opens the sign-in panel at most once per instance, and only after finishMissionFore
        // exists. isSign is shared with AdsEndEndGameSignInShow, so either path blocks the other.
        // The wait panel is then hidden after 0.2 s.
        if (PlayerPrefs.HasKey("finishMissionFore") && !isSign)
        {
            isSign = true;
            TipsManager.Instance.SingInManager.SetSingInPanleShow();
        }

        yield return new WaitForSeconds(0.2f);
        waitPanleShow.SetActive(false);
    }

    /// <summary>
    /// 点击皮肤按钮回调
    /// </summary>
    private void OnClickSkinBtn()
    {
        SkinPanelShow();
    }

    /// <summary>
    /// 打开皮肤界面
    /// </summary>
    private void SkinPanelShow()
    {
        // The gold text is refreshed each time the shop opens, since purchases and rewards change
        // the balance.
        skinPanle.SetActive(true);
        UpdateSkinPanleGoldShow();
    }

    /// <summary>
    /// 买皮
    /// </summary>
    public void BuyPlane()
    {
        // Recounts owned planes from zero, adding one for each entry whose IsLocked is false. For
        // example, three unlocked of eight planes gives 3.
        TaskManager.Instance.currentBuyPlaneCount = 0;
        for (int i = 0; i < SkinManager.Instance.usePlane.usePlaneDateList.Count; i++)
        {
            if (!SkinManager.Instance.usePlane.usePlaneDateList[i].IsLocked)
                TaskManager.Instance.currentBuyPlaneCount++;
        }
    }

    /// <summary>
    /// 显示皮肤界面拥有的金币数
    /// </summary>
    public void UpdateSkinPanleGoldShow()
    {
        skinGoldShow.text = GameManager.Gold + string.Empty;
    }

    /// <summary>
    /// 点击结束游戏界面上的再玩一次按钮
    /// </summary>
    private void OnClickRestartBtn()
    {
        // Starts a new run straight from the game-over panel, without the 0.4 s delay of
        // playBtnOnclick. It also resets the player power material's _MainColor to ModeColr.
        StartCoroutine(ShowBtn(gameOverPanle.transform.Find("Play").gameObject));
        gameOverPanle.SetActive(false);
        GameManager.Instance.StartGame(false);
        SetPlayTimeBtn(true, false);
        taskOverShow.gameObject.SetActive(false);
        TipsManager.Instance.PlayerManager.PlayerPower.material
                   .SetColor("_MainColor", TipsManager.Instance.PlayerManager.ModeColr);
    }

    /// <summary>
    /// 按钮动画颠簸一下
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private IEnumerator ShowBtn(GameObject go, bool isChangeDir = true)
    {
        // Squashes the object to 0.6 scale over 0.1 s with InBounce, and after 0.02 s starts
        // tweening it back to 1. With isChangeDir false, X uses -0.6 and -1 so a mirrored button
        // such as the guide's Left arrow stays mirrored.
        Debug.Log(go.name);
        if (isChangeDir)
        {
            go.transform.DOScaleX(0.6f, 0.1f).SetEase(Ease.InBounce);
        }
        else
        {
            go.transform.DOScaleX(-0.6f, 0.1f).SetEase(Ease.InBounce);
        }

        go.transform.DOScaleY(0.6f, 0.1f).SetEase(Ease.InBounce);
        // Scaled time again, so while timeScale is 0 the return to full size is not started.
        yield return new WaitForSeconds(0.02f);
        if (isChangeDir)
        {
            go.transform.DOScaleX(1f, 0.1f).SetEase(Ease.InBounce);
        }
        else
        {
            go.transform.DOScaleX(-1f, 0.1f).SetEase(Ease.InBounce);
        }

        go.transform.DOScaleY(1f, 0.1f).SetEase(Ease.InBounce);
    }

    /// <summary>
    /// 点击结束游戏界面上的开始游戏按钮
    /// </summary>
    public void OnClickPlayBtn()
    {
        // Both Play buttons bounce whichever one was pressed. The video offer is reversed and
        // chaYe timing starts; the run itself starts 0.4 s later in playBtnOnclick, so the bounce
        // is seen.
        StartCoroutine(ShowBtn(loading.transform.Find("Play").gameObject));
        StartCoroutine(ShowBtn(gameOverPanle.transform.Find("Play").gameObject));
        StartCoroutine(playBtnOnclick());
        videoGame.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        IsChaYe = true;
    }

    public IEnumerator playBtnOnclick()
    {
        yield return new WaitForSeconds(.4f);
        // The order here is: enable camera shake, hide the menu model, start the game, close both
        // menus, show the pause button and resize the camera.
        TipsManager.Instance.CameraShake.isShake = true;
        TipsManager.Instance.PlayerManager.SetModelShow(false);
        GameManager.Instance.StartGame(true);
        loading.SetActive(false);
        gameOverPanle.SetActive(false);
        SetPlayTimeBtn(true, false);
        TipsManager.Instance.MainCamera.StartGameCameraSize();
        // The count key goes up once per run started from a Play button; a missing key reads as 0,
        // so the first run stores 1.
        PlayerPrefs.SetInt("count", PlayerPrefs.GetInt("count") + 1);
        // The menu music on this object's AudioSource pauses during play; OnClickEndBtn plays it
        // again.
        GetComponent<AudioSource>().Pause();
    }

    /// <summary>
    /// 开始游戏也点击菜单
    /// </summary>
    private void OnClickLoadMenuBtn()
    {
        // This button only bounces; it opens nothing here.
        StartCoroutine(ShowBtn(loading.transform.Find("Set/Set").gameObject));
    }

    /// <summary>
    /// 开始游戏点击商店按钮回调
    /// </summary>
    private void OnClickLoadSkinBtn()
    {
        // Both shop buttons bounce and the video offer is reversed. The shop opens 0.2 s later.
        StartCoroutine(ShowBtn(startGamePanelSkinBtn.gameObject));
        StartCoroutine(ShowBtn(shopButton.gameObject));
        StartCoroutine(shopButtonOnclick());
        videoGame.GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }

    public IEnumerator shopButtonOnclick()
    {
        yield return new WaitForSeconds(.2f);
        // Each opening refills item data, saves the skin lists and recomputes the unlock tips.
        SkinPanelShow();
        shopUpdate();
        shopTipShow();
    }

    /// <summary>
    /// 再玩一次界面显示
    /// </summary>
    private void OnClickLoadHelpBtn()
    {
        // This button only bounces.
        StartCoroutine(ShowBtn(loading.transform.Find("Set/Help").gameObject));
    }

    /// <summary>
    /// 结束游戏点击返回回调
    /// </summary>
    public void OnClickBackBtn()
    {
        // Returns from game over to the start menu: PlayState goes to None and the player and
        // camera go back to the start view. The Android back key also lands here when PlayState is
        // Over.
        StartCoroutine(ShowBtn(gameOverPanle.transform.Find("Share").gameObject));
        loading.SetActive(true);
        gameOverPanle.SetActive(false);
        GameManager.PlayState = PlayState.None;
        TipsManager.Instance.PlayerManager.StartGame(false);
        TipsManager.Instance.MainCamera.BackStartPanle();
        taskOverShow.gameObject.SetActive(false);
        TipsManager.Instance.PlayerManager.PlayerPower.material
                   .SetColor("_MainColor", TipsManager.Instance.PlayerManager.ModeColr);

        // The task panel is switched to its start-panel form.
        SetTaskShow(true, true);
    }

    public void RestartBtnState()
    {
        // Re-arms revive for a new run and hides the screenshot. The give-up button is made
        // non-interactable, so the countdown can still end the run but the player cannot.
        RestartBtn.interactable = true;
        EndBtn.interactable = false;
        SetSceneActive(false);
    }

    /// <summary>
    /// 点击继续游戏
    /// </summary>
    public void OnClickResBtn()
    {
        // Closes the countdown and uses up the revive. It freezes time at 0 and pops in the resume
        // button while the rewarded ad with videoInt 2 plays.
        print("广告-----");
        DeadPanle.SetActive(false);
        RestartBtn.interactable = false;
        isDead = false;
        deadTime = 0;
        Time.timeScale = 0;
        playTimeGameBtn.gameObject.SetActive(true);
        playTimeGameBtn.transform.localScale = Vector3.zero;
        PlayBtnAnim.DORestart(true);
        // Super state is switched on before the ad plays.
        GameManager.Instance.SetSuperState(true);
        // 收到奖励弹出广告  继续游戏  
        GameManager.videoInt = 2;
        TipsManager.Instance.testAndroidCall.PlayerReward();
        // Revives are counted only while isStartTotalEventCount is on, as set by GetPlayDayCount.
        // The count is saved each time, and the third one saves the stop flag, so later launches
        // skip counting: 0, 1, 2, then 3 stops.
        if (isStartTotalEventCount)
        {
            totalEventCount++;
            PlayerPrefs.SetInt("totalEventCount", totalEventCount);
            if (totalEventCount >= 3)
            {
                isStartTotalEventCount = false;
                PlayerPrefs.SetInt("isStartTotalEventCount", 1);
            }
        }
    }

    /// <summary>
    /// 广告关闭后继续游戏
    /// </summary>
    public void AdsEndContinueGame()
    {
        // Hides the resume button and restores its 1.1 scale. The player is shown and PlayState
        // returns to Game.
        PlayBtnAnim.DOPause();
        playTimeGameBtn.gameObject.SetActive(false);
        playTimeGameBtn.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        GameManager.PlayState = PlayState.Game;
        TipsManager.Instance.PlayerManager.showPlayer();
    }

    /// <summary>
    /// isPlayAds true pays the doubled 2000 reward; otherwise the plain 1000 reward path runs.
    /// </summary>
    private void AdsEndGetEscapeDoubleGold()
    {
        if (GameManager.isPlayAds)
        {
            GetEscapeAward2Prop();
        }
        else
        {
            GetEscapeAward1Btn();
        }
    }

    /// <summary>
    /// 广告后面执行
    /// 结束后的背景
    /// </summary>
    private void AdsEndEndGameSignInShow()
    {
        // The sign-in panel opens at most once per instance, sharing isSign with
        // EndPanlePlayIntersitial, and only after finishMissionFore exists.
        if (isSign) return;
        isSign = true;

        if (PlayerPrefs.HasKey("finishMissionFore"))
        {
            TipsManager.Instance.SingInManager.SetSingInPanleShow();
        }
    }

    private void lookVideoGold()
    {
        // Grants 200 gold with the true flag and closes both video offers.
        GameManager.Instance.SaveGold(200, true);
        SkinVideoGame.SetActive(false);
        videoGame.SetActive(false);
    }

    public void tipVideoPanel(string tip)
    {
        // Opens the shop's video popup with the given text and restarts its tween.
        SkinVideoGame.SetActive(true);
        SkinVideoGame.transform.Find("Bg/tipText").GetComponent<Text>().text = tip;
        SkinVideoGame.transform.Find("Bg").GetComponent<DOTweenAnimation>().DORestart(true);
    }

    public IEnumerator addGold()
    {
        // Shows the coin effect for 3 s in all (two waits of 2 s and 1 s), then hides it and the
        // mission tip.
        eff_jinBiGame.SetActive(true);
        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(1f);
        eff_jinBiGame.SetActive(false);
        missionTipGame.SetActive(false);
    }

    public void QuickAccessGame()
    {
        //任务显示的时候不显示其他界面
        if (TaskManager.Instance.IsTaskShow())
        {
            // A task shown at run end takes priority: the mission tip and coin flight play, and
            // the collect counter resets to 0.
            missionTipGame.SetActive(true);
            FlyCoinFunc(goldBG.transform, missionTipGame.transform.position);
            missionTipGame.GetComponent<DOTweenAnimation>().DORestart(true);
            ChannelPanel.SetActive(false);
            collectGame.SetActive(false);
            videoGame.SetActive(false);
            PlayerPrefs.SetInt("collectZiMu", 0);
        }
        else
        {
            // If any skin entry has IsTip, the shortcut panel shows and the counter resets, but
            // only once finishMissionFore exists. Before that, the method returns and leaves the
            // panels and the counter unchanged.
            if (channelIsShow())
            {
                //在显示快捷方式的时候看看是否完成任务过
                if (!PlayerPrefs.HasKey("finishMissionFore"))
                    return;
                ChannelPanel.SetActive(true);
                ChannelPanel.GetComponent<DOTweenAnimation>().DORestart(true);
                collectGame.SetActive(false);
                videoGame.SetActive(false);
                missionTipGame.SetActive(false);
                PlayerPrefs.SetInt("collectZiMu", 0);
                
            }
            else
            {
                if (!PlayerPrefs.HasKey("collectZiMu"))
                {
                    PlayerPrefs.SetInt("collectZiMu", 0);
                }

                // collectZiMu cycles through seven end screens. Stored values 0 to 2 become 1 to 3
                // and show the video offer (or the collect panel before finishMissionFore). Values
                // 4 to 6 show collect, and 7 also shows collect but stores 0, so the cycle
                // restarts.
                int count = PlayerPrefs.GetInt("collectZiMu");
                count = count + 1;
                if (count <= 3)
                {
                    if (PlayerPrefs.HasKey("finishMissionFore"))
                    {
                        ChannelPanel.SetActive(false);
                        collectGame.SetActive(false);
                        videoGame.SetActive(true);
                        missionTipGame.SetActive(false);
                        videoGame.GetComponent<DOTweenAnimation>().DORestart(true);
                    }
                    else
                    {
                        ChannelPanel.SetActive(false);
                        collectGame.SetActive(true);
                        videoGame.SetActive(false);
                        missionTipGame.SetActive(false);
                        collectGame.GetComponent<DOTweenAnimation>().DORestart(true);
                    }
                }
                else
                {
                    ChannelPanel.SetActive(false);
                    collectGame.SetActive(true);
                    videoGame.SetActive(false);
                    missionTipGame.SetActive(false);
                    collectGame.GetComponent<DOTweenAnimation>().DORestart(true);
                    if (count > 6)
                    {
                        count = 0;
                    }
                }

                PlayerPrefs.SetInt("collectZiMu", count);
            }
        }
    }

    /// <summary>
    /// 结束游戏点击退出回调
    /// </summary>
    public void OnClickEndBtn()
    {
        // Ends the run, whether it came from give up, the countdown or no revive being available.
        // It restores timeScale to 1 and clears the revive state.
        Time.timeScale = 1;
        isDead = false;
        DeadPanle.SetActive(false);
        deadTime = 0;
        TaskManager.Instance.GameEndTask();
        float time;
        // If GameEndTask leaves a task shown, the completion banner and task tip play, and the end
        // panel waits 3.8 s; otherwise it waits 1 s and the mission tip is hidden.
        if (TaskManager.Instance.IsTaskShow())
        {
            TaskOverEndShow();
            taskShowUimove();
            time = 3.8f;
        }
        else
        {
            time = 1f;
            missionTipGame.SetActive(false);
        }
        TipsManager.Instance.PlayerManager.EndGame();
        GameOverSDKEvent();
        // This delay uses scaled time, which runs normally because timeScale was set to 1 above.
        StartCoroutine(IEendPanelShow(time));
        // The menu music paused in playBtnOnclick plays again.
        GetComponent<AudioSource>().Play();
    }

    public IEnumerator IEendPanelShow(float time)
    {
        yield return new WaitForSeconds(time);
        endPanelShow();
        // The task tip shown by taskShowUimove is hidden only after the end panel is up.
        taskTipGamefalse();
    }

    public void taskShowUimove()
    {
        taskTipUi.gameObject.SetActive(true);
        // The tip is activated before its tween restarts, so the tween plays on a visible object.
        taskTipAnimation.DORestart(true);
    }

    public void taskTipGamefalse()
    {
        taskTipUi.gameObject.SetActive(false);
    }

    /// <summary>
    /// 飞行触发SDK分析
    /// </summary>
    private void GameOverSDKEvent()
    {
        GameOverScoreEvent();
        GameOverTypeCount();
    }

    private void GameOverScoreEvent()
    {
    }

    /// <summary>
    /// 飞行时长触发SDK分析
    /// </summary>
    private void GameOverTypeCount()
    {
        // The first call stores Time.time. Later calls move that mark forward only when at least
        // 30 s have passed since it.
        if (isTypeCount)
        {
            isTypeCount = false;
            TypeCountTime = Time.time;
        }
        else
        {
            if (Time.time - TypeCountTime >= 30f)
            {
                TypeCountTime = Time.time;
            }
        }
    }

    #endregion

    /// <summary>
    /// 开始菜单也和结束游戏界面点击配音
    /// </summary>
    private void OnClickAudioBtn()
    {
        // Both audio buttons bounce whichever was pressed, GameManager toggles the flag, and the
        // icons are redrawn from the new value.
        StartCoroutine(ShowBtn(loading.transform.Find("Set/Audio").gameObject));
        StartCoroutine(ShowBtn(gameOverPanle.transform.Find("Set/Audio").gameObject));
        GameManager.Instance.SetAudio();
        UpdateAudioImageShow(GameManager.isPlayAudio);
    }

    /// <summary>
    /// 更新配音状态
    /// </summary>
    /// <param name="isAudio"></param>
    private void UpdateAudioImageShow(bool isAudio)
    {
        // Also sets this object's AudioSource volume: 0.1 when on, 0 when muted.
        if (isAudio)
        {
            startGamePanelAudioShow.sprite =
                Resources.Load<Sprite>("UI/" + playAudio);
            endGamePanelAudioShow.sprite =
                Resources.Load<Sprite>("UI/" + playAudio);
            GetComponent<AudioSource>().volume = 0.1f;
        }
        else
        {
            startGamePanelAudioShow.sprite =
            Resources.Load<Sprite>("UI/" + mute);
            endGamePanelAudioShow.sprite =
                Resources.Load<Sprite>("UI/" + mute);
            GetComponent<AudioSource>().volume = 0;
        }
    }

    /// <summary>
    /// 开始菜单也和结束游戏界面点击震动
    /// </summary>
    private void OnClickShakeBtn()
    {
        // Both shake buttons bounce, GameManager toggles the flag, and both icons are redrawn from
        // it.
        StartCoroutine(ShowBtn(loading.transform.Find("Set/Shake").gameObject));
        StartCoroutine(ShowBtn(gameOverPanle.transform.Find("Set/Shake").gameObject));
        GameManager.Instance.SetShake();
        UpdateShakeImageShow(GameManager.isPlayShake);
    }

    /// <summary>
    /// 更新震动状态
    /// </summary>
    /// <param name="isShake"></param>
    private void UpdateShakeImageShow(bool isShake)
    {
        // Both panels get the same shake sprite from Resources/UI.
        if (isShake)
        {
            startGamePanelShakeShow.sprite =
                Resources.Load<Sprite>("UI/" + playShake);
            endGamePanelShakeShow.sprite =
                Resources.Load<Sprite>("UI/" + playShake);
        }
        else
        {
            startGamePanelShakeShow.sprite =
                Resources.Load<Sprite>("UI/" + noShake);
            endGamePanelShakeShow.sprite =
                Resources.Load<Sprite>("UI/" + noShake);
        }
    }

    /// <summary>
    /// 点击暂停按钮
    /// </summary>
    public void OnClickPauseTimeGameBtn()
    {
        PauseTimeZero();
    }

    public void PauseTimeZero()
    {
        // Uses the same every-fourth interstitial rule as endPanelShow, but with its own counter
        // pauseChaYeNum, so pauses and end screens are counted separately.
        if (!PlayerPrefs.HasKey("CleanChaYe"))
        {
            pauseChaYeNum++;
            if (pauseChaYeNum >= 4)
            {
                TipsManager.Instance.testAndroidCall.PlayerInterstitial();
                pauseChaYeNum = 0;
            }
        }

        // timeScale 0 freezes play, and the pause button is swapped for the resume button.
        Time.timeScale = 0;
        SetPlayTimeBtn(false, true);
        isPause = true;
        pauseTime = 0;
        TaskUI.ShowEndPanleTask(true);
        // Camera shake is turned off while paused; playBtnOnclick turns it on at the next run
        // start.
        TipsManager.Instance.CameraShake.isShake = false;
    }

    /// <summary>
    /// 暂停界面点击继续游戏
    /// </summary>
    private void OnClickPlayTimeGameBtn()
    {
        // Unfreezes time, swaps the buttons back, returns to Game and shows the player. It also
        // clears isPause and hides the end-panel task view.
        Time.timeScale = 1;
        SetPlayTimeBtn(true, false);
        GameManager.PlayState = PlayState.Game;
        TipsManager.Instance.PlayerManager.showPlayer();
        isPause = false;
        TaskUI.ShowEndPanleTask(false);
    }

    /// <summary>
    /// 给按钮赋值
    /// </summary>
    public void SetPlayTimeBtn(bool pauseShow, bool PlayShow)
    {
        // The first argument controls the pause button and the second the resume button.
        playTimeGameBtn.gameObject.SetActive(PlayShow);
        pauseTimeGameBtn.gameObject.SetActive(pauseShow);
    }

    /// <summary>
    /// 设置界面显示
    /// blackGO
    /// </summary>
    public void SetBGShow()
    {
        // Activates showBG; nothing in this class deactivates it.
        showBG.SetActive(true);
    }

    /// <summary>
    /// 设置加载界面
    /// </summary>
    /// <param name="percent"></param>
    private void SetLoadShow(float percent)
    {
        // Truncates for the text and scales to 0..1 for the bar. For example, 57.8 shows "57%"
        // with fill 0.578.
        LoadShow.text = (int)percent + "%";
        loadProgress.fillAmount = (percent / 100);
    }

    /// <summary>
    /// 设置截屏图
    /// </summary>
    /// <param name="sceneShotTexture"></param>
    public void SetSceneShow(Texture sceneShotTexture)
    {
        // The same texture feeds the thumbnail and the share view before the thumbnail is shown.
        sceneShot.texture = sceneShotTexture;
        sharePanleSceneShot.texture = sceneShotTexture;

        SetSceneActive(true);
    }

    /// <summary>
    /// 设置截屏背景是否显示
    /// </summary>
    /// <param name="isShow"></param>
    private void SetSceneActive(bool isShow)
    {
        // The image component and the clickable background are toggled together.
        sceneShot.enabled = isShow;
        sceneShotBG.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 截屏的点击回调  改为点击立马分享
    /// </summary>
    private void OnClickSceneShotBG()
    {
        // Opens the large share view, hides the thumbnail and requests a share. The text is the
        // Chinese line when the language is Chinese and English otherwise; the Android and
        // other-platform branches pass the same arguments.
        SuperArmorFX.Instance.OFFoverFX();
        SharePanle.gameObject.SetActive(true);
        SetSceneActive(false);
        Debug.Log(Application.persistentDataPath + "/lastss.jpg");
        Debug.Log(new Uri("https://images.example/uploads/logo.png").LocalPath);

        Uri uri = new Uri("https://images.example/uploads/logo.png");
        if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                TipsManager.Instance.testAndroidCall.facebookShare("Limit Escape", "瞧瞧我得的高分！你能做得比我更好吗？");
            }
            else
            {
                TipsManager.Instance.testAndroidCall.facebookShare("Limit Escape", "瞧瞧我得的高分！你能做得比我更好吗？");
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                TipsManager.Instance.testAndroidCall.facebookShare("Limit Escape", "This is my Score! Would You dare to challenge me?");
            }
            else
            {
                TipsManager.Instance.testAndroidCall.facebookShare("Limit Escape", "This is my Score! Would You dare to challenge me?");
            }
        }
    }

    /// <summary>
    /// 分享的大图关闭
    /// </summary>
    private void OnClickSharePanleBtn()
    {
        // Closes the share view and shows the thumbnail again.
        SharePanle.gameObject.SetActive(false);
        SuperArmorFX.Instance.OffProfile();
        SetSceneActive(true);
    }

    /// <summary>
    /// 每次刚进入游戏播放一边
    /// </summary>
    /// <param name="text"></param>
    public void UpdateNewGameShowText(string text)
    {
        // Turning the object off and on runs its enable callbacks again, so anything that starts
        // on enable replays even when the text is already showing.
        newGameShowText.gameObject.SetActive(false);
        newGameShowText.gameObject.SetActive(true);
        newGameShowText.text = text;
    }


    /// <summary>
    /// 左按钮
    /// </summary>
    private void OnClickLeftBtn()
    {
        // The argument is the value before the decrement, but UpdateGuiDanceShow reads ShowCount
        // itself, so the page shown is the new one.
        StartCoroutine(ShowBtn(Guidance.transform.Find("Left").gameObject, false));
        UpdateGuiDanceShow(ShowCount--);
    }

    /// <summary>
    /// 右按钮
    /// </summary>
    private void OnClickRightBtn()
    {
        StartCoroutine(ShowBtn(Guidance.transform.Find("Right").gameObject));
        // Same as the left button with an increment; ShowCount can grow past 4 and is wrapped only
        // when displayed.
        UpdateGuiDanceShow(ShowCount++);
    }

    /// <summary>
    /// 退出回调
    /// </summary>
    private void OnClickGuidanceExitBtn()
    {
        // Marks the guide as seen through isNewGame and the NewGame0 key. On first run only, it
        // starts a game 0.2 s later through newGameYiDao.
        StartCoroutine(ShowBtn(Guidance.transform.Find("Exit").gameObject));
        if (!GameManager.Instance.isNewGame)
        {
            GameManager.Instance.isNewGame = true;
            PlayerPrefs.SetInt("NewGame0", 1);
        }

        Guidance.SetActive(false);

        if (isFirstGameGuidanceShow)
        {
            isFirstGameGuidanceShow = false;
            StartCoroutine(newGameYiDao(0.2f));
        }
    }

    /// <summary>
    /// 更新卡片显示
    /// </summary>
    /// <param name="count"></param>
    private void UpdateGuiDanceShow(int count)
    {
        //自定义当前显示为
        count = (ShowCount % 4 + 4) % 4 == 0 ? 4 : (ShowCount % 4 + 4) % 4;
        // count has already been wrapped into 1 to 4 from ShowCount; the +4 keeps negatives
        // positive and 0 maps to 4. For example, ShowCount -1 gives 3, 5 gives 1, and 0 or 4 give
        // 4.
        CountShow.text = count + "/4";

        // Pages 1 to 3 show the first three page objects, and page 4 shows Guidance_5.
        switch (count)
        {
            case 1:
                SetGuiDanceShow(true, false, false, false, false);
                break;
            case 2:
                SetGuiDanceShow(false, true, false, false, false);
                break;
            case 3:
                SetGuiDanceShow(false, false, true, false, false);
                break;
            case 4:
                SetGuiDanceShow(false, false, false, false, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置卡片是否显示
    /// </summary>
    /// <param name="show1"></param>
    /// <param name="show2"></param>
    /// <param name="show3"></param>
    /// <param name="show4"></param>
    /// <param name="show5"></param>
    private void SetGuiDanceShow(bool show1, bool show2, bool show3, bool show4, bool show5)
    {
        // The parameters share the fields' names, so this. picks the fields.
        this.show1.SetActive(show1);
        this.show2.SetActive(show2);
        this.show3.SetActive(show3);
        this.show4.SetActive(show4);
        this.show5.SetActive(show5);
    }

    /// <summary>
    /// 设置任务
    /// </summary>
    /// <param name="isShow"></param>
    public void SetTaskShow(bool isShow, bool isStartPanle)
    {
        TaskUI.TaskPanleShow(isShow, isStartPanle);
    }

    /// <summary>
    /// 更新任务通知
    /// </summary>
    /// <param name="task"></param>
    public void UpdateTaskShow(string task)
    {
        TaskUI.UpdateTaskShow(task);
    }

    /// <summary>
    /// 更新任务进度
    /// </summary>
    /// <param name="currentProgress"></param>
    public void UpdateProgressTaskShow(int currentProgress, int maxProgress, int totalProgress, int SkipCoin)
    {
        // totalProgress is passed on one higher, so 2 arrives in TaskUI as 3.
        TaskUI.UpdateProgressTaskShow(currentProgress, maxProgress, totalProgress + 1, SkipCoin);
    }

    /// <summary>
    /// 任务界面显示
    /// </summary>
    public void TaskOverEndShow()
    {
        // Plays the banner as a coroutine so the caller goes on at once.
        StartCoroutine(TaskOverShow());
    }

    private IEnumerator TaskOverShow()
    {
        // The banner shows for 1 s with its effects restarted by turning them off and on. It then
        // plays backwards and is hidden 0.8 s later, for 1.8 s in all.
        taskOverShow.gameObject.SetActive(true);
        taskOverShow.DORestart(true);
        taskOverEffShow.SetActive(false);
        taskOverEffShow.SetActive(true);
        addGoldEffShow.SetActive(true);
        yield return new WaitForSeconds(1f);
        addGoldEffShow.SetActive(false);
        taskOverShow.DOPlayBackwards();
        yield return new WaitForSeconds(.8f);
        taskOverShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// 签到弹出面板
    /// </summary>
    public void SignOverShow()
    {
        // If isSignIn is 1, the done banner plays (1 s in, hidden after 0.8 s more). Otherwise the
        // sign-in panel opens.
        isSignButton = PlayerPrefs.GetInt("isSignIn") == 1;
        if (isSignButton)
        {
            StartCoroutine(SignOverEndShow());
        }
        else
        {
            SignIn_game.SetActive(true);    
        }
    }
    private IEnumerator SignOverEndShow()
    {
        signOverShow.gameObject.SetActive(true);
        signOverShow.DORestart(true);
        yield return new WaitForSeconds(1f);
        signOverShow.DOPlayBackwards();
        yield return new WaitForSeconds(.8f);
        signOverShow.gameObject.SetActive(false);
    }


    /// <summary>
    /// 皮肤点击退出按钮回调
    /// </summary>
    private void OnClickSkinExit()
    {
        // Closing the shop applies the chosen model and background color, and refreshes both shop
        // markers and the item tips.
        skinPanle.SetActive(false);
        Debug.Log("tuichulema");
        SkinManager.Instance.SkinModelChangeModel();
        BG_FXColor.Instance.SetModelID();
        tipGameObject.SetActive(SkinManager.Instance.shopButtonTip());
        startTipGameObject.gameObject.SetActive(SkinManager.Instance.shopButtonTip());
        shopTipShow();

        // For a BuyPlane task, the task is rechecked as soon as the shop closes, not at run end; a
        // completed task plays the banner before OverTaskNext(2) moves on.
        if (TaskManager.Instance._GameTaskType == GameTaskType.BuyPlane)
        {
            TaskManager.Instance.GameEndTask();
            if (TaskManager.Instance.IsTaskShow())
            {
                TaskOverEndShow();
                TaskUI.IsAddfillAmount = true;
            }
            StartCoroutine(TaskManager.Instance.OverTaskNext(2));
        }
    }

    /// <summary>
    /// 显示皮肤是否能解锁
    /// </summary>
    public void shopTipShow()
    {
        // Passes the current gold to each child of the model grid through GameGold. Each child
        // must carry the matching item component, or GetComponent returns null and the call
        // throws.
        for (int i = 0; i < skinModePanle.transform.Find("Prop_01/PlayerModel").childCount; i++)
        {
            SkinPlayerModelItem skinPlayerModelItem =
                skinModePanle.transform.Find("Prop_01/PlayerModel").GetChild(i).GetComponent<SkinPlayerModelItem>();
            skinPlayerModelItem.GameGold(GameManager.Gold);
        }

        for (int i = 0; i < skinFeverPanle.transform.Find("ShopBG/Eff_Ferver").childCount; i++)
        {
            SkinFeverItem skinFeverItem =
                skinFeverPanle.transform.Find("ShopBG/Eff_Ferver").GetChild(i).GetComponent<SkinFeverItem>();
            // Fever and background items also receive TaskID0, which reads as 0 when the key is
            // unset.
            skinFeverItem.GameGold(PlayerPrefs.GetInt("TaskID0"), GameManager.Gold);
        }

        for (int i = 0; i < skinSceneBGPanle.transform.Find("ShopBG/Eff_BG").childCount; i++)
        {
            SkinPlayerBgItem skinSceneBGItem =
                skinSceneBGPanle.transform.Find("ShopBG/Eff_BG").GetChild(i).GetComponent<SkinPlayerBgItem>();
            skinSceneBGItem.GameGold(PlayerPrefs.GetInt("TaskID0"), GameManager.Gold);
        }
    }

    /// <summary>
    /// Returns true on the first plane, fever or background entry with IsTip set, checked in that
    /// order. It returns false when no entry is flagged or all three lists are empty.
    /// </summary>
    public bool channelIsShow()
    {
        for (int i = 0; i < SkinManager.Instance.usePlane.usePlaneDateList.Count; i++)
        {
            if (SkinManager.Instance.usePlane.usePlaneDateList[i].IsTip)
            {
                return true;
            }
        }

        for (int i = 0; i < SkinManager.Instance.useFerver.useFerverDateList.Count; i++)
        {
            if (SkinManager.Instance.useFerver.useFerverDateList[i].IsTip)
            {
                return true;
            }
        }
        
        for (int i = 0; i < SkinManager.Instance.useBg.useBgDateList.Count; i++)
        {
            if (SkinManager.Instance.useBg.useBgDateList[i].IsTip)
            {
                return true;
            }
        }

        return false;
    }

    public void QuickAccessButtonOnclick()
    {
        // Opens the shop on the tab named by the static _skinType by switching that Toggle on,
        // then refreshes the tips. Any other value opens the shop without changing tabs or tips.
        skinPanle.SetActive(true);
        switch (_skinType)
        {
            case SkinType.SkinModel:
                skinPanle.transform.Find("Button/Model").GetComponent<Toggle>().isOn = true;
                shopTipShow();
                break;
            case SkinType.SkinFever:
                skinPanle.transform.Find("Button/Fever").GetComponent<Toggle>().isOn = true;
                shopTipShow();
                break;
            case SkinType.SkinSceneBG:
                skinPanle.transform.Find("Button/SceneBG").GetComponent<Toggle>().isOn = true;
                shopTipShow();
                break;
            default:
                break;
        }

        ChannelPanel.SetActive(false);
    }

    /// <summary>
    /// 游戏初始化
    /// </summary>
    public void EnableFPSLoad()
    {
        // Runs only on a true first launch: isSaveLoad is false and no NewGame0 key exists. It
        // shows the loading panel and the guide and tweens loadGress to 101 over 3 s with InQuad;
        // Update closes the panel at 101.
        if (!GameManager.Instance.isSaveLoad && !PlayerPrefs.HasKey("NewGame0"))
        {
            loadPanle.SetActive(true);
            Guidance.SetActive(true);
            isFirstGameGuidanceShow = true;
            DOTween.To(() => loadGress, (x) => loadGress = x, 101, 3).SetEase(Ease.InQuad);

            // NewGame0 is saved right away, so the next launch skips this even if the guide was
            // never closed.
            PlayerPrefs.SetInt("NewGame0", 1);
        }
    }

    public IEnumerator newGameYiDao(float time)
    {
        // After the delay, the first run starts as if Play were pressed, and NewGameControl on
        // this object starts its new-game flow.
        yield return new WaitForSeconds(time);
        OnClickPlayBtn();
        GetComponent<NewGameControl>().NewGame();
    }

    public void SaveGoldEff()
    {
        // Takes a GoldEff instance from the pool, parents it under this UI 50 units above centre
        // at scale 0, and restarts its tween.
        var gold = PoolManager.Instance.GetInst("GoldEff", Vector3.zero);
        gold.transform.SetParent(transform);
        gold.transform.localScale = Vector3.zero;
        gold.transform.localPosition = new Vector3(0, 50, 0);
        gold.GetComponent<DOTweenAnimation>().DORestart(true);
    }

    /// <summary>
    /// 购买类型锁定模型
    /// </summary>
    public void OnClickLockedBtn(int id, SkinType skinType, int price)
    {
        // Stores the id, type and price for the buy step, shows the price and restarts the popup
        // tween. For the three known skin types it buys at once; any other type only updates the
        // popup.
        skinLockedCurrentID = id;
        skinLockedType = skinType;
        skinLockedPrice = price;
        propUpAnim.DORestart(true);
        skinLockedGoldShow.text = skinLockedPrice + string.Empty;
        switch (skinLockedType)
        {
            case SkinType.SkinModel:
                OnClickLockedBuyBtn();
                break;
            case SkinType.SkinFever:
                OnClickLockedBuyBtn();
                break;
            case SkinType.SkinSceneBG:
                OnClickLockedBuyBtn();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 对应皮肤类型解锁购买功能  合并为一个方法
    /// </summary>
    private void OnClickLockedBuyBtn()
    {
        // Buys only when gold covers the price. With 500 gold, a price of 500 succeeds and leaves
        // 0, while 501 does nothing.
        if (GameManager.Gold - skinLockedPrice >= 0)
        {
            // The buy button is disabled on success, and this method never turns it back on.
            skinLockedBuyBtn.interactable = false;
            GameManager.Instance.SaveGold(-skinLockedPrice);
            UpdateSkinPanleGoldShow();
            // SkinManager unlocks the stored item, passing true.
            SkinManager.Instance.OnClickLockedBtn(skinLockedCurrentID, skinLockedType, true);
        }
    }

    /// <summary>
    /// 清空动画
    /// </summary>
    private void ClearSkinLocked()
    {
        // Calls SkinManager with the stored id and type, passing false.
        SkinManager.Instance.OnClickLockedBtn(skinLockedCurrentID, skinLockedType, false);
    }

    /// <summary>
    /// 结束面板显示
    /// </summary>
    public void GetEscapeOverShow()
    {
        // The effect is switched off and on again so it restarts. Both reward buttons and Quit are
        // turned back on for this task; each reward paid turns all three off.
        GetEscapeOverPanel.gameObject.SetActive(true);
        effTaskOver.SetActive(false);
        effTaskOver.SetActive(true);
        GetEscapeAward1.interactable = true;
        GetEscapeAward2.interactable = true;
        GetEscapeQuit.interactable = true;
    }

    /// <summary>
    /// 任务完成结束面板
    /// 关闭按钮和获得1000金币
    /// </summary>
    private void GetEscapeAward1Btn()
    {
        // Pays 1000 gold and restarts its effect. All three buttons are locked so only one reward
        // is paid, and the panel closes 1.5 s later.
        GameManager.Instance.SaveGold(1000, false);
        effTaskOverAdd1000.SetActive(false);
        effTaskOverAdd1000.SetActive(true);
        GetEscapeAward1.interactable = false;
        GetEscapeAward2.interactable = false;
        GetEscapeQuit.interactable = false;
        StartCoroutine(GetEscapeClickBtn(false));
    }

    /// <summary>
    /// 任务完成场面板获得翻倍按钮回调
    /// </summary>
    private void GetEscapeAward2Btn()
    {
        // Only requests a rewarded video with videoInt 1, and the buttons stay active meanwhile.
        // The 2000 reward comes from GetEscapeAward2Prop, which AdsEndGetEscapeDoubleGold calls
        // when isPlayAds is true.
        print("金币广告");
        GameManager.videoInt = 1;
        TipsManager.Instance.testAndroidCall.PlayerReward();
    }

    /// <summary>
    /// 任务完成场面板获得翻倍按钮对应的业务逻辑
    /// </summary>
    public void GetEscapeAward2Prop()
    {
        // Pays 2000 gold, then locks and closes the panel the same way as the 1000 reward.
        GameManager.Instance.SaveGold(2000, false);
        effTaskOverAdd2000.SetActive(false);
        effTaskOverAdd2000.SetActive(true);
        GetEscapeAward1.interactable = false;
        GetEscapeAward2.interactable = false;
        GetEscapeQuit.interactable = false;
        StartCoroutine(GetEscapeClickBtn(false));
    }

    /// <summary>
    /// 退出按钮回调
    /// </summary>
    private void GetEscapeExitBtn()
    {
        // Quit pays the same 1000 gold as the first award button.
        GameManager.Instance.SaveGold(1000, false);
        effTaskOverAdd1000.SetActive(false);
        effTaskOverAdd1000.SetActive(true);
        GetEscapeAward1.interactable = false;
        GetEscapeAward2.interactable = false;
        GetEscapeQuit.interactable = false;
        StartCoroutine(GetEscapeClickBtn(false));
    }

    /// <summary>
    /// With isOnce true the panel hides at once; every caller here passes false. It waits 1.5 s of
    /// scaled time so the effect can play, then hides.
    /// </summary>
    private IEnumerator GetEscapeClickBtn(bool isOnce)
    {
        if (isOnce)
        {
            GetEscapeOverPanel.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1.5f);
        GetEscapeOverPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 充值购买恢复按钮
    /// </summary>
    /// <param name="isShow"></param>
    public void FightUITaskShow(bool isShow)
    {
        // Tells TaskUI through taskBuyShow; Start decides the value from skipShow.
        TaskUI.taskBuyShow(isShow);
    }

    /// <summary>
    /// 电脑退出点击回调
    /// </summary>
    private void OnClickExitBtn()
    {
        // Application.Quit closes the player; it has no effect in the editor.
        Application.Quit();
    }

    /// <summary>
    /// 安卓退出
    /// </summary>
    private void OnClickAndroidBackBtn()
    {
        // On game over, back returns to the menu. On the menu it opens the exit confirmation if it
        // is not already open, and in any other state, including active play, it does nothing.
        if (GameManager.PlayState == PlayState.Over)
        {
            OnClickBackBtn();
        }
        else if (GameManager.PlayState == PlayState.None)
        {
            if (!ExitPanle.activeInHierarchy)
            {
                ExitPanle.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 任务提示面板
    /// </summary>
    /// <param name="taskInfo"></param>
    public void taskTipShow(TaskInfo taskInfo)
    {
        // Passes the task info to the tip box; showing it is handled by taskShowUimove.
        taskTipUi.setMessage(taskInfo);
    }

    /// <summary>
    /// 计算游戏时常 修改插页广告次数
    /// </summary>
    private void GetPlayDayCount()
    {
        // Once the stop flag is saved, nothing else runs. The very first launch only stores
        // playDayCount 1.
        isStartTotalEventCount = PlayerPrefs.GetInt("isStartTotalEventCount") == 1;
        if (isStartTotalEventCount)
        {
            return;
        }

        playDayCount = PlayerPrefs.GetInt("playDayCount");
        if (playDayCount == 0)
        {
            playDayCount++;
            PlayerPrefs.SetInt("playDayCount", playDayCount);
        }
        else
        {
            // A missing signInTime reads as an empty string and is replaced with today's short
            // date, so the comparison below is true on that launch.
            playDayTime = PlayerPrefs.GetString("signInTime");
            if (playDayTime == string.Empty)
            {
                playDayTime = System.DateTime.Now.ToShortDateString();
                PlayerPrefs.SetString("signInTime", playDayTime);
            }
            // DateTime.Parse uses the current culture, as ToShortDateString did when writing. A
            // string that does not parse throws FormatException.
            playDateTime = System.DateTime.Parse(playDayTime);

            // Both dates have no time part, so equality means the same calendar day. Counting is
            // turned on, and if 3 revives have already been counted it is turned off again and the
            // stop flag is saved.
            if (System.DateTime.Today == playDateTime)
            {
                isStartTotalEventCount = true;
                totalEventCount = PlayerPrefs.GetInt("totalEventCount");
                if (totalEventCount >= 3)
                {
                    isStartTotalEventCount = false;
                    PlayerPrefs.SetInt("isStartTotalEventCount", 1);
                }
            }
        }
    }

    public void shopUpdate()
    {
        // Pairs the i-th child of the model grid with the i-th plane entry; the inner loop acts
        // only where j equals i. Children past the list's end get no data, and entries past the
        // child count are skipped.
        for (int i = 0; i < skinModePanle.transform.Find("Prop_01/PlayerModel").childCount; i++)
        {
            SkinPlayerModelItem skinPlayerModelItem =
                skinModePanle.transform.Find("Prop_01/PlayerModel").GetChild(i).GetComponent<SkinPlayerModelItem>();
            for (int j = 0; j < SkinManager.Instance.usePlane.usePlaneDateList.Count; j++)
            {
                var usePlaneDate = SkinManager.Instance.usePlane.usePlaneDateList[j];
                if (i == j)
                {
                    skinPlayerModelItem.setMessage(usePlaneDate);
                }
            }
        }

        // The same index pairing is used for fever items and their list.
        for (int i = 0; i < skinFeverPanle.transform.Find("ShopBG/Eff_Ferver").childCount; i++)
        {
            SkinFeverItem skinFeverItem =
                skinFeverPanle.transform.Find("ShopBG/Eff_Ferver").GetChild(i).GetComponent<SkinFeverItem>();
            for (int j = 0; j < SkinManager.Instance.useFerver.useFerverDateList.Count; j++)
            {
                var useFerverDate = SkinManager.Instance.useFerver.useFerverDateList[j];
                if (i == j)
                {
                    skinFeverItem.setMessage(useFerverDate);
                }
            }
        }

        // The same index pairing is used for background items and their list.
        for (int i = 0; i < skinSceneBGPanle.transform.Find("ShopBG/Eff_BG").childCount; i++)
        {
            SkinPlayerBgItem skinSceneBGItem =
                skinSceneBGPanle.transform.Find("ShopBG/Eff_BG").GetChild(i).GetComponent<SkinPlayerBgItem>();
            for (int j = 0; j < SkinManager.Instance.useBg.useBgDateList.Count; j++)
            {
                var useBgDate = SkinManager.Instance.useBg.useBgDateList[j];
                if (i == j)
                {
                    skinSceneBGItem.setMessage(useBgDate);
                }
            }
        }

        // All three skin lists are saved after every refresh.
        SkinManager.Instance.savePlane();
        SkinManager.Instance.saveBg();
        SkinManager.Instance.saveFerver();
    }

    public void VideoButtonOnclick()
    {
        GameManager.videoInt = 0;
        TipsManager.Instance.testAndroidCall.PlayerReward();
    }

    /// <summary>
    /// 购买业务
    /// </summary>
    public void cleanBanner()
    {
        // Each purchase button stores its product id in payIdString and points OnBackPay at
        // BuySuccess before Pay. BuySuccess grants by whatever id is stored when it is called.
        payIdString = "ADS";
        TipsManager.Instance.purchaser.OnBackPay = BuySuccess;
        TipsManager.Instance.purchaser.Pay(payIdString);
    }

    public void RechargeButtonOneOnclick()
    {
        payIdString = "3000coins";
        TipsManager.Instance.purchaser.OnBackPay = BuySuccess;
        TipsManager.Instance.purchaser.Pay(payIdString);
    }

    public void RechargeButtonTwoOnclick()
    {
        payIdString = "12000coins";
        TipsManager.Instance.purchaser.OnBackPay = BuySuccess;
        TipsManager.Instance.purchaser.Pay(payIdString);
    }

    public void BuySuccess(int code, string msg)
    {
        // Code 1 means failure and returns with no reward; any other code grants by payIdString.
        // Each reward has two ids with the same effect. An id with no case grants nothing, but the
        // gold text is still redrawn.
        Debug.Log(code + "=================================");
        if (code == 1)
        {
            Debug.Log("购买失败");
            return;
        }
        switch (payIdString)
        {
            case "ADS":
                // CleanChaYe stops the every-fourth interstitials in endPanelShow and
                // PauseTimeZero; Remove_Click and send follow it.
                PlayerPrefs.SetInt("CleanChaYe", 1);
                TipsManager.Instance.testAndroidCall.Remove_Click();
                TipsManager.Instance.testAndroidCall.send(TestAndroidCall.shopADSToken);
                break;
            case "com.limitescape.free.ads":
                PlayerPrefs.SetInt("CleanChaYe", 1);
                TipsManager.Instance.testAndroidCall.Remove_Click();
                TipsManager.Instance.testAndroidCall.send(TestAndroidCall.shopADSToken);
                break;
            case "3000coins":
                // Adds 3000 gold with the true flag and sends the first coin token.
                GameManager.Instance.SaveGold(3000, true);
                TipsManager.Instance.testAndroidCall.send(TestAndroidCall.shopCois1Token);
                break;
            case "com.limitescape.free.coin1":
                GameManager.Instance.SaveGold(3000, true);
                TipsManager.Instance.testAndroidCall.send(TestAndroidCall.shopCois1Token);
                break;
            case "12000coins":
                // Adds 12000 gold with the true flag and sends the second coin token.
                GameManager.Instance.SaveGold(12000, true);
                TipsManager.Instance.testAndroidCall.send(TestAndroidCall.shopCois2Token);
                break;
            case "coin_2":
                GameManager.Instance.SaveGold(12000, true);
                TipsManager.Instance.testAndroidCall.send(TestAndroidCall.shopCois2Token);
                break;
        }

        // The shop gold text is redrawn after any non-failure code.
        UpdateSkinPanleGoldShow();
    }
}
