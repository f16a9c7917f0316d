/*
 * Runs a daily collectible. Each day one item is chosen, and its MeshFilter pieces are gathered
 * one per game, with progress shown as a fill bar and a count in both the fight UI and the defeat
 * panel. A run goes through StartGame, then places the next piece beside the player after 15
 * seconds of play, calls OnGet on pickup, and ends with EndGame, which stamps the date and saves
 * the count. On a later calendar day, while no game runs, progress resets and a new item is
 * picked. Collecting every piece pushes the count one past the total to mark completion.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

public class GetEscapeManager : MonoBehaviour
{
    private Image getEscapeItemUIBG;
    private DOTweenAnimation getEscapeAnim;
    private Image getEscapeItemProgress;
    private GodDir GetEscapeItemDir;
    public GetEscapeItem[] GetEscapeItems;
    /// <summary>
    /// Pieces of the current item; their number is how many games it takes to complete it.
    /// </summary>
    private MeshFilter[] escapePieces;
    private GameObject effShow;
    /// <summary>
    /// Index into GetEscapeItems of today's item. It is always drawn from 1 to Length minus one, so
    /// index 0 is never chosen.
    /// </summary>
    private int currentCreatID = -1;
    private int currentCreatCount;
    /// <summary>
    /// 离飞机距离
    /// </summary>
    private float playerDistance = 300f;
    private string currentCreatTime;
    /// <summary>
    /// Date of the last finished game. It stays default(DateTime) when nothing is saved, which
    /// makes any day count as a new day.
    /// </summary>
    private DateTime creatTime;
    private bool isStartGet = false;
    public float startGameCreatTime = 0;
    private bool isCreat;
    //=========================

    private Image endPanelImage;
    private Image endPanelNumImage;
    private Text endPanelTiptext;
    // Use this for initialization
    void Awake()
    {
        getEscapeItemUIBG = GameObject.Find("Canvas/GetEscapeItem").GetComponent<Image>();
        getEscapeAnim = getEscapeItemUIBG.GetComponent<DOTweenAnimation>();
        getEscapeItemProgress = getEscapeItemUIBG.transform.Find("Progress").GetComponent<Image>();
        GetEscapeItemDir = getEscapeItemUIBG.transform.parent.Find("GetEscapeItemDir").GetComponent<GodDir>();

        endPanelImage = getEscapeItemUIBG.transform.parent.Find("Defeated/collect/GetEscapeItem").GetComponent<Image>();
        endPanelNumImage = endPanelImage.transform.Find("Progress").GetComponent<Image>();
        endPanelTiptext = endPanelImage.transform.parent.Find("Text").GetComponent<Text>();

        InitEscapeItem();
        effShow = transform.Find("Eff_ChiJinBi").gameObject;
        GetEscapeItemDir.FollowGod(transform);
        UpdateGetEscapeItemUIShow(currentCreatCount, false);
        effShow.SetActive(false);
        InitCreatGetEscapeItem();
    }

    void InitEscapeItem()
    {
        GetEscapeItems = GetComponentsInChildren<GetEscapeItem>();
        currentCreatID = PlayerPrefs.GetInt("CurrentCreatID");
        if (currentCreatID <= 0)
        {
            // Int Random.Range excludes its maximum, so with 4 entries the pick is 1, 2 or 3.
            currentCreatID = Random.Range(1, GetEscapeItems.Length);
        }
        InitGetEscapeUIShow();

    }
    private void InitGetEscapeUIShow()
    {
        for (int i = 1; i < GetEscapeItems.Length; i++)
        {
            if (i != currentCreatID)
            {
                GetEscapeItems[i].gameObject.SetActive(false);
            }
            else
            {
                GetEscapeItems[i].gameObject.SetActive(true);
            }
        }
        string spriteName = "GetEscapeUI" + currentCreatID;
        getEscapeItemUIBG.sprite = Resources.Load<Sprite>("UI/" + spriteName);
        // The progress sprite name repeats the ID, e.g. ID 2 loads UI/GetEscapeUI2 and
        // UI/GetEscapeUI22.
        getEscapeItemProgress.sprite = Resources.Load<Sprite>("UI/" + spriteName + currentCreatID);

        endPanelImage.sprite = Resources.Load<Sprite>("UI/" + spriteName);
        endPanelNumImage.sprite = Resources.Load<Sprite>("UI/" + spriteName + currentCreatID);

        // Only the chosen item's pieces are gathered, those hidden by an earlier spawn included. The
        // item is then hidden until a piece is spawned.
        escapePieces = GetEscapeItems[currentCreatID].GetComponentsInChildren<MeshFilter>(true);
        GetEscapeItems[currentCreatID].gameObject.SetActive(false);
    }
    void Update()
    {
        if (isStartGet)
        {
            // Checked only while progress exists. The reset waits until no game is running, so a
            // game in progress keeps its item.
            if (System.DateTime.Today.Subtract(creatTime).Days > 0 && GameManager.PlayState != PlayState.Game)
            {
                isStartGet = false;
                currentCreatCount = 0;
                PlayerPrefs.SetInt("CurrentCreatCount", currentCreatCount);
                UpdateGetEscapeItemUIShow(currentCreatCount, false);
                PlayerPrefs.SetInt("CurrentCreatID", -1);
                currentCreatID = Random.Range(1, GetEscapeItems.Length);
                InitGetEscapeUIShow();
            }
        }
    }
    /// <summary>
    /// 开始初始化生成
    /// </summary>
    void InitCreatGetEscapeItem()
    {
        currentCreatTime = PlayerPrefs.GetString("signInTime");
        // An empty saved date leaves creatTime at its default, so the first launch takes the
        // new-day branch.
        if (currentCreatTime != string.Empty) { creatTime = DateTime.Parse(currentCreatTime); }
        if (System.DateTime.Today.Subtract(creatTime).Days > 0)
        {
            currentCreatCount = 0;
            currentCreatID = Random.Range(1, GetEscapeItems.Length);
            InitGetEscapeUIShow();
        }
        else
        {
            //初始化按钮
            currentCreatCount = PlayerPrefs.GetInt("CurrentCreatCount");
            isStartGet = currentCreatCount > 0;
        }
    }
    private void UpdateGetEscapeItemUIShow(int count, bool isShow = true)
    {
        if (isShow)
        {
            getEscapeAnim.DOPlayForward();
        }
        else
        {
            getEscapeAnim.DOPlayBackwards();
        }
        // The clamp covers the completion marker: with 5 pieces, a stored count of 6 still shows
        // 5/5 and a full bar. For 3 of 5, the fill is 0.6.
        if (count > escapePieces.Length) { count = escapePieces.Length; }
        getEscapeItemProgress.fillAmount = (float)count / escapePieces.Length;
        endPanelNumImage.fillAmount = (float)count / escapePieces.Length;
        endPanelTiptext.text = count + "/" + escapePieces.Length;
    }

    //====================================
    //提供外部调用生成
    /// <summary>
    ///  获得一个生成在Player的左边还是右边长度默认300
    /// </summary>
    private void CreatGetEscapeItem()
    {
        // Nothing spawns once all pieces are collected, including the marked count of Length plus
        // one.
        if (currentCreatCount < escapePieces.Length)
        {
            GetEscapeItems[currentCreatID].gameObject.SetActive(true);
            if (Random.Range(0, 2) == 0)
            {
                // Placed 300 units to the right or left of the player on x.
                transform.position = TipsManager.Instance.PlayerTransform.position + new Vector3(playerDistance, 0, 0);
            }
            else
            {
                transform.position = TipsManager.Instance.PlayerTransform.position - new Vector3(playerDistance, 0, 0);
            }
            // Only the piece at the current count is shown, so pieces come in order, one per game.
            for (int i = 0; i < escapePieces.Length; i++)
            {
                if (i == currentCreatCount)
                {
                    escapePieces[i].gameObject.SetActive(true);
                }
                else
                {
                    escapePieces[i].gameObject.SetActive(false);
                }
            }
            GetEscapeItemDir.SetDirActive(true);

        }
    }
    public void StartGame()
    {
        startGameCreatTime = 0;
        // isCreat is shared with StartGameCreat and lets it spawn at most once per run.
        isCreat = true;
        StartCoroutine(StartGameCreat());
        if (currentCreatCount > 0 && currentCreatCount < escapePieces.Length)
        {
            //获取金币显示
            UpdateGetEscapeItemUIShow(currentCreatCount, true);
        }
    }
    IEnumerator StartGameCreat()
    {
        // Adds scaled play time while the state is Game or GameWait. Any other state ends the wait
        // without spawning.
        while (startGameCreatTime < 15 && isCreat)
        {
            if (GameManager.PlayState == PlayState.Game || GameManager.PlayState == PlayState.GameWait)
            {
                startGameCreatTime += Time.deltaTime;
            }
            else
            {
                startGameCreatTime = 15f;
                isCreat = false;
            }
            yield return null;
        }
        if (isCreat)
        {
            isCreat = false;
            CreatGetEscapeItem();
        }


    }
    /// <summary>
    /// 获得生存道具,显示道具UI进度条变化
    /// </summary>
    public void OnGet()
    {
        currentCreatCount++;
        GetEscapeItems[currentCreatID].gameObject.SetActive(false);
        // The ID is saved with the first piece, so a relaunch on the same day keeps the same item.
        if (currentCreatCount == 1)
        {
            PlayerPrefs.SetInt("CurrentCreatID", currentCreatID);
        }
        // Switching the effect off and then on restarts it, even if it was still showing.
        effShow.SetActive(false);
        effShow.SetActive(true);
        GetEscapeItemDir.SetDirActive(false);
        UpdateGetEscapeItemUIShow(currentCreatCount, true);
    }
    public void EndGame()
    {
        UpdateGetEscapeItemUIShow(currentCreatCount, false);

        GetEscapeItems[currentCreatID].gameObject.SetActive(false);
        GetEscapeItemDir.SetDirActive(false);
        EndGameProp();
    }
    /// <summary>
    /// 生存游戏后,结算属性
    /// </summary>
    void EndGameProp()
    {
        currentCreatTime = DateTime.Now.ToShortDateString();
        PlayerPrefs.SetString("signInTime", currentCreatTime);
        creatTime = DateTime.Parse(currentCreatTime);
        // The date is stored as a short date string and parsed back, so creatTime is midnight
        // today, and Update's day check passes only after the date changes.
        isStartGet = currentCreatCount > 0;
        // Completion fires once: the count becomes Length plus one, which stops further spawns and
        // the in-game progress display.
        if (currentCreatCount == escapePieces.Length)
        {
            TipsManager.Instance.FightUI.GetEscapeOverShow();
            currentCreatCount++;
        }
        PlayerPrefs.SetInt("CurrentCreatCount", currentCreatCount);
    }
}
