using UnityEngine;

// The level maps, one per line of Resources/Maps.txt.
public class DataLoader {
	public static string[] MyData = Resources.Load<TextAsset>("Maps").text.Split(new char[]{'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
}
