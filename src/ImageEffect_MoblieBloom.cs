using UnityEngine;

/// <summary>
/// The mobile bloom image effect's component type; SuperArmorFX only declares a field of it.
/// </summary>
public class ImageEffect_MoblieBloom : MonoBehaviour
{
}
