/*
 * Runs the coin shop and the popups around it in scene indices 1, 2 and 3. Buying one of four
 * items charges the coin balance kept in PlayerPrefs and raises that item's stored count. The
 * shop, the not-enough-coins warning, the coin popup and the free-coin popup replace one another
 * through coroutines or Invoke calls. Each switch sets the active scene's state to DELAY, plays a
 * hide or show clip, waits POPUP_DELAY_TIME, swaps which popups are active, and only then sets the
 * target state. Scene 1 drives Home.home.State, scene 2 CameraMovement.mcamera.state and scene 3
 * GameController.action.gameState, while lastgamestate, homelaststate and isPrepare record where
 * each flow returns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CartController : MonoBehaviour
{
	/// <summary>
	/// Public static field that points at the last instance to run Awake.
	/// </summary>
	public static CartController cartController;
    public Button rateApp, watchVideo, installApp;
    public GameObject ShopPopup, GetFreeCoinPopup, NotEnoughPopup, GetCoin;
    /// <summary>
    /// Count labels indexed by item: 0 boom, 1 rocket, 2 hammer, 3 spiral. BuyItem and SetTextItem
    /// both use this order.
    /// </summary>
    public Text[] AmountItem;
    /// <summary>
    /// Every label that shows the coin balance. Entries may be null, and SetcoinNumber skips them.
    /// Start also hands this same array to VideoAds.CoinText.
    /// </summary>
    public Text[] coinNumbers;

    /// <summary>
    /// In-memory copies of the counts stored under KEYITEM[0..3]. SetTextItem loads them, and each
    /// successful purchase adds one.
    /// </summary>
    private int boomCount, rocketCount, hammerCount, spiralCount;

    public GameObject nodata;
    /// <summary>
    /// The scene-3 state saved before the warning, coin or free-coin flow began. IEPlayCloseWarning
    /// compares it with PREPARE to choose between reopening the shop and reopening the prepare
    /// panel.
    /// </summary>
    public Valuables.GameState lastgamestate;
    /// <summary>
    /// Set by IEPlayWarning, and cleared when the coin popup opens from the shop. Unlike
    /// lastgamestate, nothing overwrites it while the coin popup is open, so GamePlayGetCoinHide
    /// can still return to the prepare panel.
    /// </summary>
    public bool isPrepare;
    /// <summary>
    /// The scene-1 state saved when the coin or free-coin popup opens. home_GetFreeCoinOpen and
    /// home_GetFreeCoinClose branch on its value (NOTHING versus BUYCOIN).
    /// </summary>
    private Home.HomeState homelaststate;
    public bool ispopup;
    void Awake()
    {
        cartController = this;
    }
	// Use this for initialization
	void Start ()
    {
        PelneVia.pelneVia.VideoAds.CoinText = coinNumbers;
        // If KEY_COIN has never been written, the balance reads as 0.
        SetcoinNumber(PlayerPrefs.GetInt(Valuables.KEY_COIN, 0));
        SetEnableButton();
        // The button's children are found by position: child 3's first child shows the reward
        // amount and child 2 shows the caption. Reordering the button hierarchy breaks these
        // lookups.
        rateApp.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = PelneVia.pelneVia.rateReward.coin.ToString();
        rateApp.transform.GetChild(2).GetComponent<Text>().text = "Rate App to get " + PelneVia.pelneVia.rateReward.coin.ToString() + " coins";
        watchVideo.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = PelneVia.pelneVia.coinWatchVideo.ToString();
        watchVideo.transform.GetChild(2).GetComponent<Text>().text = "Watch video to get " + PelneVia.pelneVia.coinWatchVideo.ToString() + " coins";
        SetTextItem();
	}
    /// <summary>
    /// Writes one balance to every non-null coin label. It runs after each balance read or change
    /// in this class, so all labels show the same number.
    /// </summary>
    void SetcoinNumber(int coins)
    {
        for (int i = 0; i < coinNumbers.Length; i++)
        {
            if(coinNumbers[i] != null)
            {
                coinNumbers[i].text = coins.ToString();
            }
        }
    }
    /// <summary>
    /// The video button is shown only when an ad is available and the video reward is above zero.
    /// The rate button stays only if KEY_RATE is still 0, the rate reward is above zero and a rate
    /// URL exists. The nodata placeholder appears only when neither button qualifies and there is
    /// no install item.
    /// </summary>
    void SetEnableButton()
    {
        bool checkNodata = true;
        if(Vungle.isAdvertAvailable() && PelneVia.pelneVia.coinWatchVideo > 0)
        {
            watchVideo.interactable = true;
            watchVideo.gameObject.SetActive(true);
            checkNodata = false;
        }
        else
        {
            watchVideo.interactable = false;
            watchVideo.gameObject.SetActive(false);
        }
        if(PlayerPrefs.GetInt(Valuables.KEY_RATE, 0) == 0 && PelneVia.pelneVia.rateReward.coin > 0 && !string.IsNullOrEmpty(PelneVia.pelneVia.rateReward.url))
        {
            rateApp.gameObject.SetActive(true);
            rateApp.interactable = true;
            checkNodata = false;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the rateApp label writes later in
            // Start still reach the button.
            Destroy(rateApp.gameObject);
        }
        if (checkNodata && !PelneVia.pelneVia.isHaveInstallItem())
            nodata.SetActive(true);
        else
            nodata.SetActive(false);
    }
    public void PlayVideo()
    {
        PelneVia.pelneVia.VideoAds.StartVideo();
    }
    public void ClosePopup()
    {
        // Acts only in scene 3. Anywhere else the call does nothing.
        if(Application.loadedLevel == 3)
        {
            GameController.action.gameState = Valuables.GameState.DELAY;
            StartCoroutine(IEClosePopup());
        }
    }
    IEnumerator IEClosePopup()
    {
        ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        yield return new WaitForSeconds(0.5f);
        // Deactivating this object stops its coroutines. No yield follows this line, though, so
        // the PLAYING assignment below still runs in the same step.
        gameObject.SetActive(false);
        GameController.action.gameState = Valuables.GameState.PLAYING;
    }
    public void BuyBoom()
    {
        BuyItem(Valuables.Item.BOOM);
    }
    public void BuyHammer()
    {
        BuyItem(Valuables.Item.HAMMER);
    }
    public void BuyRocket()
    {
        BuyItem(Valuables.Item.ROCKET);
    }
    public void BuySpiral()
    {
        BuyItem(Valuables.Item.SPIRAL);
    }
    /// <summary>
    /// Maps each item to its cost, its PlayerPrefs key and its label index. BuyChecker does the
    /// charging and saving. Only when it succeeds is the cached count raised and the label
    /// refreshed.
    /// </summary>
    void BuyItem(Valuables.Item item)
    {
        switch (item)
        {
            case Valuables.Item.HAMMER:
                if (BuyChecker(Valuables.COST_HAMMER, Valuables.KEYITEM[0]))
                {
                    hammerCount++;
                    AmountItem[2].text = hammerCount.ToString();
                    PelneVia.pelneVia.SendEvent("Buy HAMMER item successfull", "Shop", "click mua");
                }
                break;
            case Valuables.Item.BOOM:
                if (BuyChecker(Valuables.COST_BOOM, Valuables.KEYITEM[1]))
                {
                    boomCount++;
                    AmountItem[0].text = boomCount.ToString();
                    PelneVia.pelneVia.SendEvent("Buy BOOM item successfull", "Shop", "click mua");
                }
                break;
            case Valuables.Item.SPIRAL:
                if (BuyChecker(Valuables.COST_MAGIC, Valuables.KEYITEM[2]))
                {
                    spiralCount++;
                    AmountItem[3].text = spiralCount.ToString();
                    PelneVia.pelneVia.SendEvent("Buy SPIRAL item successfull", "Shop", "click mua");
                }
                break;
            case Valuables.Item.ROCKET:
                if (BuyChecker(Valuables.COST_ROCKET, Valuables.KEYITEM[3]))
                {
                    rocketCount++;
                    AmountItem[1].text = rocketCount.ToString();
                    PelneVia.pelneVia.SendEvent("Buy ROCKET item successfull", "Shop", "click mua");
                }
                break;
            default:
                break;
        }
    }
    void SetTextItem()
    {
        hammerCount = PlayerPrefs.GetInt(Valuables.KEYITEM[0], 0);
        boomCount = PlayerPrefs.GetInt(Valuables.KEYITEM[1], 0);
        spiralCount = PlayerPrefs.GetInt(Valuables.KEYITEM[2], 0);
        rocketCount = PlayerPrefs.GetInt(Valuables.KEYITEM[3], 0);
        AmountItem[2].text = hammerCount.ToString();
        AmountItem[0].text = boomCount.ToString();
        AmountItem[3].text = spiralCount.ToString();
        AmountItem[1].text = rocketCount.ToString();
    }
    /// <summary>
    /// Reads the coins and the item count fresh from PlayerPrefs, not from the cached fields. If
    /// the balance is short, it refreshes the labels, starts the warning flow and changes nothing
    /// else. Otherwise it saves count+1 and coins-cost. For example, 250 coins with a cost of 100
    /// leave 150 and raise a stored count of 2 to 3. A balance exactly equal to the cost is enough
    /// and leaves 0.
    /// </summary>
    bool BuyChecker(int itemCost, string keyItem)
    {
        int coins = PlayerPrefs.GetInt(Valuables.KEY_COIN, 0);
        int CurrentAmount = PlayerPrefs.GetInt(keyItem, 0);
        if (coins < itemCost)
        {
            SetcoinNumber(coins);
            Warning();
            return false;
        }
        PlayerPrefs.SetInt(keyItem, CurrentAmount + 1);
        coins -= itemCost;
        PlayerPrefs.SetInt(Valuables.KEY_COIN, coins);
        SetcoinNumber(coins);
        if(Application.loadedLevel == 3)
        {
            // In scene 3, GameController is told to re-read player items after the PlayerPrefs
            // write above.
            GameController.action.GetPlayerItem();
        }
        return true;
    }
    /// <summary>
    /// Only scenes 1 and 3 have a warning flow. In any other scene a shortfall is silent apart from
    /// the label refresh.
    /// </summary>
    public void Warning()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(IEWarning());
        }
        else if (Application.loadedLevel == 3)
        {
            StartCoroutine(IEPlayWarning());
        }
    }
    /// <summary>
    /// Swaps the shop for the warning in scene 1. It ends in WARNINGPOPUP, which HomeGetCoinShow
    /// checks to know which popup to hide.
    /// </summary>
    IEnumerator IEWarning()
    {
        Home.home.State = Home.HomeState.DELAY;
        ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
       
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        ShopPopup.SetActive(false);
        NotEnoughPopup.SetActive(true);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

        Home.home.State = Home.HomeState.WARNINGPOPUP;
    }
    public void CloseWarning()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(IECloseWarning());
        }
        else if (Application.loadedLevel == 3)
        {
            StartCoroutine(IEPlayCloseWarning());
        }
    }

    /// <summary>
    /// Reverses IEWarning, going back to the shop and ending in SHOPPING.
    /// </summary>
    IEnumerator IECloseWarning()
    {
        Home.home.State = Home.HomeState.DELAY;
        NotEnoughPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        NotEnoughPopup.SetActive(false);
        ShopPopup.SetActive(true);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

        Home.home.State = Home.HomeState.SHOPPING;
    }
    public void GetFreeCoinOpen()
    {
        if (Application.loadedLevel == 1)
        {
            // Saved before the coroutine starts because home_GetFreeCoinOpen and
            // home_GetFreeCoinClose both branch on it.
            homelaststate = Home.home.State;
            StartCoroutine(home_GetFreeCoinOpen());
        }
        else if (Application.loadedLevel == 2)
        {
            StartCoroutine(IESLOpenGetFreeCoin());
        }
        else if (Application.loadedLevel == 3)
        {
            StartCoroutine(Play_GetFreeCoinOpen());
        }
        // This event is sent whatever the scene index, including indices that open nothing.
        PelneVia.pelneVia.SendEvent("Get Free coin click", "Get Free Coins", "Click");
    }
    /// <summary>
    /// Always hides GetCoin first, so in scene 3 the free-coin popup is opened from the coin popup.
    /// </summary>
    IEnumerator Play_GetFreeCoinOpen()
    {
        GameController.action.gameState = Valuables.GameState.DELAY;
        GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        GetCoin.SetActive(false);
        GetFreeCoinPopup.SetActive(true);
        GetFreeCoinPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

        GameController.action.gameState = Valuables.GameState.GETFREECOIN;
    }
    public void GetFreeCoinClose()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(home_GetFreeCoinClose());
        }
        else if (Application.loadedLevel == 2)
        {
            // Scene 2 hands the closing to CameraMovement instead of using a coroutine here.
            CameraMovement.mcamera.GetFreeCoinClose();
        }
        else if (Application.loadedLevel == 3)
        {
            StartCoroutine(Play_GetFreeCoinClose());
        }
        // Forces a full garbage collection every time the free-coin popup closes.
        System.GC.Collect();
    }
    /// <summary>
    /// Does nothing unless there is LAN or carrier reachability. Otherwise it opens the rate URL,
    /// credits the reward, and sets KEY_RATE to a nonzero value, so SetEnableButton removes the
    /// rate button on later starts.
    /// </summary>
    public void GetRewardRateApp()
    {
        if (IsInternetConnection())
        {
            Application.OpenURL(PelneVia.pelneVia.rateReward.url);
            PelneVia.pelneVia.VideoAds.AddCoin(PelneVia.pelneVia.rateReward.coin);
            PlayerPrefs.SetInt(Valuables.KEY_RATE, 10);
            PelneVia.pelneVia.SendEvent("Rating app", "Get Free Coins", "Rate");
            rateApp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// True for either reachable network type. Reachability means a route exists, not that a
    /// request will succeed.
    /// </summary>
    public static bool IsInternetConnection()
    {
        bool check = false;
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            check = true;

        return check;
    }
    public void OpenGetCoin()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(HomeGetCoinShow());
        }
        else if (Application.loadedLevel == 2)
        {
            StartCoroutine(IESLOpenGetCoin());
        }
        else if(Application.loadedLevel == 3)
        {
            StartCoroutine(GamePlayGetCoinShow());
        }
    }

    public void CloseGetCoin()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(HomeGetCoinHide());
        }
        else if (Application.loadedLevel == 2)
        {
            CameraMovement.mcamera.GetCoinClose();
        }
        else if(Application.loadedLevel == 3)
        {
            StartCoroutine(GamePlayGetCoinHide());
        }
    }

    /// <summary>
    /// Returns from the free-coin popup to the coin popup and ends in BUYCOIN. GetCoin is activated
    /// here without a show clip.
    /// </summary>
    IEnumerator Play_GetFreeCoinClose()
	{
        lastgamestate = GameController.action.gameState;
        GameController.action.gameState = Valuables.GameState.DELAY;
        GetFreeCoinPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        GetFreeCoinPopup.SetActive(false);
        GetCoin.SetActive(true);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        GameController.action.gameState = Valuables.GameState.BUYCOIN;
	}

    /// <summary>
    /// Chooses where to return from lastgamestate, saved by IEPlayWarning. PREPARE shows the panel
    /// at GribManager.manager.Parent[4] again; any other value reopens the shop.
    /// </summary>
    IEnumerator IEPlayCloseWarning()
    {
        GameController.action.gameState = Valuables.GameState.DELAY;
        NotEnoughPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        NotEnoughPopup.SetActive(false);
        if(lastgamestate != Valuables.GameState.PREPARE)
        {
            ShopPopup.SetActive(true);
            yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
            GameController.action.gameState = Valuables.GameState.SHOPPING;
        }
        else
        {
            // The panel's Animator is enabled only for the show clip and disabled again after the
            // delay. The prepare branch in GamePlayGetCoinHide follows the same pattern.
            GribManager.manager.Parent[4].GetComponent<Animator>().enabled = true;
            GribManager.manager.Parent[4].GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
            yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
            GribManager.manager.Parent[4].GetComponent<Animator>().enabled = false;
            GameController.action.gameState = Valuables.GameState.PREPARE;
        }
    }

    /// <summary>
    /// Saves the previous state, then hides whichever view was on screen: the prepare panel if the
    /// state was PREPARE, otherwise the shop. That choice goes into isPrepare. ShopPopup is
    /// deactivated either way before the warning appears.
    /// </summary>
    IEnumerator IEPlayWarning()
    {
        lastgamestate = GameController.action.gameState;
        GameController.action.gameState = Valuables.GameState.DELAY;
        if (lastgamestate != Valuables.GameState.PREPARE)
        {
            ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
            isPrepare = false;
        }
        else
        {
            isPrepare = true;
            GribManager.manager.Parent[4].GetComponent<Animator>().enabled = true;
            // The Animator stays enabled here. It is disabled only after the panel is shown again.
            GribManager.manager.Parent[4].GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        }
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        ShopPopup.SetActive(false);
        NotEnoughPopup.SetActive(true);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

        GameController.action.gameState = Valuables.GameState.WARNING;
    }
    private void GamePlayOpenShop()
    {
        GameController.action.gameState = Valuables.GameState.DELAY;
        ShopPopup.SetActive(true);
        ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        // Invoke finds IEGamePlayOpenShop by its name string, which the compiler does not check.
        // Renaming that method silently stops SHOPPING from being set.
        Invoke("IEGamePlayOpenShop", Valuables.POPUP_DELAY_TIME);
    }
    void IEGamePlayOpenShop()
    {
        GameController.action.gameState = Valuables.GameState.SHOPPING;
    }

    /// <summary>
    /// Hides the shop or the warning, depending on the saved state, then deactivates both
    /// regardless. Either way only GetCoin is left visible. Only a SHOPPING origin clears
    /// isPrepare; coming from WARNING keeps the value set by IEPlayWarning.
    /// </summary>
    IEnumerator GamePlayGetCoinShow()
    {
        lastgamestate = GameController.action.gameState;
        GameController.action.gameState = Valuables.GameState.DELAY;
        if(lastgamestate == Valuables.GameState.SHOPPING)
        {
            ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
            isPrepare = false;
        }
        else if(lastgamestate == Valuables.GameState.WARNING)
        {
            NotEnoughPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        }
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        ShopPopup.SetActive(false);
        NotEnoughPopup.SetActive(false);
        GetCoin.SetActive(true);
        GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

        GameController.action.gameState = Valuables.GameState.BUYCOIN;
    }
    /// <summary>
    /// Goes back to the shop, or to the prepare panel when isPrepare is set, with the Animator
    /// enabled only for the show clip.
    /// </summary>
    IEnumerator GamePlayGetCoinHide()
    {
        GameController.action.gameState = Valuables.GameState.DELAY;
        GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        GetCoin.SetActive(false);
        if(!isPrepare)
        {
            ShopPopup.SetActive(true);
            ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
            yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

            GameController.action.gameState = Valuables.GameState.SHOPPING;
        }
        else
        {
            GribManager.manager.Parent[4].GetComponent<Animator>().enabled = true;
            GribManager.manager.Parent[4].GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
            yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
            GribManager.manager.Parent[4].GetComponent<Animator>().enabled = false;
            GameController.action.gameState = Valuables.GameState.PREPARE;
        }
    }


    /// <summary>
    /// Scene 2 has no shop branch, so the call does nothing there.
    /// </summary>
    public void OpenShop()
    {
        if(Application.loadedLevel == 1)
        {
            HomeOpenShop();
        }
        else if(Application.loadedLevel == 3)
        {
            GamePlayOpenShop();
        }
    }
    /// <summary>
    /// Only scene 1 closes the shop through this method. In scene 3, ClosePopup does the hiding.
    /// </summary>
    public void CloseShop()
    {
        if(Application.loadedLevel == 1)
        {
            HomeCloseShop();
        }
    }

    /// <summary>
    /// The shop appears by activation alone, with no show clip. SHOPPING is set after the delay by
    /// a name-based Invoke.
    /// </summary>
    void HomeOpenShop()
    {
        Home.home.State = Home.HomeState.DELAY;
        ShopPopup.SetActive(true);
        Invoke("IEHomeOpenshop", Valuables.POPUP_DELAY_TIME);
        PelneVia.pelneVia.SendEvent("Open Shop", "Shop", "Click");
    }
    void IEHomeOpenshop()
    {
        Home.home.State = Home.HomeState.SHOPPING;
    }
    void HomeCloseShop()
    {
        Home.home.State = Home.HomeState.DELAY;
        ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        Invoke("IEHomeCloseshop", Valuables.POPUP_DELAY_TIME);

    }
    /// <summary>
    /// Also deactivates this controller's object, and sets the home state back to NOTHING.
    /// </summary>
    void IEHomeCloseshop()
    {
        ShopPopup.SetActive(false);
        Home.home.State = Home.HomeState.NOTHING;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Always returns to the shop, whatever state GetCoin was opened from.
    /// </summary>
    IEnumerator HomeGetCoinHide()
    {
        Home.home.State = Home.HomeState.DELAY;
        GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        GetCoin.SetActive(false);
        ShopPopup.SetActive(true);
        ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

        Home.home.State = Home.HomeState.SHOPPING;
    }

    /// <summary>
    /// The saved value decides which popup plays the hide clip. Both popups are deactivated
    /// afterwards in any case.
    /// </summary>
    IEnumerator HomeGetCoinShow()
    {
        homelaststate = Home.home.State;
        Home.home.State = Home.HomeState.DELAY;
        if(homelaststate == Home.HomeState.SHOPPING)
        {
            ShopPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        }
        else if(homelaststate == Home.HomeState.WARNINGPOPUP)
        {
            NotEnoughPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        }
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        ShopPopup.SetActive(false);
        NotEnoughPopup.SetActive(false);
        GetCoin.SetActive(true);
        GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        Home.home.State = Home.HomeState.BUYCOIN;
    }
    /// <summary>
    /// From NOTHING the free-coin popup opens directly. From BUYCOIN the coin popup is hidden
    /// first. Any other saved state shows nothing new but still ends in GETPREECOIN after the
    /// delay.
    /// </summary>
    IEnumerator home_GetFreeCoinOpen()
	{
		Home.home.State = Home.HomeState.DELAY;
        if(homelaststate == Home.HomeState.NOTHING)
        {
            GetFreeCoinPopup.SetActive(true);
            GetFreeCoinPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        }
        else if(homelaststate == Home.HomeState.BUYCOIN)
        {
            GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
            yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
            GetCoin.SetActive(false);
            GetFreeCoinPopup.SetActive(true);
            GetFreeCoinPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
        }
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);

		Home.home.State = Home.HomeState.GETPREECOIN;
	}
	IEnumerator home_GetFreeCoinClose()
	{
        Home.home.State = Home.HomeState.DELAY;
        GetFreeCoinPopup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
        yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
        // homelaststate still holds the value saved at opening. Any value other than NOTHING
        // returns to the coin popup; NOTHING closes everything, including this object.
        if(homelaststate != Home.HomeState.NOTHING)
        {
            GetFreeCoinPopup.SetActive(false);
            GetCoin.SetActive(true);
            yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
            Home.home.State = Home.HomeState.BUYCOIN;
        }
        else
        {
            Home.home.State = Home.HomeState.NOTHING;
            GetFreeCoinPopup.SetActive(false);
            gameObject.SetActive(false);
        }
	}
  
	/// <summary>
	/// The scene-2 version, using CameraMovement's own lastState and state. From STOP, GetCoin
	/// opens at once and the wait follows. From POPUP, the map popup plays Popup1 for 0.5 s first.
	/// Any other state reaches BUYCOIN without showing GetCoin.
	/// </summary>
	IEnumerator IESLOpenGetCoin()
	{
		CameraMovement.mcamera.lastState  = CameraMovement.mcamera.state;
		CameraMovement.mcamera.state = CameraMovement.MapState.DELAY;
		if(CameraMovement.mcamera.lastState == CameraMovement.MapState.STOP)
		{
			GetCoin.SetActive(true);
			yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
		}
		else if(CameraMovement.mcamera.lastState == CameraMovement.MapState.POPUP)
		{
            CameraMovement.mcamera.PopUp.GetComponent<Animator>().Play("Popup1");
			yield return new WaitForSeconds(0.5f);
			GetCoin.SetActive(true);
		}
		CameraMovement.mcamera.state = CameraMovement.MapState.BUYCOIN;
	}
	/// <summary>
	/// Hides the map popup or the coin popup, whichever matches the saved state. It then shows the
	/// free-coin popup from every starting state and ends in GETFREECOIN.
	/// </summary>
	IEnumerator IESLOpenGetFreeCoin()
	{
		CameraMovement.mcamera.lastState  = CameraMovement.mcamera.state;
		CameraMovement.mcamera.state = CameraMovement.MapState.DELAY;
		if(CameraMovement.mcamera.lastState == CameraMovement.MapState.POPUP)
		{
            CameraMovement.mcamera.PopUp.GetComponent<Animator>().Play("Popup1");
			yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
			CameraMovement.mcamera.PopUp.SetActive(false);
		}
		else if(CameraMovement.mcamera.lastState == CameraMovement.MapState.BUYCOIN)
		{
			GetCoin.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
			yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
			GetCoin.gameObject.SetActive(false);
		}
		GetFreeCoinPopup.SetActive(true);
		GetFreeCoinPopup.GetComponent<Animator>().Play(Valuables.POPUP_SHOW_ANIMATION);
		yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
		CameraMovement.mcamera.state = CameraMovement.MapState.GETFREECOIN;
	}
}
