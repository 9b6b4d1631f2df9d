/*
 * Builds the grid in Awake from Preload.map, jewel types separated by ", ": each jewel is copied
 * from JewelObject under Parent[0] and stored in Jewels at its cell.
 */
using UnityEngine;

// The board: builds the jewels of Preload.map, read in WriteMaptoFile's snake order.
public class GribManager : MonoBehaviour {
	public static GribManager manager;
	public GameObject[] Parent;
	public int mapSizeX = 7, mapSizeY = 7;
	public GameObject JewelObject;
	public Jewel[,] Jewels;

	void Awake(){
		manager = this;
		Jewels = new Jewel[mapSizeX, mapSizeY];
		string[] types = Preload.map.Split(new string[]{", "}, System.StringSplitOptions.RemoveEmptyEntries);
		for(int k = 0; k < types.Length; k++){
			int y = k / mapSizeX;
			// With width 7, k = 7 lands at (6, 1) and k = 8 at (5, 1).
			int x = y % 2 == 0 ? k % mapSizeX : mapSizeX - 1 - k % mapSizeX;
			Jewel jewel = ((GameObject)Instantiate(JewelObject)).GetComponent<Jewel>();
			jewel.transform.SetParent(Parent[0].transform, false);
			jewel.JewelType = int.Parse(types[k]);
			jewel.JewelPosition = new Vector2(x, y);
			jewel.transform.localPosition = new Vector3(x * Valuables.cellSize, y * Valuables.cellSize, 0);
			Jewels[x, y] = jewel;
		}
	}
}
