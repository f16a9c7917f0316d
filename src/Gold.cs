/*
 * Collectible that deactivates 15 seconds after being enabled, or when the player touches it. A
 * touch saves gold and counts toward a gold task if one is active. Both paths unregister from
 * PropControl first.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{
    private float activeTime;

    private void OnEnable()
    {
        // Reset on each enable, so a reused pooled coin gets its full 15 seconds.
        activeTime = 0;
    }

    void Update()
    {
        activeTime += Time.deltaTime;
        if (activeTime >= 15)
        {
            TipsManager.Instance.PropControl.RemoveGold(this.gameObject);
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManager.Instance.SaveGold();
            if (TaskManager.Instance._TaskType == TaskType.Gole)
            {
                TaskManager.Instance.currentGoldCount++;
                Debug.Log(TaskManager.Instance.currentGoldCount);
            }
            TipsManager.Instance.PropControl.RemoveGold(this.gameObject);
            this.gameObject.SetActive(false);
        }
    }
}
