/*
 * Holds one projectile type's fixed tuning: cruise speed, points, rate of easing toward cruise,
 * starting speed, DOLookAt duration and lifetime in seconds.
 */
using UnityEngine;

public class MissileInfo{

    public float Speed { set; get;}
    public int Score { set; get; }
    public float MoveNormalSpeedTime { set; get; }
    public float MoveStartSpeed { set; get; }
    public float RotateSpeed { set; get; }
    public float MaxActiveTimer { set; get; }

    public MissileInfo(float speed, int score, float moveNormalSpeedTime, float moveStartSpeed, float rotateSpeed, float maxActiveTimer)
    {
        Speed = speed;
        Score = score;
        MoveNormalSpeedTime = moveNormalSpeedTime;
        MoveStartSpeed = moveStartSpeed;
        RotateSpeed = rotateSpeed;
        MaxActiveTimer = maxActiveTimer;
    }
}
