/*
 * Drives the home menu. Awake publishes the instance in a static field. Start then restores the
 * audio toggles, shows a one-time promotion screen, hides the banner, starts the menu music and
 * syncs the Facebook buttons. The State field records which panel is open, so the Escape key,
 * checked each frame, closes that panel, hands shop-related states to the CartController on
 * CartUI, or quits when nothing is open. Sound and music settings persist in PlayerPrefs as 0 or
 * 1, where 0 means on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Facebook;



public class Home : MonoBehaviour
{
    public static readonly int secondsForLoadVideo = 30;

    /// <summary>
    /// Assigned in Awake so other scripts can reach this instance; a later Home waking would
    /// overwrite it.
    /// </summary>
    public static Home home;

    public GameObject FullScreen; // ui fullscreen
    public GameObject MoreApp; // ui more app
    public HomeState State;
    /// <summary>
    /// MoreAppHide restores State to this value when the panel closes.
    /// </summary>
    public HomeState LastState;
    /// <summary>
    /// Static, so it keeps its value when the home scene loads again; ShowFullScreen sets it so the
    /// promotion appears once per run.
    /// </summary>
    public static bool isFirstTime;

    // Audio mono
    public Image[] AudioButton;
    public Sprite[] AudioSprites; // 0=soundOn,1=soundOff,2=musicOn,3=musicOff
    public Sprite[] ItemRewardSprites; // 0=heart,1=lucky,2=coin 

    public GameObject Setting; // ui setting
    public GameObject LoginFB; // Login and Logout facebook
    public GameObject LogoutFB; // Login and Logout facebook

    public GameObject DailyReward; // ui daily reward

    public GameObject CartUI;

    void Awake()
    {
        // Awake runs before any Start, so other scripts' Start methods can already use Home.home.
        home = this;
    }

    void Start()
    {
        SetAudioButton();
        ShowFullScreen();
        PelneVia.pelneVia.HideBanner();
        MusicController.Music.BG_menu();
        LoginChecker();
    }

    void Update()
    {
        // On Android the hardware back button is reported as Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) BackPress();
    }

    //----------------> Mono Start <-------------------

    #region mono

    private void BackPress()
    {
        // States with no case here, such as DELAY, make the back press do nothing.
        switch (State)
        {
            case HomeState.FULLSCREEN:
                CloseFullScreen();
                break;
            case HomeState.MOREAPP:
                MoreAppHide();
                break;
            case HomeState.NOTHING:
                Debug.Log("quit");
                Application.Quit();
                break;
            case HomeState.SETTING:
                SettingClose();
                break;
            case HomeState.SHOPPING:
                CloseShop();
                break;
            case HomeState.POPUPSHOPPING:
                CartUI.GetComponent<CartController>().ClosePopup();
                break;
            case HomeState.WARNINGPOPUP:
                CartUI.GetComponent<CartController>().CloseWarning();
                break;
            case HomeState.GETPREECOIN:
                CartUI.GetComponent<CartController>().GetFreeCoinClose();
                break;
            case HomeState.BUYCOIN:
                CartUI.GetComponent<CartController>().CloseGetCoin();
                break;
        }
    }

    private void ShowFullScreen()
    {
        // Needs both a promotion image and a non-empty url; otherwise State is left unchanged and
        // the panel stays hidden.
        if (!isFirstTime && PelneVia.pelneVia.promition.image != null && !string.IsNullOrEmpty(PelneVia.pelneVia.promition.url))
        {
            isFirstTime = true;
            State = HomeState.FULLSCREEN;
            // The first child holds the Image that displays the promotion.
            FullScreen.transform.GetChild(0).GetComponent<Image>().sprite = PelneVia.pelneVia.promition.image;
            FullScreen.SetActive(true);
        }
    }

#endregion
    //----------------> Mono End <----------------------
    //---------------->  Start <-------------------
    #region FullScreenBanner
    public void ClickImageFull()
    {
        Application.OpenURL(PelneVia.pelneVia.promition.url);
    }
    public void CloseFullScreen()
    {
        // The panel is destroyed rather than hidden, so it cannot be shown again in this scene,
        // and a later back press with State NOTHING quits.
        Destroy(FullScreen);
        State = HomeState.NOTHING;
    }
    #endregion
    //---------------->  End <-------------------
    //--------------->  Start  <-------------------
    #region more app
    /// <summary>
    /// Shows the more app.
    /// </summary>
    public void MoreAppShow()
    {
        State = HomeState.MOREAPP;
        MoreApp.SetActive(true);
        MoreApp.GetComponent<MoreApp>().ShowMoreApp();
        // Menu music pauses while the panel is open; MoreAppHide resumes it with Play.
        MusicController.Music.audiosource.Pause();
        PelneVia.pelneVia.SendEvent("More app click","Social","Click");
    }

    /// <summary>
    /// Hides the more app.
    /// </summary>
    public void MoreAppHide()
    {
        MusicController.Music.audiosource.Play();
        State = LastState;
        MoreApp.GetComponent<MoreApp>().HideMoreApp();
    }
    #endregion
    //--------------->  End  <-------------------
    //------------ExitPopup-------------
    /// <summary>
    /// Quits the application.
    /// </summary>
    public void ExitOK()
    {
        Application.Quit();
    }
    public void BRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id="+PelneVia.pelneVia.packageName);
        PlayerPrefs.SetInt("RATE", 10);
    }

    //---------------->  Start <-------------------
    #region AudioSetting
    private void SetAudioButton()
    {
        // GetInt returns 0 for a missing key, so sound and music default to on.
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            AudioButton[0].sprite = AudioSprites[0];
            SoundController.Sound.SoundON();
        }
        else
        {
            AudioButton[0].sprite = AudioSprites[1];
            SoundController.Sound.SoundMute();
        }

        if (PlayerPrefs.GetInt("MUSIC") == 0)
        {
            AudioButton[1].sprite = AudioSprites[2];
            MusicController.Music.audiosource.mute = false;
        }
        else
        {
            AudioButton[1].sprite = AudioSprites[3];
            MusicController.Music.audiosource.mute = true;
        }
    }
    /// <summary>
    /// Flips the stored flag: 1 becomes 0 and anything else becomes 1. SetAudioButton then sets the
    /// sprite and the mute state again from the new value.
    /// </summary>
    public void SoundClick()
    {
        if (PlayerPrefs.GetInt("SOUND") == 1)
        {
            AudioButton[0].sprite = AudioSprites[0];
            PlayerPrefs.SetInt("SOUND", 0);
        }
        else
        {
            AudioButton[0].sprite = AudioSprites[1];
            PlayerPrefs.SetInt("SOUND", 1);
        }
        SetAudioButton();
    }
    /// <summary>
    /// Toggles the MUSIC flag the same way; the final SetAudioButton call sets both buttons'
    /// sprites and the music mute state from the stored values.
    /// </summary>
    public void MusicClick()
    {
        if (PlayerPrefs.GetInt("MUSIC") == 1)
        {
            AudioButton[0].sprite = AudioSprites[0];
            PlayerPrefs.SetInt("MUSIC", 0);
        }
        else
        {
            AudioButton[0].sprite = AudioSprites[1];
            PlayerPrefs.SetInt("MUSIC", 1);
        }
        SetAudioButton();
    }
    #endregion
    //---------------->  End <-------------------
    //---------------->  Start <-------------------
    #region Setting
		
    public void SettingClick()
    {
        State = HomeState.SETTING;
        // Stopping a pending DisableSetting keeps a recent close from deactivating the panel one
        // second after it reopens.
        StopCoroutine("DisableSetting");
        Setting.SetActive(true);
        Setting.transform.GetChild(0).animation.Play("settingOn");
    }
    public void SettingClose()
    {
        State = HomeState.NOTHING;
        Setting.transform.GetChild(0).animation.Play("settingOff");
        StopCoroutine("DisableSetting");
        // Restarting the coroutine gives the settingOff animation one second before the panel is
        // deactivated; stopping it first keeps two timers from running.
        StartCoroutine("DisableSetting");
    }
    IEnumerator DisableSetting()
    {
        yield return new WaitForSeconds(1);
        Setting.SetActive(false);
    }
		
    #region facebook_login_logout
    public void LoginFb()
    {
        // Login is requested only when SPFacebook reports no session. LoginChecker then runs at
        // once, before the asynchronous callback, so the buttons show the state at the time of the
        // click.
        if (!SA_Singleton<SPFacebook>.instance.IsLoggedIn)
            FB.Login("public_profile,user_friends,read_friendlists,publish_actions", LoginCallback);
        LoginChecker();
    }
    public void LogoutFb()
    {
        // The following LoginChecker call refreshes which button is visible.
        FB.Logout();
        LoginChecker();
    }
    void LoginCallback(FBResult result)
    {
        Debug.Log(result.Text);
        // The buttons refresh and LoginSuccess runs only when the result has no error and FB
        // reports a session.
        if (result.Error == null)
        {
            if (FB.IsLoggedIn)
            {
                LoginChecker();
                LoginSuccess();
            }
        }
    }	
		
    private void LoginChecker()
    {
        // Exactly one of the login and logout buttons is active at any time.
        if (!FB.IsLoggedIn)
        {
            LoginFB.SetActive(true);
            LogoutFB.SetActive(false);
        }
        else
        {
            LoginFB.SetActive(false);
            LogoutFB.SetActive(true);
        }
    }
    public void LoginSuccess()
    {

    }
    #endregion
    #endregion
    //---------------->  End <-------------------
    //------------------->  Start <-----------------
    #region  Shop
    public void OpenShop()
    {
        // CartUI is activated before its CartController is asked to open the shop.
        CartUI.SetActive(true);
        CartUI.GetComponent<CartController>().OpenShop();
    }

    IEnumerator IEOpenShop(){
        State = HomeState.SHOPPING;

        yield break;
    }

    public void CloseShop()
    {
        // Closing is left to CartController; State is not changed here.
        CartUI.GetComponent<CartController>().CloseShop();
    }
    #endregion  
    //------------------->  End <-----------------
    //------------------>  Start <----------------
    #region Get free Coin
    public void OpenGetFreeCoin(){
        // As with OpenShop, the cart object is activated before CartController opens the free-coin
        // panel.
        CartUI.SetActive(true);
        CartUI.GetComponent<CartController>().GetFreeCoinOpen();
    }
    #endregion
    //------------------>  End <----------------

    public enum HomeState
    { 
        /// <summary>
        /// Values the State field takes; BackPress maps each one except DELAY to a close action or
        /// to quitting.
        /// </summary>
        NOTHING,
        FULLSCREEN,
        MOREAPP,
        SETTING,
        SHOPPING,
        POPUPSHOPPING,
        GETPREECOIN,
        WARNINGPOPUP,
        DELAY,
        BUYCOIN,
    };
}
