/*
 * Spawns and tracks pickups during play. In the Game state it adds a God pickup every 15 seconds
 * while fewer than four are tracked, placing it 50 units left or right of the player. CreatGold
 * drops gold 10 units from a point in a random direction. Pickups unregister themselves through
 * RemoveGod and RemoveGold, and EndGame hides everything tracked and resets the spawn state.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PropControl : MonoBehaviour
{
    private int godCount = 0;
    private float creatgodCountTime;
    private bool isFirstgod = true;
    private List<GameObject> godList = new List<GameObject>();

    private float maxCreatgodCountTime = 15;
    private int maxgodCount = 4;

    private List<GameObject> goldList = new List<GameObject>();

    void Update()
    {
        if (GameManager.PlayState == PlayState.Game)
        {
            // The timer runs only below the cap, so it pauses while four pickups are out and
            // resumes once one is collected.
            if (godCount < maxgodCount)
            {
                creatgodCountTime += Time.deltaTime;
                if (creatgodCountTime >= maxCreatgodCountTime)
                {
                    creatgodCountTime = 0;
                    // Both branches spawn the same way; the only difference is that the
                    // first-spawn flag is cleared.
                    if (isFirstgod)
                    {
                        isFirstgod = false;
                        CreatGod();
                    }
                    else
                    {
                        CreatGod();
                    }
                }
            }
        }
    }

    private void CreatGod()
    {
        godCount++;
        // The integer Random.Range excludes 2, so each side is chosen with equal chance.
        if (Random.Range(0, 2) == 0)
        {
            GameObject go = PoolManager.Instance.GetInst("God", TipsManager.Instance.PlayerTransform.position + new Vector3(50, 0, 0));
            godList.Add(go);
        }
        else
        {
            GameObject go = PoolManager.Instance.GetInst("God", TipsManager.Instance.PlayerTransform.position - new Vector3(50, 0, 0));
            godList.Add(go);
        }
    }

    public void RemoveGod(GameObject go)
    {
        if (godList.Contains(go))
        {
            // Only listed objects lower the count, so a repeated call for the same pickup changes
            // nothing.
            godCount--;
            godList.Remove(go);
        }
    }

    public void EndGame()
    {
        godCount = 0;
        isFirstgod = true;
        creatgodCountTime = 0;
        if (godList.Count > 0)
        {
            for (int i = 0; i < godList.Count; i++)
            {
                if (godList[i] != null)
                {
                    godList[i].SetActive(false);
                }
            }
            godList.Clear();
        }
        if (goldList.Count > 0)
        {
            for (int i = 0; i < goldList.Count; i++)
            {
                if (goldList[i] != null)
                {
                    goldList[i].SetActive(false);
                }
            }
            goldList.Clear();
        }
    }

    public void CreatGold(Vector3 pos)
    {
        // Random.Range(0, 361) gives whole degrees from 0 to 360, which rotate a 10-unit X offset
        // around the vertical axis.
        GameObject go = PoolManager.Instance.GetInst("Gold", pos + Quaternion.Euler(new Vector3(0, Random.Range(0, 361), 0)) * new Vector3(10, 0, 0));
        goldList.Add(go);
    }

    public void RemoveGold(GameObject go)
    {
        if (goldList.Contains(go))
        {
            goldList.Remove(go);
        }
    }
}
