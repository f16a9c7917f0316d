/*
 * Spawns projectiles, tracks how many projectile types are unlocked and shows score popups. While
 * in Game or NewGame, Update spawns one projectile per interval. Normally it appears at the
 * player's createPoints; during the invincible window opened by SetScaleTime(true, t) it appears
 * on a ring around the player. UpdateTime resets the type progression. Missile instances read the
 * per-type MissileInfo table through GetMissileInfo.
 */
using UnityEngine;

public class MissilManager : MonoBehaviour {

    private float creatTimer;
    public float creatTime = 2f;
    public float scaleCreatTime = 0.3f;
    private float currentCreatScale = 1f;

    private float creatAllTime;

    [HideInInspector]
    public int currentCreatTypeCount = 1;
    public int maxCreatTypeCount = 3; 
    private bool isLess = true;
    private float moreTypeCountTime =  0;

    private int missileCount = 0;
    private int missileCountScore = 0;
    public int lenth = 50;
    
    private MissileInfo[] missileInfos = new MissileInfo[3];

    //Super
    private bool isSuper = false;
    private float superTime;
    private float maxSuperTime;
    public float superTimeEndTime = 0.5f;

	void Awake () {

        // Filled first, because Missile.Awake reads this table through GetMissileInfo, so it must
        // be set before any projectile exists.
        SetMissileInfo();
        GameEnableCreatMissile();
	}

	void Update () {

        if (GameManager.PlayState == PlayState.Game || GameManager.PlayState == PlayState.NewGame)
        {
            creatTimer += Time.deltaTime;
            // Interval is creatTime scaled by currentCreatScale, e.g. 2 s normally and 2 * 0.3 = 0.6
            // s in invincible mode; no spawn while 20 projectiles exist.
            if (creatTimer > creatTime * currentCreatScale && GameManager.Instance.missileList.Count < 20)
            {
                creatTimer = 0;
                if (!isSuper)
                {
                    CreatMissile();//生成镖
                }
                else
                {
                    CreatSuperMissile();
                }
            }


            // 导弹种类
            if (isLess)
            {
                creatAllTime += Time.deltaTime;
                // The threshold grows with the count: 1 becomes 2 at 10 s, 2 becomes 3 at 20 s and
                // 3 becomes 4 at 30 s. Reaching 4 switches to the score phase; a lower
                // maxCreatTypeCount caps the count and keeps this phase running.
                if (creatAllTime >= currentCreatTypeCount * 10) //每10s加一种镖
                {
                    if (currentCreatTypeCount < 4 && currentCreatTypeCount < maxCreatTypeCount)
                    {
                        currentCreatTypeCount += 1;
                        if (currentCreatTypeCount >= 4)
                        {
                            isLess = false;
                        }
                    }
                }
            }
            else
            {
                if (GameManager.PlayScore >= 10000 && currentCreatTypeCount < maxCreatTypeCount)
                {
                    moreTypeCountTime += Time.deltaTime;
                    // moreTypeCountTime is not cleared between steps, so thresholds are
                    // cumulative: 4 becomes 5 after 5 s above 10000 points, and 5 becomes 6 at 10
                    // s.
                    if (moreTypeCountTime >= (currentCreatTypeCount - 3) * 5)//大于10000后 每增加一种导弹，间隔增加5秒
                    {
                        currentCreatTypeCount += 1;
                    }
                }
            }
        }


        //霸体相关
        if (isSuper)
        {
            // The invincible countdown runs in every play state, and ending it restores the normal
            // spawn interval.
            superTime += Time.deltaTime;
            if(superTime >= maxSuperTime)
            {
                superTime = 0;
                isSuper = false;
                currentCreatScale = 1f;
            }
        }

    }

    //生成镖
    public void CreatMissile()
    {
        GameManager.Instance.AddMissile(TipsManager.Instance.PlayerManager.createPoints.position);
    }

    // 霸体状态
    public void CreatSuperMissile()
    {
        // Rotates Vector3.right by a random whole angle from 0 to 360 degrees about Y and scales
        // it by lenth, placing the projectile on a horizontal circle of that radius around the
        // player.
        GameManager.Instance.AddMissile(Quaternion.Euler(Vector3.up * Random.Range(0, 361)) * Vector3.right * lenth + TipsManager.Instance.PlayerTransform.position);
    }

    public void UpdateTime()
    {
        creatAllTime = 0;
        currentCreatTypeCount = 1;
        SetScaleTime(false);
        isLess = true;
        moreTypeCountTime = 0;
    }

    // 设置镖生成时间
    // <param name="isScale">是否延般生成时间</param>
    // <param name="time">延迟时间</param>
    public void SetScaleTime(bool isScale = false, float time = 0)
    {
        if (isScale)
        {
            isSuper = true;
            currentCreatScale = scaleCreatTime;
            // The fast window ends superTimeEndTime early: time 5 gives 4.5 s, and a time of 0.5
            // or less ends it on the next frame.
            maxSuperTime = time - superTimeEndTime;
            superTime = 0;
        }
        else
        {
            currentCreatScale = 1f;
        }
    }

    // 更新奖励(单独奖励)
    public void UpdateScoreShow(Transform pos ,int score)
    {
       if(GameManager.PlayState == PlayState.Game)
       {
            // Converts the world position to screen pixels through the viewport, then uses them as
            // the popup's local position under the canvas panel.
            Vector3 viewportPos = Camera.main.WorldToViewportPoint(pos.position);
            Vector3 screenPos = Camera.main.ViewportToScreenPoint(viewportPos);
            GameObject go = PoolManager.Instance.GetInst("AddScoreShow", screenPos);
            go.transform.SetParent(GameObject.Find("Canvas/s_pos_panel").transform);
            go.transform.localPosition = new Vector3(screenPos.x, screenPos.y , screenPos.z);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<MissileScoreShow>().ScoreText.text = "+" + score;
       }
    }

    public void CreatGold(Vector3 pos)
    {
        TipsManager.Instance.PropControl.CreatGold(pos);
    }

    public void UpdateMissileScoreShow(Transform pos, int score)
    {
        // Batches calls in pairs: the second call shows one popup with both scores summed, for
        // example 2 + 2 shows +4, then the counters reset.
        missileCount++;
        missileCountScore += score;

        if(missileCount >= 2)
        {
            UpdateScoreShow(pos, missileCountScore);
            missileCount = 0;
            missileCountScore = 0;
        }
    }


    // 对象池
    #region

    private void GameEnableCreatMissile()
    {
        PoolManager.Instance.InitPrefab("001", 7);
    }
    #endregion
    //set
    public void SetMissileInfo()
    {
        // Argument order is cruise speed, score, easing rate, starting speed, DOLookAt duration
        // and lifetime in seconds.
        missileInfos[0] = new MissileInfo(38, 2, 0.75f, 48, 1.4f, 15);
        missileInfos[1] = new MissileInfo(45, 2, 1.3f, 49, 1.3f, 13);
        missileInfos[2] = new MissileInfo(49, 4, 1.2f, 49, 1.65f, 10);
    }
    public MissileInfo GetMissileInfo(int id)
    {
        // ids are 1-based, so only 1 to 3 are valid; any other id throws IndexOutOfRangeException.
        return missileInfos[id - 1];
    }


    public void ChangeMaxMissilType()
    {
        // Jumps straight to the maximum type count but never lowers it.
        if(currentCreatTypeCount < maxCreatTypeCount)
        {
            currentCreatTypeCount = maxCreatTypeCount;
        }
    }
}
