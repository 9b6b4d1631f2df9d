/*
 * Serializable name, caption, description, link and picture strings for a Facebook share.
 */
using System;

[Serializable]
public class FacebookShare
{
	public string name;
	public string caption;
	public string description;
	public string link;
	public string picture;
}
