/*
 * Calls the escape manager's OnGet each time an object tagged Player enters this trigger.
 */
using UnityEngine;

public class GetEscapeItem : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            TipsManager.Instance.GetEscapeManager.OnGet();
        }
    }
}
