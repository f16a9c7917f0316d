/*
 * A lazily created plain C# singleton that caches references to scene objects. Each property finds
 * its target once, by the Player tag, by a GameObject name or through Camera.main, and returns the
 * cached value afterwards. For UnityEngine.Object types, == null also reports destroyed objects,
 * so a reference lost to a scene change is looked up again on the next read. Some lookups chain:
 * PlayerManager goes through PlayerTransform and SceneContentChange through AudioManager, so each
 * needs its first link present.
 */
using UnityEngine;

//代码管理器
public class TipsManager
{
    /// <summary>
    /// Created on the first read of Instance and kept as a static, so it outlives scene loads while
    /// its cached references refresh as described above.
    /// </summary>
    static TipsManager _instance;
    public static TipsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TipsManager();
            }
            return _instance;
        }
    }

    //主角Tran
    Transform playerTransform;
    public Transform PlayerTransform
    {
        get
        {
            if (playerTransform==null)
            {
                // If no object carries the Player tag, the lookup returns null and reading
                // .transform throws.
                playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
            }
            return playerTransform;
        }
       
    }

    //主角管理器
    private Player playerManager;
    public Player PlayerManager
    {
        get
        {
            if (playerManager == null)
            {
                // If the player has no Player component, GetComponent returns null and the lookup
                // repeats on every read.
                playerManager = PlayerTransform.GetComponent<Player>();
            }
            return playerManager;
        }
    }

    //游戏战斗界面管理器
    private FightUI fightUI;
    public FightUI FightUI
    {
        get
        {
            if (fightUI == null)
            {
                // FightUI, NewGameControl and SingInManager all sit on the object named Canvas.
                // GameObject.Find returns the first match by name, so there must be exactly one
                // such object.
                fightUI = GameObject.Find("Canvas").GetComponent<FightUI>();
            }
            return fightUI;
        }
    }
    //主摄像机
    private CameraFollow mainCamera;
    public CameraFollow MainCamera
    {
        get
        {
            if (mainCamera == null)
            {
                // Camera.main is the enabled camera tagged MainCamera. MainCamera, EffCameraTrans,
                // CameraShake and BG_FXColor all fail if no such camera exists.
                mainCamera = Camera.main.GetComponent<CameraFollow>();
            }
            return mainCamera;
        }
    }
    //特效摄像机
    private Transform effCameraTrans;
    public Transform EffCameraTrans
    {
        get
        {
            if (effCameraTrans == null)
            {
                // Transform.Find looks only at direct children for a plain name and returns null
                // without throwing. If Eff_Camera is absent, this stays null and searches again on
                // each read.
                effCameraTrans = Camera.main.transform.Find("Eff_Camera");
            }
            return effCameraTrans;
        }
    }
    //摄像机震动特效管理器
    private CameraShakeEffect cameraShake;
    public CameraShakeEffect CameraShake
    {
        get
        {
            if (cameraShake == null)
            {
                cameraShake = Camera.main.GetComponent<CameraShakeEffect>();
            }
            return cameraShake;
        }
    }
    //游戏声音管理器
    private AudioManager audioManager;
    public AudioManager AudioManager
    {
        get
        {
          if (audioManager==null)
          {
              audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
          }
            return audioManager;
        }
    }

    //导弹管理器
    private MissilManager missilManager;
    public MissilManager MissilManager
    {
        get
        {
            if (missilManager == null)
            {
                missilManager = GameObject.Find("GameManager").GetComponent<MissilManager>();
            }
            return missilManager;
        }
    }
    //场景颜色控制
    private BG_FXColor bg_FXColor;
    public BG_FXColor BG_FXColor
    {
        get {
            if (bg_FXColor==null)
            {
                bg_FXColor = Camera.main.GetComponent<BG_FXColor>();
            }
            return bg_FXColor;
        }
    }

    //游戏开局控制
    private NewGameControl newGameControl;
    public NewGameControl NewGameControl
    {
        get {
            if (newGameControl == null)
            {
                newGameControl = GameObject.Find("Canvas").GetComponent<NewGameControl>();
            }
            return newGameControl;
        }
    }
    //游戏道具控制
    private PropControl propControl;
    public PropControl PropControl
    {
        get {
            if (propControl == null)
            {
                propControl = GameObject.Find("GameManager").GetComponent<PropControl>();
            }
            return propControl;
        }
    }


    //场景内容切换
    private SceneContentChange sceneContent;
    public SceneContentChange SceneContentChange

    {
        get {
            if (sceneContent == null)
            {
                // Reading AudioManager here triggers its own lookup first, so SceneContentChange
                // needs the object named AudioManager.
                sceneContent = AudioManager.GetComponent<SceneContentChange>();
            }
            return sceneContent;
        }
    }

    //签到管理器
    private SingInManager singInManager;
    public SingInManager SingInManager
    {
        get
        {
            if (singInManager == null)
            {
                singInManager =  GameObject.Find("Canvas").GetComponent<SingInManager>();
            }
            return singInManager;
        }
    }

    // 逃生管理器
    private GetEscapeManager getEscapeManager;
    public GetEscapeManager GetEscapeManager
    {
        get
        {
            if (getEscapeManager == null)
            {
                getEscapeManager =  GameObject.Find("GetEscapeManager").GetComponent<GetEscapeManager>();
            }
            return getEscapeManager;
        }
    }

    //Java回调
    TestAndroidCall _testAndroidCall;
    public TestAndroidCall testAndroidCall
    {
        get
        {
            if (_testAndroidCall == null)
            {
                // TestAndroidCall and Purchaser are two different components read from the same
                // SDKCallBackObj.
                _testAndroidCall = GameObject.Find("SDKCallBackObj").GetComponent<TestAndroidCall>();
            }
            return _testAndroidCall;
        }
    }

    //支付回调
    Purchaser _purchaser;
    public Purchaser purchaser
    {
        get
        {
            if (_purchaser == null)
            {
                _purchaser = GameObject.Find("SDKCallBackObj").GetComponent<Purchaser>();

            }
            return _purchaser;
        }
    }
}
