/*
 * Switches the scene between ten preset colour themes. ChangeColor(id) first hides every object in
 * GameScene and GameScene1. It then writes the theme's four base colours to RenderSettings and
 * FilterMaterial and passes the same four to SuperArmorFX.Color01. After that it copies the
 * theme's On colours and bloom colour into SuperArmorFX fields, sets a fixed fog end distance and
 * enables one index in both scene arrays. The id comes from SkinManager through SetModelID, or
 * from a random pick when A is pressed in Update; SuperArmorFX.Instance must exist before either
 * runs.
 */
using UnityEngine;

public class BG_FXColor : MonoBehaviour
{
    /// <summary>
    /// Ten base groups follow, each holding the same four colours. Group N is read only by case N
    /// of ChangeColor, so adding a theme needs both new fields and a new case.
    /// </summary>
    [Header("第一组控制色")]
    public Color FogColor01;
    public Color FilterColorUp01;
    public Color FilterColorDown01;
    public Color FilterColorMiddle01;
    [Header("第二组控制色")]
    public Color FogColor02;
    public Color FilterColorUp02;
    public Color FilterColorDown02;
    public Color FilterColorMiddle02;
    [Header("第三组控制色")]
    public Color FogColor03;
    public Color FilterColorUp03;
    public Color FilterColorDown03;
    public Color FilterColorMiddle03;
    [Header("第四组控制色")]
    public Color FogColor04;
    public Color FilterColorUp04;
    public Color FilterColorDown04;
    public Color FilterColorMiddle04;
    [Header("第五组控制色")]
    public Color FogColor05;
    public Color FilterColorUp05;
    public Color FilterColorDown05;
    public Color FilterColorMiddle05;
    [Header("第六组控制色")]
    public Color FogColor06;
    public Color FilterColorUp06;
    public Color FilterColorDown06;
    public Color FilterColorMiddle06;
    [Header("第七组控制色")]
    public Color FogColor07;
    public Color FilterColorUp07;
    public Color FilterColorDown07;
    public Color FilterColorMiddle07;
    [Header("第八组控制色")]
    public Color FogColor08;
    public Color FilterColorUp08;
    public Color FilterColorDown08;
    public Color FilterColorMiddle08;
    [Header("第九组控制色")]
    public Color FogColor09;
    public Color FilterColorUp09;
    public Color FilterColorDown09;
    public Color FilterColorMiddle09;
    [Header("第十组控制色")]
    public Color FogColor10;
    public Color FilterColorUp10;
    public Color FilterColorDown10;
    public Color FilterColorMiddle10;


    //霸体时场景变色
    ////白金组
    [Header("霸体第一组变色颜色0")]
    public Color OnFogColor01;
    /// <summary>
    /// Each On group pairs with the base group of the same number. ChangeColor copies its fog, up,
    /// down and middle colours into the unnumbered SuperArmorFX fields of the same name, and its
    /// OnSuperBloomColor into SuperArmorFX.supercolor. This class never applies them to the scene
    /// itself.
    /// </summary>
    public Color OnFilterColorUp01;
    public Color OnFilterColorDown01;
    public Color OnFilterColorMiddle01;
    public Color OnSuperBloomColor01;

    //金红组
    [Header("霸体第二组变色颜色0")]
    public Color OnFogColor02;
    public Color OnFilterColorUp02;
    public Color OnFilterColorDown02;
    public Color OnFilterColorMiddle02;
    public Color OnSuperBloomColor02;
    //白金色
    [Header("霸体第三组变色颜色0")]
    public Color OnFogColor03;
    public Color OnFilterColorUp03;
    public Color OnFilterColorDown03;
    public Color OnFilterColorMiddle03;
    public Color OnSuperBloomColor03;


    //金红
    [Header("霸体第四组变色颜色0")]
    public Color OnFogColor04;
    public Color OnFilterColorUp04;
    public Color OnFilterColorDown04;
    public Color OnFilterColorMiddle04;
    public Color OnSuperBloomColor04;


    //白金
    [Header("霸体第五组变色颜色0")]
    public Color OnFogColor05;
    public Color OnFilterColorUp05;
    public Color OnFilterColorDown05;
    public Color OnFilterColorMiddle05;
    public Color OnSuperBloomColor05;


    //金红
    [Header("霸体第六组变色颜色0")]
    public Color OnFogColor06;
    public Color OnFilterColorUp06;
    public Color OnFilterColorDown06;
    public Color OnFilterColorMiddle06;
    public Color OnSuperBloomColor06;

    //白金
    [Header("霸体第七组变色颜色0")]
    public Color OnFogColor07;
    public Color OnFilterColorUp07;
    public Color OnFilterColorDown07;
    public Color OnFilterColorMiddle07;
    public Color OnSuperBloomColor07;

    //金红
    [Header("霸体第八组变色颜色0")]
    public Color OnFogColor08;
    public Color OnFilterColorUp08;
    public Color OnFilterColorDown08;
    public Color OnFilterColorMiddle08;
    public Color OnSuperBloomColor08;

    //白金
    [Header("霸体第】九组变色颜色0")]
    public Color OnFogColor09;
    public Color OnFilterColorUp09;
    public Color OnFilterColorDown09;
    public Color OnFilterColorMiddle09;
    public Color OnSuperBloomColor09;

    //金红
    [Header("霸体第十组变色颜色0")]
    public Color OnFogColor10;
    public Color OnFilterColorUp10;
    public Color OnFilterColorDown10;
    public Color OnFilterColorMiddle10;
    public Color OnSuperBloomColor10;


    Renderer GlowScrn;

    /// <summary>
    /// Starts at -1 before any theme is applied. Update and ChangeColor write it, and the switch in
    /// ChangeColor is the only reader in this class.
    /// </summary>
    int currentId = -1;
    //开场旁边场景显示
    public GameObject[] GameScene;
    /// <summary>
    /// Both arrays are toggled in parallel: OffShowScene disables every entry of both, and each
    /// case enables the same index in both. Cases use indices 0, 1, 2, 4, 5, 6 and 7, so each array
    /// needs at least eight entries. A shorter array throws IndexOutOfRangeException for ids whose
    /// case reaches past its end.
    /// </summary>
    public GameObject[] GameScene1;
    /// <summary>
    /// Must be assigned before ChangeColor runs, since Color writes to it for every id from 1 to
    /// 10.
    /// </summary>
    public Material FilterMaterial;
    /// <summary>
    /// Set in Awake, so it refers to whichever BG_FXColor woke last. TipsManager.BG_FXColor finds
    /// the component through Camera.main instead.
    /// </summary>
    public static BG_FXColor Instance;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Fog colour goes to the global RenderSettings. The three filter colours go to the _ColorUp,
    /// _ColorDown and _MiddleColor shader properties of FilterMaterial, so every renderer using
    /// that material changes together. Inside this class, a call to Color(...) resolves to this
    /// method, while Color used as a type is still UnityEngine.Color.
    /// </summary>
    void Color(Color FogColor, Color FilterColorUp, Color FilterColorDown, Color MiddleColor)
    {
        RenderSettings.fogColor = FogColor;

        FilterMaterial.SetColor("_ColorUp", FilterColorUp);
        FilterMaterial.SetColor("_ColorDown", FilterColorDown);

        FilterMaterial.SetColor("_MiddleColor", MiddleColor);
    }

    /// <summary>
    /// ChangeColor calls this first, so only the index the chosen case re-enables stays active.
    /// Other classes can also call it to hide all scene objects without choosing a theme.
    /// </summary>
    public void OffShowScene()
    {
        for (int i = 0; i < GameScene.Length; i++)
        {
            GameScene[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < GameScene1.Length; i++)
        {
            GameScene1[i].gameObject.SetActive(false);
        }
    }


    void Update()
    {
        // The int overload of Random.Range excludes its upper bound, so the id is 1 to 10 and
        // every case can be drawn. ChangeColor assigns currentId again with the same value.
        if (Input.GetKeyDown(KeyCode.A))
        {
            ChangeColor(currentId = Random.Range(1, 11));
        }
    }
    /// <summary>
    /// BgIDShow is called twice, once to apply the theme and once for the log line, so both calls
    /// are expected to return the same id.
    /// </summary>
    public void SetModelID()
    {
        ChangeColor(SkinManager.Instance.BgIDShow());
        print("SkinManager.Instance.BgIDShow()" + SkinManager.Instance.BgIDShow());
    }

    /// <summary>
    /// The steps of each case run in a fixed order. It hides all scene objects, applies the base
    /// colours locally, hands the same colours to SuperArmorFX.Color01, sets fogEndDistance, copies
    /// the On colours and bloom colour, and enables one entry per scene array. It returns 1 for
    /// every id, including ids outside 1 to 10, which match no case and so only hide the scenes.
    /// </summary>
    int ChangeColor(int id)
    {
        // Hiding first is what removes the previous theme's objects. Without it, switching from id
        // 1 to id 2 would leave index 0 active alongside index 2.
        OffShowScene();
        currentId = id;
        // Case to scene index: 1→0, 2→2, 3→1, 4→4, 5→5, 6→7, 7→1, 8→0, 9→6, 10→7. Some themes
        // share an object pair; for example, ids 1 and 8 both show index 0 and both use fog end
        // 370.
        switch (currentId)
        {
            case 1:
                //白金
                Color(FogColor01, FilterColorUp01, FilterColorDown01, FilterColorMiddle01);
                // Color01 receives exactly the four base colours just applied, so SuperArmorFX's
                // copy of the current theme matches the scene.
                SuperArmorFX.Instance.Color01(FogColor01, FilterColorUp01, FilterColorDown01, FilterColorMiddle01);
                // fogEndDistance is where linear fog reaches full density, so it only has an
                // effect when RenderSettings.fogMode is Linear. The per-theme values range from
                // 330 to 470.
                RenderSettings.fogEndDistance = 370;
                SuperArmorFX.Instance.OnFogColor = OnFogColor01;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp01;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown01;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle01;
                GameScene[0].gameObject.SetActive(true);
                GameScene1[0].gameObject.SetActive(true);
                // The bloom colour has no counterpart in the base group; only the On group carries
                // one.
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor01;
                break;
            case 2:
                //金红
                Color(FogColor02, FilterColorUp02, FilterColorDown02, FilterColorMiddle02);
                SuperArmorFX.Instance.Color01(FogColor02, FilterColorUp02, FilterColorDown02, FilterColorMiddle02);
                RenderSettings.fogEndDistance = 430;
                SuperArmorFX.Instance.OnFogColor = OnFogColor02;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp02;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown02;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle02;
                GameScene[2].gameObject.SetActive(true);
                GameScene1[2].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor02;

                break;
            case 3:
                //白金
                Color(FogColor03, FilterColorUp03, FilterColorDown03, FilterColorMiddle03);
                SuperArmorFX.Instance.Color01(FogColor03, FilterColorUp03, FilterColorDown03, FilterColorMiddle03);
                RenderSettings.fogEndDistance = 470;
                SuperArmorFX.Instance.OnFogColor = OnFogColor03;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp03;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown03;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle03;
                GameScene[1].gameObject.SetActive(true);
                GameScene1[1].gameObject.SetActive(true); SuperArmorFX.Instance.supercolor = OnSuperBloomColor03;
                break;
            case 4:
                //金红
                Color(FogColor04, FilterColorUp04, FilterColorDown04, FilterColorMiddle04);
                SuperArmorFX.Instance.Color01(FogColor04, FilterColorUp04, FilterColorDown04, FilterColorMiddle04);
                SuperArmorFX.Instance.OnFogColor = OnFogColor04;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp04;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown04;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle04;
                RenderSettings.fogEndDistance = 360;
                GameScene[4].gameObject.SetActive(true);
                GameScene1[4].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor04;
                break;
            case 5:
                //白金
                Color(FogColor05, FilterColorUp05, FilterColorDown05, FilterColorMiddle05);
                SuperArmorFX.Instance.Color01(FogColor05, FilterColorUp05, FilterColorDown05, FilterColorMiddle05);
                SuperArmorFX.Instance.OnFogColor = OnFogColor05;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp05;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown05;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle05;
                RenderSettings.fogEndDistance = 330;
                GameScene[5].gameObject.SetActive(true);
                GameScene1[5].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor05;
                break;
            case 6:
                //金红
                Color(FogColor06, FilterColorUp06, FilterColorDown06, FilterColorMiddle06);
                SuperArmorFX.Instance.Color01(FogColor06, FilterColorUp06, FilterColorDown06, FilterColorMiddle06);
                SuperArmorFX.Instance.OnFogColor = OnFogColor06;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp06;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown06;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle06;
                RenderSettings.fogEndDistance = 335;
                // Index 7 is shared with case 10, so ids 6 and 10 show the same object pair with
                // different colours and fog ends of 335 and 330.
                GameScene[7].gameObject.SetActive(true);
                GameScene1[7].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor06;

                break;
            case 7:
                //白金
                Color(FogColor07, FilterColorUp07, FilterColorDown07, FilterColorMiddle07);
                SuperArmorFX.Instance.Color01(FogColor07, FilterColorUp07, FilterColorDown07, FilterColorMiddle07);
                SuperArmorFX.Instance.OnFogColor = OnFogColor07;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp07;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown07;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle07;
                RenderSettings.fogEndDistance = 450;
                GameScene[1].gameObject.SetActive(true);
                GameScene1[1].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor07;
                break;
            case 8:
                //金红
                Color(FogColor08, FilterColorUp08, FilterColorDown08, FilterColorMiddle08);
                SuperArmorFX.Instance.Color01(FogColor08, FilterColorUp08, FilterColorDown08, FilterColorMiddle08);
                SuperArmorFX.Instance.OnFogColor = OnFogColor08;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp08;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown08;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle08;
                RenderSettings.fogEndDistance = 370;
                GameScene[0].gameObject.SetActive(true);
                GameScene1[0].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor08;
                break;
            case 9:
                //白金
                Color(FogColor09, FilterColorUp09, FilterColorDown09, FilterColorMiddle09);
                SuperArmorFX.Instance.Color01(FogColor09, FilterColorUp09, FilterColorDown09, FilterColorMiddle09);
                SuperArmorFX.Instance.OnFogColor = OnFogColor09;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp09;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown09;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle09;
                RenderSettings.fogEndDistance = 470;
                // Case 9 is the only case that enables index 6.
                GameScene[6].gameObject.SetActive(true);
                GameScene1[6].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor09;
                break;
            case 10:
                //金红    
                Color(FogColor10, FilterColorUp10, FilterColorDown10, FilterColorMiddle10);
                SuperArmorFX.Instance.Color01(FogColor10, FilterColorUp10, FilterColorDown10, FilterColorMiddle10);
                SuperArmorFX.Instance.OnFogColor = OnFogColor10;
                SuperArmorFX.Instance.OnFilterColorUp = OnFilterColorUp10;
                SuperArmorFX.Instance.OnFilterColorDown = OnFilterColorDown10;
                SuperArmorFX.Instance.OnFilterColorMiddle = OnFilterColorMiddle10;
                RenderSettings.fogEndDistance = 330;
                GameScene[7].gameObject.SetActive(true);
                GameScene1[7].gameObject.SetActive(true);
                SuperArmorFX.Instance.supercolor = OnSuperBloomColor10;
                break;
        }
        return 1;
    }
}
