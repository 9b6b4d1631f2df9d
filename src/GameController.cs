/*
 * Holds a round's state and clears matched jewels. Start loads the four item counts from
 * PlayerPrefs and sets PREPARE, StartGame hides GribManager.Parent[4] and sets PLAYING, and
 * ShowGameOver sets LOSE and shows GameOverUI. RuleChecker looks along the row and column through
 * one jewel of GribManager's grid and removes every jewel of a run of three or more.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	public static GameController action;
	public Valuables.GameState gameState;
	public GameObject Videoads;
	public int[] rItemIndex;
	public Jewel lastJewel;
	public int[] ItemCount = new int[4];

	void Awake(){
		action = this;
	}

	void Start(){
		GetPlayerItem();
		gameState = Valuables.GameState.PREPARE;
	}

	public void GetPlayerItem(){
		for(int i = 0; i < ItemCount.Length; i++)
			ItemCount[i] = PlayerPrefs.GetInt(Valuables.KEYITEM[i], 0);
	}

	public void StartGame(){
		GribManager.manager.Parent[4].SetActive(false);
		gameState = Valuables.GameState.PLAYING;
	}

	public void ShowGameOver(){
		gameState = Valuables.GameState.LOSE;
		GPButtonController.buttoncontroller.GameOverUI.SetActive(true);
	}

	// Clears every run of 3 or more of the jewel's type through its cell, across and down.
	public bool RuleChecker(Jewel jewel){
		List<Jewel> hits = Run(jewel, 1, 0);
		// A jewel where a row run and a column run cross appears in both lists; the isDestroy
		// check below removes it only once.
		hits.AddRange(Run(jewel, 0, 1));
		foreach(Jewel j in hits){
			if(j.isDestroy)
				continue;
			j.isDestroy = true;
			// The cell is emptied at once, as Destroy only takes effect at the end of the frame,
			// so later checks see the gap.
			GribManager.manager.Jewels[(int)j.JewelPosition.x, (int)j.JewelPosition.y] = null;
			Destroy(j.gameObject);
		}
		return hits.Count > 0;
	}

	// The jewels of the jewel's type in an unbroken line through its cell along (dx, dy), if 3 or more.
	List<Jewel> Run(Jewel jewel, int dx, int dy){
		GribManager g = GribManager.manager;
		List<Jewel> run = new List<Jewel>{jewel};
		for(int s = -1; s <= 1; s += 2){
			int x = (int)jewel.JewelPosition.x + s * dx, y = (int)jewel.JewelPosition.y + s * dy;
			while(x >= 0 && y >= 0 && x < g.mapSizeX && y < g.mapSizeY && g.Jewels[x, y] != null && g.Jewels[x, y].JewelType == jewel.JewelType){
				run.Add(g.Jewels[x, y]);
				x += s * dx;
				y += s * dy;
			}
		}
		// Example: type 2 at (3,0) with type 2 at (2,0) and (4,0) gives three jewels; with (2,0)
		// alone it gives two, so an empty list.
		return run.Count >= 3 ? run : new List<Jewel>();
	}

	public void EnableClick(Jewel jewel){
		if(gameState == Valuables.GameState.DELAY)
			gameState = Valuables.GameState.PLAYING;
	}

	public void ExeAllTornado(){
		foreach(Jewel j in GribManager.manager.Jewels)
			if(j != null && !j.isDestroy)
				RuleChecker(j);
		EnableClick(lastJewel);
	}
}
