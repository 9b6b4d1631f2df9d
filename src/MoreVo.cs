/*
 * Serializable data for one promoted app entry that Item renders.
 */
using UnityEngine;

[System.Serializable]
public class MoreVo{
	public string appUrl;
	public string description;
	public string star;
	public Sprite thumbnailUrl;
	public string title;
}
