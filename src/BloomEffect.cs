using UnityEngine;

/// <summary>
/// On the main camera: the bloom settings that SuperArmorFX switches between its normal and fever
/// profiles. Nothing is drawn here; these are the values a bloom pass reads.
/// </summary>
public class BloomEffect : MonoBehaviour
{
    public static BloomEffect Instance;

    public int downSample = 2;
    public int samplerScale = 1;
    public Color colorThreshold = new Color(0.6f, 0.6f, 0.6f, 1);
    public float bloomFactor = 1;
    public Color bloomColor = Color.white;

    void Awake()
    {
        Instance = this;
    }
}
