/*
 * Serializable install offer; PelneVia checks its installUrl and its coin reward.
 */
using UnityEngine;

[System.Serializable]
public class InstallItem{
	public int id;
	public string name;
	public string description;
	public Sprite icon;
	public string installUrl;
	public int coin;
}
