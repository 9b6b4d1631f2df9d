/*
 * On enable, and only while isLoaded is false, adds one InstallAppItem row for each InstallApp
 * entry whose "installed-" PlayerPrefs flag is still 0. It then moves the list's anchored y to
 * -500.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstallAppController : MonoBehaviour {

    public GameObject ItemPrefab;

    public Transform ListParent;
    private GameObject ItemTmp;
    private InstallAppItem ScriptTmp;

    private bool isLoaded;

    void OnEnable()
    {
        if (!isLoaded)
        {
            AppItemToList();
        }
    }
    void AppItemToList()
    {
        for (int i = 0; i < PelneVia.pelneVia.InstallApp.Count; i++)
        {
            if (PlayerPrefs.GetInt("installed-" + PelneVia.pelneVia.InstallApp[i].installUrl, 0) == 0)
            {
                ItemTmp = (GameObject)Instantiate(ItemPrefab);
                ItemTmp.transform.SetParent(ListParent.transform, false);
                ScriptTmp = ItemTmp.GetComponent<InstallAppItem>();
                ScriptTmp.iteminfo = PelneVia.pelneVia.InstallApp[i];
                ScriptTmp.SetInfo();
            }
            // Set inside the loop, so an empty InstallApp list leaves it false and the next enable
            // tries again.
            isLoaded = true;
        }

        RectTransform rect = ListParent.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -500);
    }

}
