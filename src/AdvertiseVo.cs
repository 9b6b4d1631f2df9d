/*
 * Serializable record holding a thumbnail URL string and an app URL string.
 */
using System;

[Serializable]
public class AdvertiseVo
{
	public string thumbnailUrl;
	public string appUrl;	
}
