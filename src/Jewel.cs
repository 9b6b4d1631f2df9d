/*
 * One board piece: its type, grid cell and flags; ChangeToCry skips destroyed jewels.
 */
using UnityEngine;

public class Jewel : MonoBehaviour {
	public int JewelType;
	public Vector2 JewelPosition;
	public bool isMove, isDestroy;
	public Animator RenderAnimator;

	public void ChangeToCry(){
		if(!isDestroy)
			RenderAnimator.Play("cry");
	}
}
