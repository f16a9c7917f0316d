/*
 * Flies one homing projectile toward the player and ends it by hit or by lifetime. In Game or
 * NewGame each frame turns it toward the player and moves it forward, easing speed from the
 * starting to the cruise value. Its last 5 s of life make it flash. At expiry, or on hitting the
 * player or another projectile, UpdateDeadShow plays the death effect, removes it from GameManager
 * and hides it 1.5 s later. OnEnable resets per-flight state so a hidden instance can fly again.
 */
using UnityEngine;
using DG.Tweening;

public class Missile : MonoBehaviour {

    private MissileInfo info;

    public int ID = 1;

    private GameObject effDeadNormal;
    private GameObject effDeadSuper;
    private GameObject model;
    private GameObject effTrailing;
    private GameObject effsuperTrailing;

    public float moveSpeed;
    private float activeTime;

    private bool isDead;
    private bool canMove = true;

    private SphereCollider missileCollider;

    private Renderer PowerCannonball;
    private bool isPowerCannonball = false;
    private float PowerTime = 0;

    float endTime = 0.1f;

	void Awake () {
        tag = "Missile";
        PowerCannonball = GetComponentInChildren<MeshRenderer>();

        effDeadNormal = transform.Find("Eff_DeadNormal").gameObject;
        effDeadSuper = transform.Find("Eff_DeadSuper").gameObject;
        model = transform.Find("Model").gameObject;
        effTrailing = transform.Find("Eff_Trailing").gameObject;
        effsuperTrailing = transform.Find("Eff_SuperTrailing").gameObject;
        missileCollider = GetComponent<SphereCollider>();
        // info is read once here, so ID must already hold its prefab value when Awake runs.
        GetMissileInfo();
    }

    void OnEnable()
    {
        // Resets every per-flight field for re-activation; Unity runs Awake before the first
        // OnEnable, so info is already set here.
        transform.eulerAngles = Vector3.zero;
        moveSpeed = info.MoveStartSpeed;
        canMove = true;
        isDead = false;
        if (effDeadNormal != null)
        {
           effDeadNormal.SetActive(false);
        }

        if (effDeadSuper != null)
        {
            effDeadSuper.SetActive(false);
        }

        if(model != null)
        {
            model.SetActive(true);
        }

        if (effTrailing != null)
        {
            Invoke("EffShow", 0.2f);
        }

        if(missileCollider != null)
        {
            missileCollider.enabled = true;
        }
        activeTime = 0;
        PowerTime = 0;
        isPowerCannonball = false;
    }

    void EffShow()
    {
        effTrailing.SetActive(true);
    }
	void Update () {
        

        if (GameManager.PlayState == PlayState.Game || GameManager.PlayState == PlayState.NewGame)
        {
            if (canMove)
            {
                if (TipsManager.Instance.PlayerManager.isCurrentSuper)
                {
                    // While the player is invincible, speed is held at the starting value.
                    // Otherwise it eases toward cruise exponentially: for type 1 at 60 fps each
                    // frame closes 0.75/60 of the gap, so 48 first becomes 47.875.
                    moveSpeed = info.MoveStartSpeed;
                }
                else
                {
                    if(moveSpeed != info.Speed)
                    {
                        moveSpeed = Mathf.Lerp(moveSpeed, info.Speed, Time.deltaTime * info.MoveNormalSpeedTime);
                    }
                }

                // RotateSpeed is the DOLookAt tween duration; a new tween toward the player's
                // current position starts every frame.
                transform.DOLookAt(TipsManager.Instance.PlayerTransform.position, info.RotateSpeed);
                transform.position += transform.forward * moveSpeed * Time.deltaTime;
            }
        }
        else if(GameManager.PlayState != PlayState.GameWait)
        {
            //接住镖 由于会继续轮询，让其消失
            if(activeTime < info.MaxActiveTimer - endTime)
            {
                // The lifetime is pulled to within endTime of expiry, so the expiry branch below
                // ends it, with scoring, on a following frame.
                activeTime = info.MaxActiveTimer - endTime;
            }

            transform.Translate(Vector3.forward * Time.deltaTime);
        }
        else if(GameManager.PlayState == PlayState.GameWait)
        {
            // In GameWait it keeps flying straight at its current speed without steering.
            transform.position += transform.forward * moveSpeed * Time.deltaTime;
        }

       

        if (!isDead)
        {
            activeTime += Time.deltaTime;
            // Flashing starts in the last 5 s, for example at 10 s for type 1's 15 s lifetime. At
            // full lifetime it plays the death effect, scores and shows a popup.
            if (activeTime >= info.MaxActiveTimer - 5f)
            {
                isPowerCannonball = true;
               
                if (activeTime >= info.MaxActiveTimer)
                {
                    UpdateDeadShow(TipsManager.Instance.PlayerManager.isCurrentSuper);
                    UpdateScore();
                    TipsManager.Instance.MissilManager.UpdateScoreShow(transform , info.Score);
                    isPowerCannonball = false;
                    isDead = true;
                }
            }
        }

        if(isPowerCannonball)
        {
            PowerTime += Time.deltaTime;
            // Pulses every 0.6 s: OnPower sets _Power to 1 and OffPower clears it 0.3 s later.
            if(PowerTime >= 0.6f)
            {
                OnPower();
                PowerTime = 0;
            }
        }
	}
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (TipsManager.Instance.PlayerManager.isStartSuper)
            {
                TaskManager.Instance.currentMissileCount += 1;
                print(TaskManager.Instance.currentMissileCount);
            }

            if (GameManager.PlayState == PlayState.Game)
            {
                // An invincible player banks the score. Otherwise the god flag absorbs one hit and
                // is cleared; without it, ScreenShot runs only when isSuperTimer is below 0.8.
                if (TipsManager.Instance.PlayerManager.isCurrentSuper)
                {
                    TipsManager.Instance.PlayerManager.UpdateSuperCount(transform, info.Score);
                }
                else
                {
                    if (!TipsManager.Instance.PlayerManager.isGod)
                    {
						if (TipsManager.Instance.PlayerManager.isSuperTimer < 0.8f)
						{
							TipsManager.Instance.SceneContentChange.ScreenShot();
						}

                    }
                    else
                    {
                        TipsManager.Instance.PlayerManager.isGod = false;
                    }
                }
            }
            UpdateDeadShow(TipsManager.Instance.PlayerManager.isCurrentSuper);
        }

        if (collision.gameObject.tag == "Missile")
        {
            if (TipsManager.Instance.PlayerManager.isStartSuper)
            {
                TaskManager.Instance.currentMissileCount += 1;
                Debug.Log(TaskManager.Instance.currentMissileCount);
            }

            // A hit on another projectile scores, feeds the paired popup in MissilManager and
            // drops gold at the impact point.
            UpdateScore();
            TipsManager.Instance.MissilManager.UpdateMissileScoreShow(transform, info.Score);
            TipsManager.Instance.MissilManager.CreatGold(transform.position);
            UpdateDeadShow(TipsManager.Instance.PlayerManager.isCurrentSuper);
        }       
    }

    // 击中之后
    private void UpdateDeadShow(bool isSuper = false)
    {
        // Disables movement, collision and the lifetime count at once so no second hit or expiry
        // is processed; the object is hidden 1.5 s later so the death effect can play.
        canMove = false;
        isDead = true;
        missileCollider.enabled = false;
        effDeadNormal.SetActive(!isSuper);
        effDeadSuper.SetActive(isSuper);
        model.SetActive(false);
        effTrailing.SetActive(false);
        Invoke("SetActive", 1.5f);
        GameManager.Instance.RemoveMissile(gameObject , ID);
    }

    private void SetActive()
    {
        gameObject.SetActive(false);
    }

    private void UpdateScore()
    {
        // Scores only in Game state; an invincible player gets the points in the super count
        // instead.
        if(GameManager.PlayState == PlayState.Game)
        {
            TipsManager.Instance.FightUI.SetBGShow();
            if (TipsManager.Instance.PlayerManager.isCurrentSuper)
            {
                TipsManager.Instance.PlayerManager.UpdateSuperCount(transform, info.Score);
            }
            else
            {
                GameManager.Instance.UpdateScore(info.Score);
            }
        }
    }

    private void OnPower()
    {
        PowerCannonball.material.SetFloat("_Power", 1f);
        Invoke("OffPower", 0.3f);
    }

    private void OffPower()
    {
        PowerCannonball.material.SetFloat("_Power", 0);
    }

    // 成为霸体状态之后直接增加镖过
    public void SuperCollider()
    {
        // Banks the score and always shows the super death effect.
        TipsManager.Instance.PlayerManager.UpdateSuperCount(transform, info.Score);
        UpdateDeadShow(true);
    }

    public void SetDead()
    {
        // Makes the next Update expire it through the scoring path, unless it is already dead.
        activeTime = info.MaxActiveTimer;
    }

    private void GetMissileInfo()
    {
        info = TipsManager.Instance.MissilManager.GetMissileInfo(ID);
    }


}
