/*
 * Keeps a capped list of instances of one prefab and reuses inactive ones before making new ones.
 * GetInst first drops entries whose objects were destroyed. It then reactivates the first inactive
 * instance near the given position; failing that, it instantiates a new one. InitPrefab fills the
 * list ahead of time with inactive copies.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameObjectPool
{ 
    //  物体池的名字
    public string name;
    //  物体
    [SerializeField]
    private GameObject prefab;
    //  物体池最大数量
    [SerializeField]
    private int maxAmount;

    private List<int> goIDList;

    //  缓存池子
    [NonSerialized]
    private List<GameObject> goList = new List<GameObject>();

    //  获取物体池内的物体
    public GameObject GetInst(Vector3 pos)
    {
        goIDList = new List<int>();

        for (int i = 0; i < goList.Count; i++)
        {
            if (goList[i] == null)
            {
                goIDList.Add(i);
            }
        }

        // Indices are removed from highest to lowest, so each removal leaves the smaller indices
        // still waiting pointing at the same items.
        for (int i = goIDList.Count - 1; i >= 0; i--)
        {
                goList.RemoveAt(goIDList[i]);
        }

        for (int i = 0; i < goList.Count; i++)
        {
            if (!goList[i].activeInHierarchy)
            {
          
                    // Unity's integer Random.Range excludes its upper bound, so a reused object
                    // gets a whole-number X offset from -15 to 14, while a new one below gets -5
                    // to 4.
                    goList[i].transform.position= new Vector3((pos.x + UnityEngine.Random.Range(-15, 15)), pos.y, pos.z);
                goList[i].SetActive(true);
                return goList[i];
            }
        }
        // Reached only when no inactive instance is left; at the cap the oldest entry is destroyed
        // and removed, whether or not it is active, before a new one is added.
        if (goList.Count >= maxAmount)
        {
            UnityEngine.Object.Destroy(goList[0]);
            goList.RemoveAt(0);
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab, new Vector3(pos.x + UnityEngine.Random.Range(-5, 5), pos.y, pos.z), Quaternion.identity);
        goList.Add(go);

        return go;
    }

    public void InitPrefab(int count)
    {
        for (int i = 0; i < count; i++)
        {
           GameObject go = GameObject.Instantiate(prefab);
            goList.Add(go);
            go.SetActive(false);
        }
    }
}
