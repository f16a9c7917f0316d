/*
 * Defines the records for planes, backgrounds and trails. Each has an ID, a money value used as
 * the gold price (or, for IDs up to 4, the task progress required), lock and "new" marker flags,
 * and a path. [Serializable] lets Unity serialize these records, and the Use* wrappers hold the
 * lists that LitJson writes to and reads back from PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlaneDate
{
	#region Public Fields
	[Header("飞机id")]
	public int ID;

	[Header("飞机价格")]
	public int money;

	[Header("是否解锁")]
	public bool IsLocked;

	[Header("是否提示")]
	public bool IsTip;

	[Header("加载路径")]
	public string path;
	#endregion
}
public class UsePlaneData
{
	public List<PlaneDate> usePlaneDateList = new List<PlaneDate>();
}


[Serializable]
public class BgDate
{
	#region Public Fields
	[Header("背景id")]
	public int ID;

	[Header("背景价格")]
	public int money;

	[Header("是否解锁")]
	public bool IsLocked;

	[Header("是否提示")]
	public bool IsTip;

	[Header("加载路径")]
	public string path;
	#endregion
}
public class UseBgDate
{
	public List<BgDate> useBgDateList = new List<BgDate>();
}

[Serializable]
public class FerverDate
{
	#region Public Fields
	[Header("拖尾id")]
	public int ID;

	[Header("拖尾价格")]
	public int money;

	[Header("是否解锁")]
	public bool IsLocked;

	[Header("是否提示")]
	public bool IsTip;

	[Header("加载路径")]
	public string path;
	#endregion
}
public class UseFerverDate
{
	public List<FerverDate> useFerverDateList = new List<FerverDate>();
}
