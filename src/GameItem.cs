/*
 * Holds an item type and an amount for a game object.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
	public Valuables.Item Type;
	public int Amount;
}
