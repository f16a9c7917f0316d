/*
 * Drives the player craft: forward movement, turning through DOTween, and the charge-and-release
 * super mode. Each play frame UpdateMissileDir sets isSuper when an active missile is within
 * superDis; while it is set, the charge climbs with growing acceleration until it fires the super.
 * The super runs for Duration seconds, then ends by granting isGod and scheduling leftover
 * missiles. Without a nearby missile the charge drains. isGod switches the halo effect every
 * frame, in any play state.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Player : MonoBehaviour
{
    //需要子弹飞行的位置，获取transform 发射子弹
    public Transform createPoints;

    /// <summary>
    /// Forward speed in units per second, set by SetPlayerInfo with a default of 35.
    /// </summary>
    [HideInInspector] public float speed;
    private float rotateTime;
    /// <summary>
    /// Distance to a missile that starts charging the super; default 7.
    /// </summary>
    private float superDis;

    public float Duration;
    public Renderer PlayerPower;

    private FightUI fightUI;
    //是否是大招导火线
    private bool isSuper = false;
    /// <summary>
    /// Charge progress; with maxSuperTime 2.2 the super fires when it reaches 1.1, half of
    /// maxSuperTime.
    /// </summary>
    [HideInInspector] public float isSuperTimer = 0;
    //开始大招
    public bool isStartSuper = false;
    //是否是大招
    [HideInInspector] public bool isCurrentSuper = false;
    /// <summary>
    /// Seconds left in the active super, counting down from Duration.
    /// </summary>
    private float isCurrentTimer;
    private float currentTimeShakeTime;

    private float maxSuperTime = 2.2f;

    [HideInInspector]
    public int currentCount = 0;

    private GameObject effShowNormal;
    //最大旋转角度
    private float maxRotateAngle = 60;
    //旋转速度
    private float rotateModelSpeed = 2f;
    //开始转动角度
    private float changeRotateModelAngle = 20;

    private CameraFollow mainCameraFollow;
    private Transform model;

    private Vector3 currentPos;

    private GameObject juJi;

    [HideInInspector]
    public bool isGod;
    private GameObject effGod;
    private bool isNewGame = true;

    public Color ModeColr;
    private GameObject modelStartAnim;

    /// <summary>
    /// Awake hides every entry after the first; ChangeSuperEffShow shows the one at SkinManager's
    /// index during a super.
    /// </summary>
    private MeshFilter[] Eff_FeiJiTuoWei;
    void Awake()
    {
        Application.targetFrameRate = 60;
        createPoints = transform.Find("Pos").transform;
        model = transform.Find("Model");
        Eff_FeiJiTuoWei = model.GetComponentsInChildren<MeshFilter>();
        for (int i = 1; i < Eff_FeiJiTuoWei.Length; i++)
        {
            Eff_FeiJiTuoWei[i].gameObject.SetActive(false);
        }
        fightUI = TipsManager.Instance.FightUI;
        effShowNormal = model.Find("Eff_FeiJiTuoWei_0").gameObject;
        juJi = transform.Find("Eff_JuJi").gameObject;
        PlayerPower= transform.Find("Model").GetComponent<MeshRenderer>();
        mainCameraFollow = TipsManager.Instance.MainCamera;
        effGod= transform.Find("Eff_GuangQuan").gameObject;
        // Saves the model's starting _MainColor so SetSuperStateEnd can restore it.
        ModeColr = PlayerPower.material.GetColor("_MainColor");
        modelStartAnim = transform.Find("Eff_FeiJiDongHua").gameObject;
        // Applies the default movement and super parameters; later SetPlayerInfo calls can replace
        // them.
        SetPlayerInfo();
    }

    public void hidePlayer()
    {
        model.gameObject.SetActive(false);
    }

    public void showPlayer()
    {
        model.gameObject.SetActive(true);
        modelStartAnim.SetActive(false);
    }

    void Update()
    {
        // Test keys of a development build: Z wipes all saved prefs and X adds 100000 gold, in
        // every play state.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Z))
        {
            PlayerPrefs.DeleteAll();
        }
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.X))
        {
            GameManager.Instance.SaveGold(100000);
        }
        // Movement and all super logic run only in Game and NewGame; in Ready the craft only moves
        // forward.
        if (GameManager.PlayState == PlayState.Game || GameManager.PlayState == PlayState.NewGame)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);

            // Runs before the isSuper check because it recomputes isSuper from scratch each frame.
            UpdateMissileDir();

            if (isSuper)
            {
                // Acceleration grows by 3 per second while charging and returns to 1 as soon as
                // charging stops.
                accelerationTime += 3 * Time.deltaTime;
                // Ratio of charge to the time remaining before maxSuperTime; below 0.2 the charge
                // rises at half rate. With 2.2 the ratio reaches 0.2 at about 0.37 and 1 at 1.1.
                if (isSuperTimer / Mathf.Abs(maxSuperTime - isSuperTimer) >= 0.2f)
                {
                    isSuperTimer += Time.deltaTime* accelerationTime;
                }
                else
                {
                    isSuperTimer += Time.deltaTime * accelerationTime*0.5f;

                }
                fightUI.UpdateShowSuperBG(isSuperTimer / Mathf.Abs(maxSuperTime - isSuperTimer));
                // Fires when the charge equals the remainder, that is at 1.1, the point where the
                // ratio sent to the UI reaches 1.
                if (isSuperTimer >= Mathf.Abs(maxSuperTime - isSuperTimer))
                {
                    if (GameManager.isPlayShake)
                    {
                    }
                    isSuper = false;
                    isSuperTimer = 0;
                    // isStartSuper lets the effect swap below run once on this same frame;
                    // isCurrentSuper starts the Duration countdown.
                    isStartSuper = true;
                    isCurrentTimer = Duration;
                    isCurrentSuper = true;
                    TipsManager.Instance.AudioManager.PlaySound("Super");
                    fightUI.UpdateSuperCount(true, 0);
                    mainCameraFollow.SetHeight(Duration);
                    currentCount = 0;
                    UpdateJuJiShow(false);
                    TipsManager.Instance.CameraShake.Shake(false);
                    TipsManager.Instance.MissilManager.SetScaleTime(true, maxSuperTime);
                    TipsManager.Instance.MissilManager.ChangeMaxMissilType();
                    if (TaskManager.Instance._TaskType ==TaskType.SuperCount)
                    {
                        TaskManager.Instance.currentSuperCount++;
                        Debug.Log(TaskManager.Instance.currentSuperCount + "shuliang");
                    }
                    Debug.Log("执行了");
                }
            }
            else
            {
                accelerationTime = 1;
                // The charge drains at 0.8 per second only outside an active super; once it is
                // empty or a super is running, the charge effect is hidden.
                if (!isCurrentSuper && isSuperTimer > 0)
                {
                    isSuperTimer -= Time.deltaTime * 0.8f;
                    // The drain shows the same ratio as the charging display, so the bar falls
                    // from where charging left it.
                    fightUI.UpdateShowSuperBG(isSuperTimer / Mathf.Abs(maxSuperTime - isSuperTimer));
                }
                else
                {
                    if (juJi.activeInHierarchy)
                    {
                        juJi.SetActive(false);
                    }
                }
            }

            // Runs on the frame the super fires: swaps the normal trail for the skin trail, then
            // clears the flag.
            if (isStartSuper)
            {
                ChangeSuperEffShow(false);
                effShowNormal.SetActive(false);
                isStartSuper = false;
                player_FX.Instance.OnBG();
            }
            if (isCurrentSuper)
            {
                currentTimeShakeTime += Time.deltaTime;
                if (currentTimeShakeTime > 0.9f)
                {
                    currentTimeShakeTime = 0;
                    if (GameManager.isPlayShake)
                    {
                    }
                }
                // The progress bar gets the remaining fraction; for example 3 of 6 seconds shows
                // 0.5.
                isCurrentTimer -= Time.deltaTime;
                fightUI.UpdateSuperProgressShow(isCurrentTimer / Duration);
                if (isCurrentTimer <= 0)
                {
                    // Ending the super grants isGod, which the block below turns into the halo
                    // effect.
                    isGod = true;
                    isCurrentSuper = false;
                    ChangeSuperEffShow();
                    currentCount = 0;
                    fightUI.UpdateSuperCount(false, currentCount);
                    TipsManager.Instance.MissilManager.SetScaleTime();
                    GameManager.Instance.SetSuperState(false);
                    //关闭时仍在场上的杂兵处理
                    StartCoroutine(CreatSuperStateOverMissile());
                }
            }
        }

        if (GameManager.PlayState == PlayState.Ready)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }

        // Switches the halo only when its active state differs from isGod.
        if (isGod)
        {
            if (!effGod.activeInHierarchy)
                effGod.SetActive(true);
        }
        else
        {
            if (effGod.activeInHierarchy)
                effGod.SetActive(false);
        }

    }

    public void LookAt(Vector2 pos)
    {

        // The target point is the player's position offset in the horizontal plane (pos.x to X,
        // pos.y to Z), keeping the current height.
        currentPos = new Vector3(transform.position.x + pos.x, transform.position.y, transform.position.z + pos.y);
        transform.DOLookAt(currentPos, rotateTime);
        // The turn angle from forward to the target, positive to the right; beyond ±20 degrees
        // the model banks to ±60 degrees.
        if (Vector3.SignedAngle(transform.forward, currentPos - transform.position, Vector3.up) > changeRotateModelAngle)
        {
            // The bank tweens take rotateModelSpeed (2) as their duration, with a linear ease.
            model.DOLocalRotate(new Vector3(0, 0, maxRotateAngle), rotateModelSpeed).SetEase(Ease.Linear);
        }
        else if (Vector3.SignedAngle(transform.forward, currentPos - transform.position, Vector3.up) < -changeRotateModelAngle)
        {
            model.DOLocalRotate(new Vector3(0, 0, -maxRotateAngle), rotateModelSpeed).SetEase(Ease.Linear);
        }
        else
        {
            model.DOLocalRotate(new Vector3(0, 0, 0), rotateModelSpeed).SetEase(Ease.Linear);
        }


    }

    public void SetModelRotateNormal()
    {
        model.DOLocalRotate(new Vector3(0, 0, 0), rotateModelSpeed);
    }

    /// <summary>
    /// Sets isSuper and shows the charge effect when any active missile in GameManager's list is
    /// within superDis. While a super is starting or running, isSuper stays false.
    /// </summary>
    private void UpdateMissileDir()
    {
        isSuper = false;
        if (isStartSuper || isCurrentSuper)
            return;
        // Stops at the first missile in range; null and inactive entries are skipped.
        for (int i = 0; i < GameManager.Instance.missileList.Count; i++)
        {
            if (GameManager.Instance.missileList[i] != null && GameManager.Instance.missileList[i].activeInHierarchy)
            {
                float currentDis = Vector3.Distance(transform.position, GameManager.Instance.missileList[i].transform.position);
                if (currentDis <= superDis)
                {
                    isSuper = true;
                    UpdateJuJiShow();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// With the default true it shows the normal trail and hides the skin trail at SkinManager's
    /// index; false does the reverse.
    /// </summary>
    private void ChangeSuperEffShow(bool isNormal = true)
    {
        effShowNormal.SetActive(isNormal);
        Eff_FeiJiTuoWei[SkinManager.Instance.ferverIdShow()].gameObject.SetActive(!isNormal);
    }

    /// <summary>
    /// Resets facing, effects, buttons and missile timing for a new run; with isGame true it also
    /// plays the two-second intro animation.
    /// </summary>
    public void StartGame(bool isGame = true)
    {
        gameObject.SetActive(true);
        transform.eulerAngles = new Vector3(0, 0, 0);
        player_FX.Instance.StartGamePower();
        fightUI.RestartBtnState();
        SetModelNormal();
        UpdateJuJiShow(false);
        TipsManager.Instance.MissilManager.UpdateTime();
        SetModelShow(true);
        if (isNewGame == true)
        {
            isNewGame = false;
        }
        if (isGame)
        {
            SetStartModelShow();
        }
    }

    public void SetModelNormal()
    {
        model.localEulerAngles = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Vibrates when shaking is on, clears the charge and its UI bar, then deactivates the whole
    /// player object.
    /// </summary>
    public void EndGame()
    {
        if (GameManager.isPlayShake)
        {
            Handheld.Vibrate();
        }
        isSuper = false;
        isSuperTimer = 0;
        fightUI.UpdateShowSuperBG(0);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Each call raises the combo count, and the score awarded is score times the count: three hits
    /// worth 10 award 10, 20 and 30.
    /// </summary>
    public void UpdateSuperCount(Transform pos, int score)
    {
        currentCount++;
        fightUI.UpdateSuperCount(true, currentCount);
        GameManager.Instance.UpdateScore(score * currentCount);
        TipsManager.Instance.MissilManager.UpdateScoreShow(pos, score * currentCount);

    }

    private void UpdateJuJiShow(bool isShow = true)
    {
        juJi.SetActive(isShow);
    }

    public void SetModelShow(bool isShow = true)
    {
        model.gameObject.SetActive(isShow);
    }


    /// <summary>
    /// superTimer is stored as Duration, the length of the super in seconds.
    /// </summary>
    public void SetPlayerInfo(float speed = 35, float rotateTime = 0.8f, float superDis = 7, float superTimer = 6)
    {
        this.speed = speed;
        this.rotateTime = rotateTime;
        this.superDis = superDis;
        this.Duration = superTimer;
    }

    /// <summary>
    /// Charge acceleration multiplier used by Update; starts at 1.
    /// </summary>
    private float accelerationTime=1;

    public void SetStartModelShow()
    {
        StartCoroutine(StartAnim());
    }

    /// <summary>
    /// Blocks click movement for two seconds while the intro effect replaces the model, then
    /// restores both.
    /// </summary>
    private IEnumerator StartAnim()
    {
        GameManager.Instance.isClickMove = false;
        model.gameObject.SetActive(false);
        modelStartAnim.SetActive(true);
        yield return new WaitForSeconds(2f);
        model.gameObject.SetActive(true);
        modelStartAnim.SetActive(false);
        GameManager.Instance.isClickMove = true;
    }

    /// <summary>
    /// Ends an active super from outside Update. Unlike the timeout there, it also resets the
    /// progress display, restores the colour saved in Awake and a white ambient sky, and turns off
    /// the SuperArmorFX glow. It does not grant isGod, reset missile time scaling or schedule
    /// missiles.
    /// </summary>
    public void SetSuperStateEnd()
    {
        isCurrentSuper = false;
        ChangeSuperEffShow();
        currentCount = 0;
        fightUI.UpdateSuperCount(false, currentCount);
        fightUI.UpdateSuperProgressShow();
        SuperArmorFX.Instance.OffGlowScrn();
        PlayerPower.material.SetColor("_MainColor", ModeColr);
        RenderSettings.ambientSkyColor = Color.white;
        SuperArmorFX.Instance.OFFisDoColor();
    }
    /// <summary>
    /// Waits one second, then, only if the state is still Game, has GameManager spawn missiles and
    /// update its spawn counts.
    /// </summary>
    public IEnumerator CreatSuperStateOverMissile()
    {
        yield return new WaitForSeconds(1f);
        if (GameManager.PlayState == PlayState.Game)
        {
            GameManager.Instance.CreatSuperStateOverMissile();
            GameManager.Instance.ChangecurrentMaxCreatType2Count();
            GameManager.Instance.ChangecurrentMaxCreatType3Count();
        }
    }
}
