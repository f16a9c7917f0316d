/*
 * Holds the shop's saved state as a lazily created singleton. The constructor seeds default
 * selection IDs in PlayerPrefs, and Init fills dictionaries and per-kind lists from the
 * GameObjectPool resource. Those lists are written as JSON when no save exists, and the saved JSON
 * is then read back over them. Item scripts call the update*Id, *TipShow and SaveChangeID methods,
 * which change the in-memory lists and persist them at once, and shopButtonTip reports whether any
 * marker is set. The class also swaps the player model instance when the selected model changes
 * and runs the seven-day sign-in model award.
 */
#region Using Declarations
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
#endregion

public class SkinManager
{
	#region Public Static Fields
	private static SkinManager _instance;
	#endregion

	#region Private Fields

	// Components

	#endregion

	#region Private Fields

	#endregion

	#region Private Serialized Fields
	private SkinFeverItem[] skinFeverItems;
	private SkinPlayerModelItem[] skinModelItems;
	private SkinPlayerBgItem[] skinBgItems;
	#endregion
	#region Public Fields
	/// <summary>
	/// Built from the resource records in Init. After ReadPlane, the usePlane list holds objects
	/// LitJson created, so unlock and marker changes land in usePlane, not in this dictionary; the
	/// same holds for backgrounds and trails.
	/// </summary>
	public Dictionary<int, PlaneDate> planeDateDic = new Dictionary<int, PlaneDate>();
	public UsePlaneData usePlane = new UsePlaneData();
	/// <summary>
	/// These strings are the PlayerPrefs keys; changing any value orphans the data already saved
	/// under it.
	/// </summary>
	public string usePlaneKey = "usePlaneKey";

	public Dictionary<int, BgDate> bgDateDic = new Dictionary<int, BgDate>();
	public UseBgDate useBg = new UseBgDate();
	public string useBgKey = "useBgKey";

	public Dictionary<int, FerverDate> ferverDateDic = new Dictionary<int, FerverDate>();
	public UseFerverDate useFerver = new UseFerverDate();
	public string useFerverKey = "useFerverKey";
	public string modeIdKey = "modeIdKey";
	public string ferverIdKey = "ferverIdKey";
	public string bgIdKey = "bgIdkey";
	public int ChangeModelID = 1;
	public int ChangeFeverID = 1;
	public int ChangeBgID = 1;

	public int[] SkinFeverPrice = new int[] { 1000, 1111, 2222, 3333, 5555, 7777, 9999, 9999, 9999, 9999, 9999, 9999, 9999 };

	private int[] SkinFeverLocked = new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

	public string SkinFeverSaveLocked = string.Empty;

	public int[] SkinModelPrice = new int[] { 1, 1111, 3333, 5555, 7777, 9999, 9999, 99999, 99999 };

	private int[] SkinModelLocked = new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 1 };

	public string SkinModelSaveLocked = string.Empty;


	private List<int> lockedModelIndexes = new List<int>();

	public int[] SkinBgPrice = new int[] { 10, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000 };

	private int[] SkinBgLocked = new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

	public string SkinBgSaveLocked = string.Empty;

	private int LastChangeModelID = 1;
	#endregion

	public SkinManager()
	{
		// Each selection key defaults to 1 on first run, so the reads below always find a stored
		// value.
		if (!PlayerPrefs.HasKey(ferverIdKey))
		{
			PlayerPrefs.SetInt(ferverIdKey, 1);
		}
		if (!PlayerPrefs.HasKey(modeIdKey))
		{
			PlayerPrefs.SetInt(modeIdKey, 1);
		}
		if (!PlayerPrefs.HasKey(bgIdKey))
		{
			PlayerPrefs.SetInt(bgIdKey, 1);
		}
		ChangeFeverID = PlayerPrefs.GetInt(ferverIdKey);
		ChangeModelID = PlayerPrefs.GetInt(modeIdKey);
		// Only the model ID gets this guard: a stored 0 is read as 1.
		ChangeModelID = ChangeModelID == 0 ? 1 : ChangeModelID;
		ChangeBgID = PlayerPrefs.GetInt(bgIdKey);
		// Init must run before the save calls below, so a first-run save writes the full default
		// lists rather than empty ones.
		Init();
		if (!PlayerPrefs.HasKey(usePlaneKey))
		{
			savePlane();
		}
		if (!PlayerPrefs.HasKey(useBgKey))
		{
			saveBg();
		}
		if (!PlayerPrefs.HasKey(useFerverKey))
		{
			saveFerver();
		}
		// Reading replaces the Init-built lists with deserialized objects, so saved unlock and
		// marker flags take precedence over the resource defaults.
		ReadPlane();
		ReadBg();
		ReadFerver();
	}
	#region Public Properties
	public static SkinManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SkinManager();
			}

			return _instance;
		}
	}

	#endregion
	#region Public Methods
	/// <summary>
	/// Dictionary.Add throws on a repeated ID, so both a duplicate ID in the resource and a second
	/// call to Init fail.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < Resources.Load<GameObjectPoolList>("GameObjectPool").planeList.Count; i++)
		{
			PlaneDate planeDate = Resources.Load<GameObjectPoolList>("GameObjectPool").planeList[i];
			planeDateDic.Add(planeDate.ID, planeDate);
		}
		for (int i = 0; i < planeDateDic.Count; i++)
		{
			usePlane.usePlaneDateList.Add(planeDateDic.ElementAt(i).Value);
		}

		for (int i = 0; i < Resources.Load<GameObjectPoolList>("GameObjectPool").bgList.Count; i++)
		{
			BgDate bgDate = Resources.Load<GameObjectPoolList>("GameObjectPool").bgList[i];
			bgDateDic.Add(bgDate.ID, bgDate);
		}
		for (int i = 0; i < bgDateDic.Count; i++)
		{
			useBg.useBgDateList.Add(bgDateDic.ElementAt(i).Value);
		}

		for (int i = 0; i < Resources.Load<GameObjectPoolList>("GameObjectPool").ferverList.Count; i++)
		{
			FerverDate ferverDate = Resources.Load<GameObjectPoolList>("GameObjectPool").ferverList[i];
			ferverDateDic.Add(ferverDate.ID, ferverDate);
		}
		for (int i = 0; i < ferverDateDic.Count; i++)
		{
			useFerver.useFerverDateList.Add(ferverDateDic.ElementAt(i).Value);
		}
	}
	public void savePlane()
	{
		string msg = JsonMapper.ToJson(usePlane);
		if (msg != string.Empty)
		{
			PlayerPrefs.SetString(usePlaneKey, msg);
		}
	}
	public void saveBg()
	{
		string msg = JsonMapper.ToJson(useBg);
		if (msg != string.Empty)
		{
			PlayerPrefs.SetString(useBgKey, msg);
		}
	}
	public void saveFerver()
	{
		string msg = JsonMapper.ToJson(useFerver);
		if (msg != string.Empty)
		{
			PlayerPrefs.SetString(useFerverKey, msg);
		}
	}
	public void ReadPlane()
	{
		string msg = PlayerPrefs.GetString(usePlaneKey);
		// GetString returns an empty string for a missing key, and in that case the list built by
		// Init is kept.
		if (msg != string.Empty)
		{
			usePlane = JsonMapper.ToObject<UsePlaneData>(msg);
		}
	}
	public void ReadBg()
	{
		string msg = PlayerPrefs.GetString(useBgKey);
		if (msg != string.Empty)
		{
			useBg = JsonMapper.ToObject<UseBgDate>(msg);
		}
	}
	public void ReadFerver()
	{
		string msg = PlayerPrefs.GetString(useFerverKey);
		if (msg != string.Empty)
		{
			useFerver = JsonMapper.ToObject<UseFerverDate>(msg);
		}
	}

	public void updatePlaneId(int id)
	{
		// Scans the whole list and saves once per match, so every entry with this ID is unlocked.
		for (int i = 0; i < usePlane.usePlaneDateList.Count; i++)
		{
			PlaneDate date = usePlane.usePlaneDateList[i];
			if (date.ID == id)
			{
				date.IsLocked = false;
				savePlane();
			}

		}
	}

	public void updateFerverId(int id)
	{
		for (int i = 0; i < useFerver.useFerverDateList.Count; i++)
		{
			FerverDate date = useFerver.useFerverDateList[i];
			if (date.ID == id)
			{
				date.IsLocked = false;
				saveFerver();
			}

		}
	}

	public void updateBgId(int id)
	{
		for (int i = 0; i < useBg.useBgDateList.Count; i++)
		{
			BgDate date = useBg.useBgDateList[i];
			if (date.ID == id)
			{
				date.IsLocked = false;
				saveBg();
			}
		}
	}

	public void planeTipShow(int id, bool show, bool locked)
	{
		for (int i = 0; i < usePlane.usePlaneDateList.Count; i++)
		{
			PlaneDate date = usePlane.usePlaneDateList[i];
			// Only entries whose IsLocked equals locked change. For example, planeTipShow(3, true,
			// true) marks plane 3 only while it is still locked and does nothing once it is
			// unlocked.
			if (date.ID == id && date.IsLocked == locked)
			{
				date.IsTip = show;
				savePlane();
			}

		}
	}

	public void ferverTipShow(int id, bool show, bool locked)
	{
		for (int i = 0; i < useFerver.useFerverDateList.Count; i++)
		{
			FerverDate date = useFerver.useFerverDateList[i];
			if (date.ID == id && date.IsLocked == locked)
			{
				date.IsTip = show;
				saveFerver();
			}

		}
	}

	public void bgTipShow(int id, bool show, bool locked)
	{
		for (int i = 0; i < useBg.useBgDateList.Count; i++)
		{
			BgDate date = useBg.useBgDateList[i];
			if (date.ID == id && date.IsLocked == locked)
			{
				date.IsTip = show;
				saveBg();
			}

		}
	}

	public int BgIDShow()
    {
        // Re-reads the key so the cached field follows selections saved by item toggles.
        ChangeBgID = PlayerPrefs.GetInt(bgIdKey);
        return ChangeBgID;
    }

    public int ferverIdShow()
    {
        ChangeFeverID = PlayerPrefs.GetInt(ferverIdKey);
        return ChangeFeverID;
    }

    /// <summary>
    /// Returns at the first marker found, checking planes, then trails, then backgrounds; it
    /// returns false only when no entry in any list has IsTip.
    /// </summary>
    public bool shopButtonTip()
	{
		for (int i = 0; i < usePlane.usePlaneDateList.Count; i++)
		{
			PlaneDate date = usePlane.usePlaneDateList[i];
			if (date.IsTip)
			{
				return true;
			}
		}
		for (int i = 0; i < useFerver.useFerverDateList.Count; i++)
		{
			FerverDate date = useFerver.useFerverDateList[i];
			if (date.IsTip)
			{
				return true;
			}
		}
		for (int i = 0; i < useBg.useBgDateList.Count; i++)
		{
			BgDate date = useBg.useBgDateList[i];
			if (date.IsTip)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// SaveLockedID and SaveChangeID both store the id as the current selection under the given
	/// key.
	/// </summary>
	public void SaveLockedID(int id, string key)
	{
		PlayerPrefs.SetInt(key, id);
	}

	public void SaveChangeID(int id, string key)
	{
		PlayerPrefs.SetInt(key, id);
	}
	private GameObject LastPlayer;
	public void SetModelID()
	{
		// The pool name follows the selected ID, e.g. 3 gives Player_3; the instance is kept so
		// SkinModelChangeModel can destroy it later.
		LastPlayer = PoolManager.Instance.GetInst("Player_" + ChangeModelID, Vector3.zero);
	}
	public void SkinModelChangeModel()
	{
		if (!PlayerPrefs.HasKey("lastModelId"))
		{
			PlayerPrefs.SetInt("lastModelId", 1);
		}
		LastChangeModelID = PlayerPrefs.GetInt("lastModelId");
		Debug.Log(LastChangeModelID);
		Debug.Log(PlayerPrefs.GetInt(modeIdKey) + "=======");
		// Acts only when the saved selection differs from the last model shown. It then records
		// the new one, so later calls do nothing until the selection changes again.
		if (LastChangeModelID != PlayerPrefs.GetInt(modeIdKey))
		{
			// LastPlayer is null when SetModelID has not run in this session, and then nothing is
			// destroyed.
			if (LastPlayer != null)
			{
				GameObject.Destroy(LastPlayer);
			}
			Debug.Log("替换了");
			ChangeModelID = PlayerPrefs.GetInt(modeIdKey);
			SetModelID();
			Debug.Log("错误");
			TipsManager.Instance.PlayerManager.showPlayer();
			LastChangeModelID = ChangeModelID;
			PlayerPrefs.SetInt("lastModelId", LastChangeModelID);
		}
	}

	/// <summary>
	/// 七日签到皮肤
	/// </summary>
	public void SingInSevenMoreModel()
	{
		// Collects list positions, not IDs, from index 7 onward for entries that are still locked;
		// the award is offered only when at least one is found.
		lockedModelIndexes = new List<int>();
		for (int i = 7; i < usePlane.usePlaneDateList.Count; i++)
		{
			if (usePlane.usePlaneDateList[i].IsLocked)
			{
				lockedModelIndexes.Add(i);
			}
		}
		UpdateSevenDayAward();
	}

	public void UpdateSevenDayAward()
	{
		TipsManager.Instance.SingInManager.SetSevenDayAward((lockedModelIndexes.Count>0));
	}

	public void SingInSevenSkinLocked()
	{
		if (lockedModelIndexes.Count > 0)
		{
			// Random.Range with int bounds excludes the maximum, so every position is reachable.
			// For example, with {7, 8} and a roll of 1, index 8 is changed and 9 is passed to the
			// effect.
			int index = lockedModelIndexes[Random.Range(0, lockedModelIndexes.Count)];
			usePlane.usePlaneDateList[index].IsLocked = false;
			savePlane();
			TipsManager.Instance.SingInManager.PlaySevenAwardEffShow(index + 1);
			// Remove drops the entry by value, so the same index cannot be drawn again until the
			// list is rebuilt.
			lockedModelIndexes.Remove(index);
		}
	}

	public void OnClickLockedBtn(int id, SkinType skinType, bool isSave = true)
	{
		// Writes the id to the selection key for the given skin kind; with isSave false, or any
		// other SkinType, nothing is stored.
		switch (skinType)
		{
			case SkinType.SkinModel:
				{
					if (isSave)
					{
						SaveLockedID(id, modeIdKey);
					}

					break;
				}
			case SkinType.SkinFever:
				{
					if (isSave)
					{
						SaveLockedID(id, ferverIdKey);
					}

					break;
				}
			case SkinType.SkinSceneBG:
				{
					if (isSave)
					{
						SaveLockedID(id, bgIdKey);
					}

					break;
				}
		}

	}
	#endregion
}
