/*
 * Serializable sprite and URL that VGAdsController uses for the full-screen promotion.
 */
using UnityEngine;


[System.Serializable]
public class CrossPromotionVo{
	public Sprite image;
	public string url;	
}
