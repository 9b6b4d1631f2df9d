/*
 * Fills a scrolling container with app entries from the PelneVia singleton's MoreApp list, two per
 * column in landscape or two per row in portrait. ShowMoreApp starts the Spawner coroutine, which
 * sizes the container and then creates one entry per frame through the InsItem methods. Each call
 * overwrites the shared mrect and tmp fields. HideMoreApp destroys the created entries and
 * deactivates this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoreApp : MonoBehaviour {
	public List<GameObject> MoreAppItem;
	public GameObject[] ItemPrefab;
	public GameObject Container;
	
	
	GameObject tmp;
	RectTransform mrect;
	
	float contentSize=0;
	
	IEnumerator Spawner()
	{
		int count =8;
		if(count < PelneVia.pelneVia.MoreApp.Count)
			count = PelneVia.pelneVia.MoreApp.Count;

		// Content length is 295 per pair of entries, rounded up, and count is never below 8. For
		// example, 3 apps give 4 pairs and 1180, while 11 apps give 6 pairs and 1770.
		contentSize = (count / 2 + count % 2) * 295;
		mrect = Container.GetComponent<RectTransform>();

		if (Screen.orientation == ScreenOrientation.LandscapeRight || Screen.orientation == ScreenOrientation.LandscapeLeft) 
		{
			mrect.sizeDelta = new Vector2(
				contentSize - 140 , mrect.sizeDelta.y);
			mrect.anchoredPosition = new Vector2( contentSize / 2 ,mrect.anchoredPosition.y);
			
			int j = 0;
			
			// Even indexes use the first prefab on side 1, and odd indexes use the second on side
			// -1. j rises after each odd index, so it always equals i / 2.
			for (int i = 0; i < PelneVia.pelneVia.MoreApp.Count; i+=1) 
			{
				if ( i % 2 == 0 ) 
				{
					InsItemHorizontal(i, j, ItemPrefab[0], true, 1);
				} 
				else 
				{
					InsItemHorizontal(i, j, ItemPrefab[1], true, -1);
					j++;
				}
				// Yielding after each entry spreads the instantiation over several frames.
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			mrect.sizeDelta = new Vector2(  mrect.sizeDelta.x  , contentSize + 10);
			mrect.anchoredPosition = new Vector2( mrect.anchoredPosition.x, - contentSize / 2 - 140);
			
			int j = 0;
			
			for (int i = 0; i < PelneVia.pelneVia.MoreApp.Count; i+=1) 
			{
				if( i % 2 == 0) 
				{
					InsItemVertical(i, j, ItemPrefab[0], true, 1);
				}
				else 
				{
					InsItemVertical(i, j, ItemPrefab[1], true, -1);
					j++;
				}
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	void InsItemHorizontal(int index, int pair, GameObject prefab, bool withInfo, int side)
	{
		tmp = (GameObject) Instantiate(prefab);
		mrect = tmp.GetComponent<RectTransform>();
		mrect.SetParent(Container.transform, false);
		mrect.anchoredPosition = new Vector2(pair * 295, side * mrect.anchoredPosition.y );
		
		// The second entry of each pair also gets fixed vertical offsets of -20 and 10.
		if(side < 0)
		{
			mrect.offsetMax = new Vector2(mrect.offsetMax.x,-20);
			mrect.offsetMin = new Vector2(mrect.offsetMin.x,10);
		}
		
		if(withInfo == true){
			tmp.GetComponent<Item>().SetItem(PelneVia.pelneVia.MoreApp[index]);
		}
		MoreAppItem.Add(tmp);
	}
	
	void InsItemVertical(int index, int pair, GameObject prefab, bool withInfo,  int side)
	{
		tmp = (GameObject) Instantiate(prefab);
		mrect = tmp.GetComponent<RectTransform>();
		mrect.SetParent(Container.transform, false);
		mrect.anchoredPosition = new Vector2( side * mrect.anchoredPosition.x,  - pair * 295);

		if(side < 0)
		{
			mrect.offsetMax = new Vector2(-20 , mrect.offsetMax.y);
			mrect.offsetMin = new Vector2(10, mrect.offsetMin.y);
		}
		
		if(withInfo == true){
			tmp.GetComponent<Item>().SetItem(PelneVia.pelneVia.MoreApp[index]);
		}
		MoreAppItem.Add(tmp);
	}
	
	/// <summary>
	/// The list is not cleared here; ShowMoreApp replaces it with a new one before spawning again.
	/// </summary>
	public void HideMoreApp()
	{
		for(int i=0;i<MoreAppItem.Count;i++){
			MoreAppItem[i].GetComponent<Item>().DestroyItem();
		}
		this.gameObject.SetActive(false);
	}
	
	public void ShowMoreApp()
	{
		if(PelneVia.pelneVia.MoreApp != null){
			MoreAppItem = new List<GameObject>();
			StartCoroutine(Spawner());
		}
	}
}
