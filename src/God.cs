/*
 * Pickup that shows an arrow pointing at it while enabled. When the player touches it, it sets the
 * player's isGod flag, unregisters from PropControl and hides both itself and the arrow.
 */
using UnityEngine;

public class God : MonoBehaviour
{
    private GodDir godDir;
    private void OnEnable()
    {
        if (godDir == null)
        {
            // The arrow is taken from the GodDir pool only on the first enable and kept for later
            // reuses of this pooled pickup.
            GameObject go = PoolManager.Instance.GetInst("GodDir", transform.position);
            go.transform.SetParent(TipsManager.Instance.FightUI.transform);
            go.transform.localScale = Vector3.one;
            godDir = go.GetComponent<GodDir>();
            godDir.FollowGod(transform);
        }
        godDir.SetDirActive(true);
    }

    private void OnDisable()
    {
        if (godDir != null)
        {
            godDir.SetDirActive(false);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            TipsManager.Instance.PlayerManager.isGod = true;
            TipsManager.Instance.PropControl.RemoveGod(this.gameObject);
            godDir.SetDirActive(false);
            this.gameObject.SetActive(false);
        }
    }

}
