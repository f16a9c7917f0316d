/*
 * Drives one background entry in the shop with the same flow as the trail item. setMessage fills
 * it from a BgDate and selects its toggle if it matches the saved background. Clicking the lock
 * overlay checks task progress or gold, then unlocks the entry through SkinManager once the shrink
 * animation ends. GameGold raises the "new" marker when the entry becomes affordable, and turning
 * the toggle on saves its ID under bgIdKey.
 */
#region Using Declarations
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class SkinPlayerBgItem : MonoBehaviour
{
	#region Private Serialized Fields

	#endregion
	#region Public Fields
	public int ID;
	public BgDate date = new BgDate();
	public SkinType SkinType;
	#endregion
	#region Private Fields

	// Buttons

	private Button lockBGBtn;

	// Gameobjects

	private Text priceShow;

	private Toggle changeToggle;

	// Animators

	// TextMesh Pros

	// Transforms
	private GameObject TipImage;
	#endregion
	/// <summary>
	/// For IDs up to 4 taskProgress is compared with date.money; for the rest, Gold
	/// is compared with the price. bgTipShow changes the marker only while the entry is still
	/// locked, and the New image then mirrors date.IsTip.
	/// </summary>
	public void GameGold(int taskProgress, int Gold)
	{
		if (ID <= 4)
		{
			if (taskProgress >= date.money)
			{
				SkinManager.Instance.bgTipShow(ID, true, true);
			}
			if (date.IsTip)
			{
				FightUI._skinType = SkinType;
			}
			TipsManager.Instance.FightUI.channelIsShow();
			NewTipImage.SetActive(date.IsTip);
		}
		else
		{
			if (Gold >= date.money)
			{
				SkinManager.Instance.bgTipShow(ID, true, true);
			}
			else
			{
				SkinManager.Instance.bgTipShow(ID, false, true);
			}
			if (date.IsTip)
			{
				FightUI._skinType = SkinType;
			}
			TipsManager.Instance.FightUI.channelIsShow();
			NewTipImage.SetActive(date.IsTip);
		}
	}
	#region Private Properties
	private Button LockBGBtn
	{
		get
		{
			if (lockBGBtn == null)
			{
				lockBGBtn = transform.Find("Locked").GetComponent<Button>();
			}
			return lockBGBtn;
		}
	}
	/// <summary>
	/// Fetches the Toggle lazily, so SetCurrentChangeBg works even when it is called before Awake.
	/// </summary>
	private Toggle ChangeToggle
	{
		get
		{
			if (changeToggle == null)
			{
				changeToggle = GetComponent<Toggle>();
			}
			return changeToggle;
		}
	}
	private GameObject NewTipImage
	{
		get
		{
			if (TipImage == null)
			{
				TipImage = transform.Find("New").gameObject;
			}
			return TipImage;
		}
	}
	private Text PriceShow
	{
		get
		{
			if (priceShow == null)
			{
				priceShow = LockBGBtn.transform.Find("Text").GetComponent<Text>();
			}
			return priceShow;
		}
	}
	#endregion
	#region MonoBehaviour

	private void Awake()
	{
		LockBGBtn.onClick.AddListener(OnClickLockBGBtn);
		// The ChangeToggle getter fills changeToggle here, and the next line reads that field
		// directly.
		ChangeToggle.onValueChanged.AddListener(OnClickChangeToggle);
		changeToggle.interactable = !date.IsLocked;
	}

	#endregion

	#region Public Methods

	public void SetLocked(bool isUnlocked = false)
	{
		LockBGBtn.gameObject.SetActive(!isUnlocked);
		NewTipImage.SetActive(!isUnlocked);
		TipsManager.Instance.FightUI.shopUpdate();
		TipsManager.Instance.FightUI.UpdateSkinPanleGoldShow();
      }
      #endregion

      #region Private Methods
      private void OnClickLockBGBtn()
      {
          // date.ID equals ID once setMessage has run. For task items, date.money is the progress
          // compared with TaskID0, e.g. money 2 with TaskID0 at 2 unlocks.
          if (date.ID <= 4)
          {
              if (PlayerPrefs.GetInt("TaskID0") - date.money >= 0)
              {
                  // Unlocking waits until the overlay's 0.2 s shrink has finished.
                  LockBGBtn.interactable = false;
                  LockBGBtn.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                  {
                      TipsManager.Instance.FightUI.OnClickLockedBtn(ID, SkinType,0);
                      // The marker is cleared before updateBgId, because bgTipShow only matches
                      // entries that are still locked.
                      SkinManager.Instance.bgTipShow(ID, false, true);
                      SkinManager.Instance.updateBgId(ID);
                      SetLocked(true);
                      // Reflects the unlock only if date is the record that updateBgId changed.
                      changeToggle.interactable = !date.IsLocked;
                  });
              }
              else
              {
                  if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
                  {

                      TipsManager.Instance.FightUI.TaskSkinTip(date.money.ToString(), TaskManager.Instance.useTaskInfo.useTaskInfoList[date.money - 1].ChinaTip, true);
                  }
                  else
                  {
                      TipsManager.Instance.FightUI.TaskSkinTip(date.money.ToString(), TaskManager.Instance.useTaskInfo.useTaskInfoList[date.money - 1].EnglishTip, true);
                  }
              }
          }
          else
          {

              if (GameManager.Gold - date.money >= 0)
              {
                  LockBGBtn.interactable = false;
                  LockBGBtn.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                  {
                      TipsManager.Instance.FightUI.OnClickLockedBtn(ID, SkinType, date.money);
                      SkinManager.Instance.bgTipShow(ID, false, true);
                      SkinManager.Instance.updateBgId(ID);
                      SetLocked(true);
                      changeToggle.interactable = !date.IsLocked;
                  });
              }
              else
              {
                  if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
                  {
                      // The shortfall is price minus gold, e.g. 5000 - 1200 gives 3800.
                      TipsManager.Instance.FightUI.tipVideoPanel("你拥有" + GameManager.Gold + "金币，还差" + (date.money - GameManager.Gold) + "看视频加200金币");
                  }
                  else
                  {
                      TipsManager.Instance.FightUI.tipVideoPanel("You have " + GameManager.Gold + " gold coins, " + (date.money - GameManager.Gold) + " short; watch a video for 200 gold coins");
                  }
              }
          }

      }

      private void OnClickChangeToggle(bool isChange)
      {
          // Only switching on saves, so the last background turned on is the saved choice.
          if (isChange)
          {
              SkinManager.Instance.SaveChangeID(ID, SkinManager.Instance.bgIdKey);
          }
      }

	public void SetCurrentChangeBg()
	{
		ChangeToggle.isOn = true;
	}

	public void setMessage(BgDate date)
	{
		this.date = date;
		ID = date.ID;
		if (ID <= 4)
		{
			PriceShow.text = "Locked";
		}
		else
		{
			// Priced backgrounds swap the overlay sprite and centre the price text; task ones keep
			// the default look with a fixed label.
			LockBGBtn.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/FeiJi_65");
			PriceShow.transform.localPosition = Vector3.zero;
			PriceShow.text = date.money.ToString();
		}
		NewTipImage.SetActive(date.IsTip);
		LockBGBtn.gameObject.SetActive(date.IsLocked);
		// Setting isOn triggers OnClickChangeToggle, which writes this same ID back to bgIdKey.
		if (ID == PlayerPrefs.GetInt(SkinManager.Instance.bgIdKey))
		{
			SetCurrentChangeBg();
		}
		changeToggle.interactable = !date.IsLocked;
	}
	#endregion
}
