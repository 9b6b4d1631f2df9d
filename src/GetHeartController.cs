/*
 * Shows the buy button at start only when saved coins exceed 100, otherwise hides it.
 */
using UnityEngine;

public class GetHeartController : MonoBehaviour {
	
	// variables
	public GameObject buttonBuy;

	void Start () {
		int c = PlayerPrefs.GetInt(Valuables.KEY_COIN, 0);
		if(c>100){
			buttonBuy.SetActive(true);
		}else{
			buttonBuy.SetActive(false);
		}
	}
}
