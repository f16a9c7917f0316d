/*
 * Effect that moves each frame by a fraction of the remaining distance to the player, scaled by
 * the player's speed, and deactivates once within 3 units.
 */
using UnityEngine;

public class GoldEffShow : MonoBehaviour
{
    private float speed;
    private void Start()
    {
        speed = TipsManager.Instance.PlayerManager.speed;
    }
    void Update()
    {
        if (Vector3.Distance(transform.position, TipsManager.Instance.PlayerTransform.position) > 3f)
        {
            transform.position = Vector3.Lerp(transform.position, TipsManager.Instance.PlayerTransform.position, Time.deltaTime * speed);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
