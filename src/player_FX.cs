/*
 * Runs the player's power-up visuals in phases: OnBG turns the glow and power colour on, a
 * countdown set by StartTimeSpeed ends that phase, OffBG waits PlayerManager.Duration and restores
 * the normal colour, and the player then blinks six times. The phases share timers and flags on
 * the single Instance and all change the PlayerPower material's _Power and _MainColor. Blinking
 * only advances while GameManager.PlayState is Game.
 */
using UnityEngine;
using System.Collections;

public class player_FX : MonoBehaviour
{
    //遭遇敌机机时闪烁
    public static player_FX Instance;
    public Color PlayerPowercolor;
    public Color Playercolor;
     /// <summary>
     /// Countdown between blinks; it starts at 1, but OnBG sets it to 0.5 before the first blink.
     /// </summary>
     float TimePower = 1;
    bool isPlayerPower;
    int PowerCount;

    bool BGFX = false;
    bool BGFX01 = false;

    float time = 1;
    float time01 = 0;
    public float StartTimeSpeed = 0.1f;//背景出现速度
    public float OutTimeSpeed = 0.1f;//背景消失速度

    void Awake()
    {
        Instance = this;
    }

    GameObject Eff_BianSe;
    void Start()
    {
        // Found by its path under the main camera and kept hidden until OnBG shows it.
        Eff_BianSe = GameObject.Find("Main Camera/Eff_Camera/Eff_BianSe");
        Eff_BianSe.SetActive(false);
    }

    void Update()
    {
        if (BGFX == true)
        {
            // time falls from 1 at StartTimeSpeed per second, so the default 0.1 keeps the first
            // phase on for 10 s.
            time -= Time.deltaTime * StartTimeSpeed;
            if (time <= 0)
            {
                BGFX = false;
                time = 1;
                StartCoroutine(OffBG());
            }
        }


        if (BGFX01 == true)
        {
            // time01 rises from 0 to 1 at OutTimeSpeed per second, 10 s at the default, then
            // clears BGFX01.
            time01 += Time.deltaTime * OutTimeSpeed;
            if (time01 >= 1)
            {
                BGFX01 = false;
                time01 = 0;
            }
        }

        if (GameManager.PlayState == PlayState.Game)
        {
            if (isPlayerPower)
            {
                TimePower -= Time.deltaTime;
                if (TimePower <= 0)
                {
                    PlayerGlitter();
                    PowerCount += 1;
                    // Blinks every 0.5 s; the sixth comes about 3 s after OffPower and ends the
                    // sequence.
                    TimePower = 0.5f;
                    if(PowerCount >= 6)
                    {
                        isPlayerPower = false;
                    }
                }
            }


            // Each blink holds the power colour for 0.25 s before PlayerGlitterOff restores it, so
            // the player shows power for half of each 0.5 s cycle.
            if (isBackColor)
            {
                backColorTimer -= Time.deltaTime;
                if(backColorTimer<=0)
                {
                    isBackColor = false;

                    PlayerGlitterOff();

                }
            }
        }
    }

  


    /// <summary>
    /// Clears only the two phase flags; blink state, shader values and a waiting OffBG are left as
    /// they are.
    /// </summary>
    public void IsGamePowerOver()
    {
        BGFX = false;
        BGFX01 = false;
    }
    /// <summary>
    /// Resets any blink still running, and any end of power still waiting, before the power-up
    /// starts again, so the two effects don't overlap.
    /// </summary>
    public void OnBG()
    {
        StopAllCoroutines();
        isBackColor = false;
        isPlayerPower = false;
        PowerCount = 0;
        TimePower = 0.5f;
        Eff_BianSe.SetActive(true);
        BGFX = true;
        time = 1;
      
        OnPower();
    }


    IEnumerator OffBG()
    {
        // Outside the Game state the coroutine ends at once, leaving the power colour and glow in
        // place.
        if (GameManager.PlayState == PlayState.Game)
        {
            yield return new WaitForSeconds(TipsManager.Instance.PlayerManager.Duration);
            BGFX01 = true;
            time01 = 0;
            OffPower();
        }
    }


    private void OnPower()
    {
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetFloat("_Power", 1f);
        SuperArmorFX.Instance.OnGlowScrn();
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetColor("_MainColor", TipsManager.Instance.PlayerManager.PlayerPower.material.GetColor("_PowerColor"));
    }

    private void OffPower()
    {
        // Arms the blink sequence in Update; TimePower is still 0.5 from OnBG, since it only
        // counts down while blinking.
        isPlayerPower = true;
        PowerCount = 0;
        SuperArmorFX.Instance.OffGlowScrn();
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetColor("_MainColor", TipsManager.Instance.PlayerManager.ModeColr);
      
    }

    private void PlayerGlitter()
    {
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetFloat("_Power", 1f);
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetColor("_MainColor", TipsManager.Instance.PlayerManager.PlayerPower.material.GetColor("_PowerColor"));
        isBackColor = true;
        backColorTimer = 0.25f;
    }

    bool isBackColor = false;
    float backColorTimer = 0;
    public void PlayerGlitterOff()
    {
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetFloat("_Power", 0f);
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetColor("_MainColor", TipsManager.Instance.PlayerManager.ModeColr); 
        
    }
    /// <summary>
    /// Stops any blinking and sets _Power to 0 without touching _MainColor.
    /// </summary>
    public void StartGamePower()
    {
        isPlayerPower = false;
        TipsManager.Instance.PlayerManager.PlayerPower.material.SetFloat("_Power", 0f);
       
    }
}
