/*
 * Lazily created singleton that loads the GameObjectPool asset from Resources on first access and
 * indexes its pools by name. GetInst and InitPrefab forward to the named pool; an unknown name
 * makes GetInst return null and InitPrefab do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager
{
    private static PoolManager _instance;

    //  根据对象池的名字添加到字典
    private Dictionary<string, GameObjectPool> poolDict;

    private PoolManager()
    {
        //  初始化对象池源数据
        GameObjectPoolList poolCfg = Resources.Load<GameObjectPoolList>("GameObjectPool");
        poolDict = new Dictionary<string, GameObjectPool>();
        for (int i = 0; i < poolCfg.poolList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so the pool names in the asset must be
            // unique.
            poolDict.Add(poolCfg.poolList[i].name, poolCfg.poolList[i]);
        }
    }

    public static PoolManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PoolManager();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Has no body; a call through Instance only forces the asset load to happen.
    /// </summary>
    public void Init()
    {

    }

    //  获取对象池内物体
    public GameObject GetInst(string poolName, Vector3 pos)
    {
        GameObjectPool pool;
        if (poolDict.TryGetValue(poolName, out pool))
        {
            return pool.GetInst(pos);
        }
        return null;
    }

    public void InitPrefab(string poolName, int count)
    {
        GameObjectPool pool;
        if (poolDict.TryGetValue(poolName, out pool))
        {
            pool.InitPrefab(count);
        }
    }
}
