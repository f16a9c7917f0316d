/*
 * Runs a seven-day sign-in with three PlayerPrefs values: the streak count (signInCount), a flag
 * that today's claim is taken (isSignIn), and the claim date (signInTime). Awake finds the UI and
 * calls InitSingIn, which compares the saved date with today, clears the streak after a gap of
 * more than one day and refreshes the SignInItem rows. Update repeats that check each frame, so
 * crossing midnight reopens the claim without a restart. OnClickSignInBtn records the claim, pays
 * coins or hands a seventh-day model award to SkinManager, and wraps the count with modulo 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
public class SingInManager : MonoBehaviour {

    /// <summary>
    /// Filled by GetComponentsInChildren in hierarchy order, which finds only children active at
    /// Awake. Row i is the (i+1)th day, and the last row is the one SetSevenDayAward configures.
    /// </summary>
    SignInItem[] SignInItems;
    GameObject singInPanle;
    int signInCount;
    string signTime;
    /// <summary>
    /// Parsed from a short date string, so it holds midnight of the claim day. DateTime.Today minus
    /// it gives whole days: 0 on the same day, 1 the next day, and 2 or more after a missed day.
    /// </summary>
    DateTime signDateTime;
    bool isSignIn = false;
    bool isFirstDay;

    Text nextSignInTimeShow;

    private DateTime Time_now;
    private DateTime time_new1;

    bool isUpdateNextTimeShow = false;//是否刷新下次签到时间显示
    /// <summary>
    /// 七天奖励显示
    /// </summary>
    GameObject firstSevenAwardShow;
    Image sevenAwardModelShow;

    DOTweenAnimation signInBtnAnim,signPanleShowAnim;

    bool isModelAward = true;//当前是否有模型皮肤
    void Awake()
    {
        singInPanle = transform.Find("SignIn").gameObject;
        SignInItems = singInPanle.GetComponentsInChildren<SignInItem>();

        nextSignInTimeShow = singInPanle.transform.Find("Image/BG/Time").GetComponent<Text>();//下次签到时间显示

        signInBtnAnim = transform.Find("Loding/Help").GetComponent<DOTweenAnimation>();

        //读取签到次数
        signInCount = PlayerPrefs.GetInt("signInCount");
        // InitSingIn uses nextSignInTimeShow and signInBtnAnim, so those lookups must stay above
        // this call. The objects looked up after it are not used by it.
        InitSingIn();

        //首次进入游戏，如果七天连续签到，就显示七天连续奖励显示
        firstSevenAwardShow = transform.Find("Award").gameObject;
        sevenAwardModelShow = firstSevenAwardShow.transform.Find("Model").GetComponent<Image>();
        //签到成功显示动画
        signPanleShowAnim = singInPanle.transform.Find("Image").GetComponent<DOTweenAnimation>();
    }
    private void Start()
    {
        //首次进入游戏游戏主页显示签到空间，进入训练场签到UI图标闪动
        if (isFirstDay|| GameManager.Instance.isLoad) 
        {
            // isFirstDay is true only when InitSingIn found today already claimed.
            // GameManager.isLoad hides the panel as well.
            singInPanle.gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        //更新下次签到时间显示
        if (isUpdateNextTimeShow && singInPanle.activeInHierarchy)
        {
            UpdateNextSingInShow();
        }
        // && binds tighter than ||, so the day-change test and the Space shortcut are separate
        // conditions. In a development build, Space runs the reset even when today is claimed. If
        // signDateTime was never set, it still holds DateTime.MinValue, so the gap exceeds one day
        // and the count resets.
        if (isSignIn && ((DateTime.Today.Subtract(signDateTime).Days) > 0) || Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
        {
            if ((DateTime.Today.Subtract(signDateTime).Days) > 1)
            {
                signInCount = 0;
                PlayerPrefs.SetInt("signInCount", signInCount);
            }
            isSignIn = false;//允许进行下次签到
            isUpdateNextTimeShow = false;
            nextSignInTimeShow.text = "00:00:00";//下次签到时间显示

            UpdateSignInItemShow();
            // Clearing isSignIn above makes this block run once per day change rather than every
            // frame.
            signInBtnAnim.DOPlay();
            SkinManager.Instance.UpdateSevenDayAward();
        }
    }
    public void Init()
    {
    }
    void InitSingIn()
    {
        // PlayerPrefs returns an empty string and 0 for missing keys. On a first run, isSignIn is
        // therefore false and signDateTime keeps its default.
        signTime = PlayerPrefs.GetString("signInTime");
        isSignIn = PlayerPrefs.GetInt("isSignIn") == 1 ? true : false;
        if (signTime != string.Empty)
        {
            // ToShortDateString in OnClickSignInBtn and Parse here both use the current culture,
            // so the stored string is read back under the same format it was written in.
            signDateTime = DateTime.Parse(signTime);
        }
        if (isSignIn)
        {
            // Same rule as in Update: a gap of one day keeps the streak and reopens the claim,
            // while a gap of more than one day also zeroes and saves the count.
            if ((DateTime.Today.Subtract(signDateTime).Days) > 0)
            {
                if ((DateTime.Today.Subtract(signDateTime).Days) > 1)
                {
                    isFirstDay = false;
                    signInCount = 0;
                    PlayerPrefs.SetInt("signInCount", signInCount);
                }
                isSignIn = false;
                nextSignInTimeShow.text = "00:00:00";
                signInBtnAnim.DOPlay();
            }
            else{

                // Today is already claimed, so the countdown to midnight starts and Start hides
                // the panel.
                isFirstDay = true;
                isUpdateNextTimeShow = true;

            }

        }else
        {
            isFirstDay = false;
            nextSignInTimeShow.text = "00:00:00";
            signInBtnAnim.DOPlay();
        }
        UpdateSignInItemShow();
        SkinManager.Instance.SingInSevenMoreModel();
    }
    public void OnClickSignInBtn()
    {
        // Example: a count of 6 becomes 7. If isModelAward is true, SkinManager unlocks the skin
        // and no coins are paid. If it is false, AddGold pays 700. Either way, 7 % 7 saves 0.
        signInCount++;
        PlayerPrefs.SetInt("isSignIn", 1);
        //记录签到时间
        Time_now = System.DateTime.Now;
        signTime = Time_now.ToShortDateString();
        PlayerPrefs.SetString("signInTime", signTime);
        signDateTime = DateTime.Parse(signTime);

        isSignIn = true;
        isUpdateNextTimeShow = true;
        if (signInCount == 7 && isModelAward)
        {
            SkinManager.Instance.SingInSevenSkinLocked();
        }
        else
        {
            ShowSignInEffect();
            StartCoroutine(AddGold());

        }
        //签到时间大于七天
        signInCount %= 7;



        // The saved count is always 0 to 6 after the wrap, so UpdateSignInItemShow always has a
        // row at index signInCount when there are seven rows.
        PlayerPrefs.SetInt("signInCount", signInCount);

        signInBtnAnim.DOPause();
        signInBtnAnim.transform.localScale = Vector3.one;
        // After two seconds, FightUI.singInBreak runs, reached through TipsManager.
        StartCoroutine(fightUiBreak());



    }
    public IEnumerator fightUiBreak()
    {
        yield return new WaitForSeconds(2);
        TipsManager.Instance.FightUI.singInBreak();

    }
    public IEnumerator AddGold()
    {
        // Coins are signInCount * 100, taken when the claim starts this coroutine, before the
        // count wraps after day seven.
        int gold = signInCount * 100;
        yield return new WaitForSeconds(0.3f);
        GameManager.Instance.SaveGold(gold,false);
    }
    void ShowSignInEffect()
    {
        // Each claim loads a new copy of the effect from Resources, places it at the panel's
        // origin and removes it after 2 seconds.
        GameObject eff = Instantiate(Resources.Load<GameObject>("Effect/Eff_QiaoDaoJinBi"));
        eff.transform.SetParent(singInPanle.transform);
        eff.transform.localPosition = Vector3.zero;
        eff.transform.localScale =Vector3.one;
        Destroy(eff, 2);
    }
    IEnumerator WaitTimeHide(){

        yield return new WaitForSeconds(1.5f);
        singInPanle.SetActive(false);
    }

    void UpdateNextSingInShow()//更新下次签到时间显示
    {


        // Shows the time left until midnight, with each field zero-padded to two digits. At
        // 14:05:30 it shows 09:54:29. DateTime.Now is read separately for each field.
        nextSignInTimeShow.text = (23 - (DateTime.Now).Hour < 10 ? "0" + (23 - (DateTime.Now).Hour) : "" + (23 - (DateTime.Now).Hour)+"")
            + ":" + (59 - (DateTime.Now).Minute < 10 ? "0" + (59 - (DateTime.Now).Minute) : "" + (59 - (DateTime.Now).Minute) + "")
            + ":" + (59 - (DateTime.Now).Second < 10 ? "0" + (59 - (DateTime.Now).Second) : "" + (59 - (DateTime.Now).Second) + "");

    }

    /// <summary>
    /// Rows before signInCount show as claimed. While today is open, row signInCount gets the claim
    /// button and later rows show as unclaimed. Once today is claimed, no row is clickable. For
    /// example, with a count of 3 and today open, rows 0–2 are claimed, row 3 is clickable and rows
    /// 4–6 are unclaimed.
    /// </summary>
    void UpdateSignInItemShow()//更新签到道具显示
    {
        if (!isSignIn)//如果今日没有签到
        {
            if (signInCount > 0)
            {
                for (int i = 0; i < SignInItems.Length; i++)
                {
                    if (i < signInCount)
                    {
                        SignInItems[i].SetSingInShow(true);
                    }
                    else if (i == signInCount)
                    {
                        SignInItems[i].SetSingInBtnClick();
                    }
                    else if (i > signInCount)
                    {
                        SignInItems[i].SetSingInShow(false);
                    }

                }
            }
            else
            {
                for (int i = 0; i < SignInItems.Length; i++)
                {
                    if (i == 0)
                    {
                        SignInItems[0].SetSingInBtnClick();
                    }
                    else
                    {
                        SignInItems[i].SetSingInShow(false);
                    }
                }
            }

        }
        else
        {
            for (int i = 0; i < SignInItems.Length; i++)
            {
                if (i < signInCount)
                {
                    SignInItems[i].SetSingInShow(true);
                }              
                else if ( i >= signInCount)
                {
                    SignInItems[i].SetSingInShow(false);
                }

            }
        }

    }
    public void SetSingInPanleShow()
    {
        // Opens the panel only while today is unclaimed. Otherwise it just stops the button
        // animation and restores its scale.
        if (!isSignIn)
        {
            signPanleShowAnim.DORestart(true);
            singInPanle.SetActive(true);
        }
        else
        {
            signInBtnAnim.DOPause();
            signInBtnAnim.transform.localScale = Vector3.one;
        }
      

    }
    /// <summary>
    /// 七天签到奖励模型显示
    /// </summary>
    /// <param name="id"></param>
    public void PlaySevenAwardEffShow(int id)
    {
        firstSevenAwardShow.SetActive(true);
        // id is appended to shop_00 as-is, so id 5 loads UI/shop_005 from Resources.
        string spriteName = "shop_00" + id;
        sevenAwardModelShow.sprite = Resources.Load<Sprite>("UI/"+spriteName);

    }
    public void SetSevenDayAward(bool isModel)
    {
        // Writes to the last row, and isModelAward then decides whether the seventh claim unlocks
        // a skin or pays coins.
        SignInItems[SignInItems.Length - 1].SetSevenPropShow(isModel);
        isModelAward = isModel;
    }
}
