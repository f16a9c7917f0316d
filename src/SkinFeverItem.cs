/*
 * Drives one trail-effect entry in the shop list. setMessage copies a FerverDate into the item and
 * shows either a task label (IDs up to 4) or a gold price on a lock overlay. It also turns the
 * item's toggle on if its ID is the saved choice. Clicking the overlay checks task progress or
 * gold, shrinks the overlay, then records the unlock through SkinManager and refreshes the shop.
 * GameGold raises the "new" marker once the item becomes affordable, and turning the toggle on
 * saves this ID as the chosen trail.
 */
#region Using Declarations
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
#endregion

public class SkinFeverItem : MonoBehaviour
{
	#region Private Serialized Fields

	#endregion

	#region Public Fields
	public int ID;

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
	/// <summary>
	/// Replaced by setMessage; until then it is a default record with IsLocked false.
	/// </summary>
	public FerverDate date = new FerverDate();

	#endregion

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
		changeToggle = GetComponent<Toggle>();
		LockBGBtn.onClick.AddListener(OnClickLockBGBtn);
		changeToggle.onValueChanged.AddListener(OnClickChangeToggle);
		// Awake normally runs before setMessage, so this reads the default record; setMessage sets
		// interactable again from the real one.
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
          // IDs up to 4 are task rewards: date.money holds the progress needed, compared with the
          // stored TaskID0 value. For example, money 3 with TaskID0 at 2 gives -1, so the tip for
          // task list entry 2 is shown.
          if (ID <= 4)
          {
              if (PlayerPrefs.GetInt("TaskID0") - date.money >= 0)
              {
                  // The unlock steps run only after the overlay has scaled to zero over 0.2 s, so
                  // state and UI change together when the animation ends.
                  LockBGBtn.interactable = false;
                  LockBGBtn.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                  {
                      TipsManager.Instance.FightUI.OnClickLockedBtn(ID, SkinType, 0);
                      // The marker is cleared before updateFerverId flips IsLocked, because
                      // ferverTipShow only touches entries whose IsLocked matches its last
                      // argument.
                      SkinManager.Instance.ferverTipShow(ID, false, true);
                      SkinManager.Instance.updateFerverId(ID);
                      SetLocked(true);
                      // The toggle becomes interactable only if this.date is the same object that
                      // updateFerverId changed; a separate copy would still read as locked.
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
                      // The gold branch passes the price as the third argument, where the task
                      // branch passes 0.
                      TipsManager.Instance.FightUI.OnClickLockedBtn(ID, SkinType, date.money);
                      SkinManager.Instance.ferverTipShow(ID, false, true);
                      SkinManager.Instance.updateFerverId(ID);
                      SetLocked(true);
                      changeToggle.interactable = !date.IsLocked;
                  });
              }
              else
              {
                  if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
                  {
                      // Shows the shortfall as price minus gold, e.g. 300 gold against a price of
                      // 1000 reports 700.
                      TipsManager.Instance.FightUI.tipVideoPanel("你拥有" + GameManager.Gold + "金币，还差" + (date.money - GameManager.Gold) + "看视频加200金币");
                  }
                  else
                  {
                      TipsManager.Instance.FightUI.tipVideoPanel("You have " + GameManager.Gold + " gold coins, " + (date.money - GameManager.Gold) + " short; watch a video for 200 gold coins");
                  }
              }
          }

      }
      /// <summary>
      /// taskProgress is compared with the price of task-gated items (ID up to 4) and gold with priced
      /// ones. ferverTipShow raises the marker (and for priced ones clears it while gold falls
      /// short) only while the item is locked, and the New image then mirrors date.IsTip, which
      /// shows that change only when date is the shared record.
      /// </summary>
      public void GameGold(int taskProgress, int gold)
      {
          if (ID <= 4)
          {
              if (taskProgress >= date.money)
              {
                  SkinManager.Instance.ferverTipShow(ID, true, true);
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
              if (gold >= date.money)
              {
                  SkinManager.Instance.ferverTipShow(ID, true, true);
              }
              else
              {
                  SkinManager.Instance.ferverTipShow(ID, false, true);
              }
              if (date.IsTip)
              {
                  FightUI._skinType = SkinType;
              }
              TipsManager.Instance.FightUI.channelIsShow();
              NewTipImage.SetActive(date.IsTip);
          }
      }

      private void OnClickChangeToggle(bool isChange)
      {
          // Only the toggle turning on writes the key, so the saved trail is the last one switched
          // on.
          if (isChange)
		{
              SkinManager.Instance.SaveChangeID(ID, SkinManager.Instance.ferverIdKey);
		}
	}
	public void SetCurrentChangeFever()
	{
		changeToggle.isOn = true;
	}

	public void setMessage(FerverDate date)
	{
		this.date = date;
		ID = date.ID;
		// Task items keep the default overlay with a fixed label; priced items swap the overlay
		// sprite and centre the price text.
		if (ID <= 4)
		{
			PriceShow.text = "Locked";
		}
		else
		{
			LockBGBtn.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/FeiJi_65");
			PriceShow.transform.localPosition = Vector3.zero;
			PriceShow.text = date.money.ToString();
		}
		NewTipImage.SetActive(date.IsTip);
		LockBGBtn.gameObject.SetActive(date.IsLocked);
		// Turning the toggle on fires OnClickChangeToggle, which writes this same ID back to
		// ferverIdKey.
		if (ID == PlayerPrefs.GetInt(SkinManager.Instance.ferverIdKey))
		{
			SetCurrentChangeFever();
		}
		changeToggle.interactable = !date.IsLocked;
	}
	#endregion
}
