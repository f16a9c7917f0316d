/*
 * When its particles hit an object tagged Missile, it calls that missile's SuperCollider, raises
 * the task manager's missile count and drops gold at this object's position.
 */
using UnityEngine;

public class SuperParticleCollision : MonoBehaviour
{
    private void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Missile")
        {
            other.GetComponent<Missile>().SuperCollider();
            TaskManager.Instance.currentMissileCount++;
            TipsManager.Instance.MissilManager.CreatGold(transform.position);
        }
    }
}
