/*
 * Sets the Image sprite once at Start from Resources/UI, using the localized value for key with
 * trailing whitespace trimmed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 根据Key获取Value并Sprite
/// </summary>
[RequireComponent(typeof(Image))]
public class LocalizitionImage : MonoBehaviour
{
    public string key;
    void Start()
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/" + LocalizationManager.Instance.GetValue(key).TrimEnd());
    }
}
