/*
 * Asset holding the pool definitions that PoolManager loads, along with task, plane, background
 * and trail data lists shown in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPoolList : ScriptableObject
{
    //  所有的对象池
    public List<GameObjectPool> poolList;

    [Header("任务")]
    public List<TaskInfo> TaskInfoList=new List<TaskInfo>();

    [Header("飞机")]
    public List<PlaneDate> planeList= new List<PlaneDate>();
    [Header("背景")]
    public List<BgDate> bgList = new List<BgDate>();
    [Header("拖尾")]
    public List<FerverDate> ferverList = new List<FerverDate>();
}
