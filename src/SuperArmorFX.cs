/*
 * Switches bloom settings and fades fog and background filter colours between a normal and an
 * invincible palette. OnGlowScrn applies the invincible bloom profile and starts an 0.8 s fade
 * toward the On colours. OffGlowScrn restores normal bloom and starts an 0.8 s fade back to the
 * Off colours, which Color01 supplies. The two fades use separate timers and flags.
 */
using UnityEngine;

public class SuperArmorFX : MonoBehaviour{

    public static SuperArmorFX Instance;
    private ImageEffect_MoblieBloom MoblieBloom;

    public bool isDoColor;
    private bool isOnSuper;

    [Header ("霸体状态信息")]
    public Color OnFogColor;
    public Color OnFilterColorUp;
    public Color OnFilterColorDown;
    public Color OnFilterColorMiddle;

    private Color OffFilterColorUp;
    private Color OffFilterColorDown;
    private Color OffFogColor;
    private Color OffFilterColorMiddle;

    public Color ColorThreshold;
    public Color SuperColorThreshold;

    private float timer = 0.8f;
    private float timer01 = 0.8f;

    public Color supercolor = Color.white;

    int DownSample = 2;
    int SuperDownSample = 3;
    int SamplerScale = 1;
    int SuperSamplerScale = 1;

    float BloomFactor = 1.0f;
    float SuperBloomFactor = 1.2f;

    
	void Awake () {
        // Sets the singleton, forces white ambient light and starts with the normal bloom profile,
        // which needs BloomEffect.Instance already assigned.
        Instance = this;
        RenderSettings.ambientSkyColor = Color.white;
        OffProfile();
    }

	void Update () {
        
	    // Game over cancels any pending normal-colour fade, so colours freeze where they are and
	    // the next fade starts again from 0.8.
	    if(GameManager.PlayState == PlayState.Over && isDoColor)
        {
            OFFisDoColor();
        }

     
        // The normal fade runs only in Game or NewGame. Lerp(Off, On, timer) starts 80% toward the
        // On colours at timer 0.8 and reaches the Off colours at 0, where the fade stops and
        // rearms.
        if (isDoColor && GameManager.PlayState == PlayState.Game || GameManager.PlayState == PlayState.NewGame && isDoColor) // 普通情况颜色变换
		{
			timer -= Time.deltaTime;

			RenderSettings.fogColor = Color.Lerp(OffFogColor, OnFogColor, timer);

			BG_FXColor.Instance.FilterMaterial.SetColor("_ColorUp", Color.Lerp(OffFilterColorUp, OnFilterColorUp, timer));
			BG_FXColor.Instance.FilterMaterial.SetColor("_ColorDown", Color.Lerp(OffFilterColorDown, OnFilterColorDown, timer));
			BG_FXColor.Instance.FilterMaterial.SetColor("_MiddleColor", Color.Lerp(OffFilterColorMiddle, OnFilterColorMiddle, timer));

			if (timer <= 0)
			{
                timer = 0.8f;
                isDoColor = false;
			}
		}

        // Invincible fade; fog and filters use timer01, weighted toward Off at the start and
        // reaching the On colours as timer01 hits 0.
        if (isOnSuper) // 霸体颜色变换
        {
			// This fade runs in any play state; it comes after the normal fade, so its colours win
			// on a frame where both are active.
			timer01 -= Time.deltaTime;

			RenderSettings.fogColor = Color.Lerp(OnFogColor, OffFogColor, timer01);

			BG_FXColor.Instance.FilterMaterial.SetColor("_ColorUp", Color.Lerp(OnFilterColorUp, OffFilterColorUp, timer01));
			BG_FXColor.Instance.FilterMaterial.SetColor("_ColorDown", Color.Lerp(OnFilterColorDown, OffFilterColorDown, timer01));
			BG_FXColor.Instance.FilterMaterial.SetColor("_MiddleColor", Color.Lerp(OnFilterColorMiddle, OffFilterColorMiddle, timer01));
			if (timer01 <= 0)
            {
                timer01 = 0.8f;
                isOnSuper = false;
            }
        }
	}


    public void OnGlowScrn()
    {
        OnProfile();
        OnFXScrn();
    }

    public void OffGlowScrn()
    {
        OffProfile();
        OffFXScrn();
    }

    void OnFXScrn()
    {
        isOnSuper = true;
    }

    public void OffFXScrn()
    {
        isDoColor = true;
    }

    public void OFFisDoColor()
    {
        isDoColor = false;
        timer = 0.8f;
    }

    /// <summary>
    /// Stores the normal palette that both fades blend with.
    /// </summary>
    public void Color01(Color FogColor,Color FilterColorUp, Color FilterColorDown,Color FilterColorMiddle)
    {
        OffFogColor = FogColor;
        OffFilterColorUp = FilterColorUp;
        OffFilterColorDown = FilterColorDown;
        OffFilterColorMiddle = FilterColorMiddle;
    }

    public void OffProfile()
    {
        BloomEffect.Instance.downSample = DownSample;
        BloomEffect.Instance.samplerScale = SamplerScale;
        BloomEffect.Instance.colorThreshold = ColorThreshold;
        BloomEffect.Instance.bloomFactor = BloomFactor;
        BloomEffect.Instance.bloomColor = Color.white;
    }

    void OnProfile()
    {
        BloomEffect.Instance.downSample = SuperDownSample;
        BloomEffect.Instance.samplerScale = SuperSamplerScale;
        BloomEffect.Instance.colorThreshold = SuperColorThreshold;
        BloomEffect.Instance.bloomFactor = SuperBloomFactor;
        BloomEffect.Instance.bloomColor = supercolor;
    }

    /// <summary>
    /// Sets a third bloom profile with fixed values that ignores the inspector fields.
    /// </summary>
    public void OFFoverFX()
    {
        BloomEffect.Instance.downSample = 1;
        BloomEffect.Instance.samplerScale = 1;
        BloomEffect.Instance.colorThreshold = new Color(0.110f, 0.110f, 0.110f, 1.000f);
        BloomEffect.Instance.bloomFactor = 0.5f;
        BloomEffect.Instance.bloomColor = Color.white;
    }
}
