/*
 * Serializable image texture and message text for a Twitter share.
 */
using System;
using UnityEngine;

[Serializable]
public class TwiterShare
{
	public Texture2D twitterImage;
	public string message;
}
