/*
 * Drives one entry in the skin shop: setMessage fills it from a PlaneDate, after which a locked
 * entry can be bought with gold and an unlocked one selected through its Toggle. Buying and
 * selecting both persist through SkinManager under its modeIdKey, and each change asks FightUI to
 * refresh the shop. Child objects are looked up by name on first use and cached by the private
 * properties.
 */
using com.adjust.sdk;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SkinPlayerModelItem : MonoBehaviour
{
    public int ID;
    public SkinType SkinType;
    public PlaneDate date = new PlaneDate();
    private Button lockBGBtn;
    private Text priceShow;
    private Toggle changeToggle;
    private Image modelShow;
    private GameObject TipImage;
    /// <summary>
    /// Button covering the entry while it is locked, found under the child named "Locked" on first
    /// access and reused afterwards.
    /// </summary>
    private Button LockBGBtn
    {
        get
        {
            if(lockBGBtn == null)
            {
                lockBGBtn = transform.Find("Locked").GetComponent<Button>();
            }

            return lockBGBtn;
        }


    }
    private GameObject NewTipImage
    {
        get
        {

            if (TipImage == null)
            {
                TipImage = transform.Find("New").gameObject ;
            }
            return TipImage;
        }

    }
    private Image ModelShow
    {   get
        {
            if (modelShow == null)
            {
                modelShow = transform.Find("FeiJi").GetComponent<Image>();
            }
            return modelShow;
        }

    }
    private Text PriceShow
    {
        get
        {
            if (priceShow == null)
            {
                // The price label is a child of the lock button, so it is reached through
                // LockBGBtn rather than from this transform.
                priceShow = LockBGBtn.transform.Find("Text").GetComponent<Text>();
            }
            return priceShow;
        }

    }
    void Awake()
    {
        changeToggle = GetComponent<Toggle>();
        LockBGBtn.onClick.AddListener(OnClickLockBGBtn);
        changeToggle.onValueChanged.AddListener(OnClickChangeToggle);

        // Uses whatever date holds when Awake runs; setMessage applies the same rule again once
        // real data arrives.
        changeToggle.interactable = !date.IsLocked;
    }

    /// <summary>
    /// The parameter means unlocked: true hides the lock and shows the image in full colour, false
    /// shows the lock and tints the image black.
    /// </summary>
    public void SetLocked(bool isUnlocked = false)
    {
        LockBGBtn.gameObject.SetActive(!isUnlocked);
        if (isUnlocked)
            ModelShow.color = Color.white;
        else
            ModelShow.color = Color.black;
        TipsManager.Instance.FightUI.shopUpdate();
    }

    /// <summary>
    /// Passes true to planeTipShow when goldNum covers the price, e.g. 300 gold against a 250
    /// price, and false for 200; entries still marked new also become FightUI's current skin type
    /// before the channel display refreshes.
    /// </summary>
    public void GameGold(int goldNum)
    {
        if (goldNum >= date.money)
        {
            SkinManager.Instance.planeTipShow(ID, true, true);
        }
        else
        {
            SkinManager.Instance.planeTipShow(ID, false, true);
        }
        if (date.IsTip)
        {
            FightUI._skinType = this.SkinType;
        }
        TipsManager.Instance.FightUI.channelIsShow();
    }

    private void OnClickLockBGBtn()
    {


        // Equal gold and price counts as enough, so 250 gold buys a 250 item.
        if (GameManager.Gold - date.money >= 0)
        {
            // The purchase steps run only after the 0.2 s shrink finishes; the lock takes no
            // second tap meanwhile, so only one purchase is queued.
            LockBGBtn.interactable = false;
            LockBGBtn.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    TipsManager.Instance.FightUI.OnClickLockedBtn(ID, SkinType, date.money);
                    SkinManager.Instance.planeTipShow(ID, false, true);
                    SkinManager.Instance.updatePlaneId(ID);
                    LockBGShow(ID);
                    // Re-reads date.IsLocked, so the toggle stays non-interactive unless one of
                    // the calls above changed that flag.
                    changeToggle.interactable = !date.IsLocked;
                });
        }
        else
        {
            // The shortfall is price minus current gold, e.g. 250 - 180 shows 70; both language
            // branches show the same numbers.
            if(LocalizationManager.Instance.useLanguage== UseLanguage.Chinese)
            {
                TipsManager.Instance.FightUI.tipVideoPanel("你拥有" + GameManager.Gold + "金币，还差" + (date.money - GameManager.Gold) + "看视频加200金币");
            }
            else
            {
                TipsManager.Instance.FightUI.tipVideoPanel("You have " + GameManager.Gold + " gold coins, " + (date.money - GameManager.Gold) + " short; watch a video for 200 gold coins");
            }
           
        }
    }
    /// <summary>
    /// Saves the id argument as unlocked, not this entry's ID field; OnClickLockBGBtn passes its
    /// own ID.
    /// </summary>
    public void LockBGShow(int id)
    {
        TipsManager.Instance.FightUI.UpdateSkinPanleGoldShow();
        LockBGBtn.gameObject.SetActive(false);
        NewTipImage.SetActive(false);
        SkinManager.Instance.SaveLockedID(id, SkinManager.Instance.modeIdKey);
        ModelShow.color = Color.white;
        TipsManager.Instance.FightUI.shopUpdate();
    }

    private void OnClickChangeToggle(bool isChange)
    {
        // Turning off writes nothing, so the saved choice is the last toggle switched on.
        if (isChange)
        {
            SkinManager.Instance.SaveChangeID(ID, SkinManager.Instance.modeIdKey);

        }
    }

    public void SetCurrentChangeModel()
    {
        // Setting isOn raises onValueChanged when the value changes, so this also saves ID through
        // OnClickChangeToggle.
        changeToggle.isOn = true;
    }
    /// <summary>
    /// 皮肤信息读取
    /// </summary>
    public void setMessage(PlaneDate date)
    {
        this.date = date;
        ID = date.ID;
        PriceShow.text = date.money.ToString();
        NewTipImage.SetActive(date.IsTip);
        LockBGBtn.gameObject.SetActive(date.IsLocked);
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved choice the entry with
        // ID 0 is selected.
        if (ID == PlayerPrefs.GetInt(SkinManager.Instance.modeIdKey) )
        {
            SetCurrentChangeModel();
           
        }
        if (date.IsLocked)
        {
            ModelShow.color = Color.black;
        }
        else
        {
            ModelShow.color = Color.white;
        }
        changeToggle.interactable = !date.IsLocked;
      
    }
}
