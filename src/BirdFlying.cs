/*
 * Holds the Animator of one bird effect listed by EffectManager.
 */
using UnityEngine;

public class BirdFlying : MonoBehaviour {
	public Animator animator;
}
