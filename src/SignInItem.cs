/*
 * One day's slot in a sign-in panel. The button and child objects are looked up by name on first
 * use and cached. SetSingInBtnClick makes the button clickable for one click, which disables it,
 * removes the listener, marks the slot signed and informs the sign-in manager. SetSingInShow
 * instead sets a fixed claimed or unclaimed look with the button disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignInItem : MonoBehaviour
{
    private Button signInBtn;
    private GameObject signInShow;
    private GameObject goldShow;
    private GameObject modelShow;
    private Text goldCountShow;

    /// <summary>
    /// Each getter caches its lookup, so the child names used here must match the hierarchy.
    /// </summary>
    private Button SignInBtn
    {
        get
        {
            if (signInBtn == null)
            {
                signInBtn = GetComponent<Button>();
            }
            return signInBtn;
        }
    }

    private GameObject SignInShow
    {
        get
        {
            if (signInShow == null)
            {
                signInShow = transform.Find("SingInShow").gameObject;
            }
            return signInShow;
        }
    }

    private GameObject GoldShow
    {
        get
        {
            if (goldShow == null)
            {
                goldShow = transform.Find("Gold").gameObject;
            }
            return goldShow;
        }
    }

    private GameObject ModelShow
    {
        get
        {
            if (modelShow == null)
            {
                modelShow = transform.Find("Model").gameObject;
            }
            return modelShow;
        }
    }

    private Text GoldCountShow
    {
        get
        {
            if (goldCountShow == null)
            {
                goldCountShow = transform.Find("Gold/Text").GetComponent<Text>();
            }
            return goldCountShow;
        }
    }

    public void SetSingInShow(bool isSignIn = false)
    {
        SignInShow.SetActive(isSignIn);
        SignInBtn.interactable = false;
        // Green text marks a claimed reward, white an unclaimed one.
        if (isSignIn)
        {
            GoldCountShow.color = Color.green;
        }
        else
        {
            GoldCountShow.color = Color.white;
        }
    }

    public void SetSingInBtnClick()
    {
        SignInBtn.onClick.AddListener(OnClickSingInBtn);
        SignInBtn.interactable = true;
        SignInShow.SetActive(false);
    }

    private void OnClickSingInBtn()
    {
        SignInBtn.interactable = false;
        // Removing the listener means a later SetSingInBtnClick attaches only one copy again.
        SignInBtn.onClick.RemoveListener(OnClickSingInBtn);
        SignInShow.SetActive(true);
        TipsManager.Instance.SingInManager.OnClickSignInBtn();
        GoldCountShow.color = Color.green;
    }

    /// <summary>
    /// isModel shows the model reward in place of the gold reward.
    /// </summary>
    public void SetSevenPropShow(bool isModel)
    {
        GoldShow.SetActive(!isModel);
        ModelShow.SetActive(isModel);
    }
}
