/*
 * Shows one install-for-coins row. SetInfo copies the item's name, description, coin reward and
 * icon into the UI, and enables the button only while its "installed-" flag is 0. InstallNow opens
 * the URL, sets that flag, credits the coins and removes the entry from InstallApp, so later list
 * builds skip it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstallAppItem : MonoBehaviour {
    public InstallItem iteminfo;
    public Image icon;
    public Text description, coin, appname;
    public GameObject Loading;
    public Button GetButton;
    private bool isLoaded;
	
    public void SetInfo()
    {
        appname.text = iteminfo.name;
        description.text = iteminfo.description;
        coin.text = iteminfo.coin.ToString();
        icon.sprite = iteminfo.icon;
        GetButton.interactable = false;
        if (PlayerPrefs.GetInt("installed-" + iteminfo.installUrl, 0) == 0)
        {
            GetButton.interactable = true;
        }
    }

    public void InstallNow()
    {
        Application.OpenURL(iteminfo.installUrl);
        PlayerPrefs.SetInt("installed-" + iteminfo.installUrl, 1);
        PelneVia.pelneVia.VideoAds.AddCoin(iteminfo.coin);
        PelneVia.pelneVia.SendEvent("Install app: " + iteminfo.name, "Get Free Coins", "Click");
        PelneVia.pelneVia.InstallApp.Remove(iteminfo);
        GetButton.gameObject.SetActive(false);
    }
}
