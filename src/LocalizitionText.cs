/*
 * Sets the Text once at Start to the localized value for key.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 根据Key获取Value
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizitionText : MonoBehaviour
{
    public string key;
    private void Start()
    {
        GetComponent<Text>().text = LocalizationManager.Instance.GetValue(key);
    }
}
