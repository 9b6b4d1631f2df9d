/*
 * Exposes its latest awoken instance statically, with its bird effects and a tornado flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour {
	public static EffectManager manager;
	public List<BirdFlying> birdFlyingBox = new List<BirdFlying>();
	public bool isTornado;

	void Awake(){
		manager = this;
	}
}
