/*
 * Fills one list entry from a MoreVo. The title and description are shortened, the star string is
 * parsed and turned into extra copies of the Star template, and the sprite is assigned. Clicking
 * the entry opens its appUrl, and MoreApp removes entries through DestroyItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
	private const int TITLE_CHAR_LIMIT = 15;
	private const int DES_CHAR_LIMIT = 60;

	MoreVo item;

	public Text Description;
	public Text Title;
	public Image image;
	public GameObject Star;

	WWW www;

	public void SetItem(MoreVo _item)
	{
		item = _item;
		Description.text = getLimit(item.description, DES_CHAR_LIMIT);
		Title.text = getLimit(item.title, TITLE_CHAR_LIMIT);
		// star must hold an integer string, or int.Parse throws.
		setStar(int.Parse(item.star));
		image.sprite = item.thumbnailUrl;
	}

	/// <summary>
	/// Creates one copy fewer than stars, each 15 units further along. With stars 3, the copies sit
	/// at +15 and +30, stacked upward in landscape and to the right otherwise.
	/// </summary>
	void setStar(int stars)
	{
		if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) 
		{
			for (int i = 1; i < stars; i++) 
			{
				GameObject starx = (GameObject)Instantiate (Star);
				starx.transform.SetParent (transform, false);
				RectTransform rstarx = starx.GetComponent<RectTransform>();
				rstarx.anchoredPosition = new Vector2(rstarx.anchoredPosition.x, rstarx.anchoredPosition.y + 15 * i);
			}
		} 

		else 
		{
			for (int i = 1; i < stars; i++) 
			{
				GameObject starx = (GameObject)Instantiate (Star);
				starx.transform.SetParent (transform, false);
				RectTransform rstarx = starx.GetComponent<RectTransform>();
				rstarx.anchoredPosition = new Vector2(rstarx.anchoredPosition.x + 15 * i, rstarx.anchoredPosition.y);
			}
		}
	}

	string getLimit (string input, int limit)
	{
		// Text of limit or more characters is cut to limit and gets "..." appended, so a
		// 15-character title becomes 18 characters.
		if(input.Length >= limit)
		{
			return input.Substring(0,limit) + "...";
		}
		return input;
	}
	
	public void DestroyItem()
	{
		Destroy(gameObject);
	}
	
	public void ItemClick()
	{
		Application.OpenURL (item.appUrl);
	}
}
