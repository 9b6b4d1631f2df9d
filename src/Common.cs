/*
 * Tweens plain objects, jewels and birds with coroutines, then hands control back to
 * GameController. Each public move method starts one coroutine. When a jewel arrives, it is
 * snapped into place and checked by GameController.action.RuleChecker. If it formed nothing and
 * was the last jewel set moving, it is made clickable again after 0.2 seconds. Every jewel
 * coroutine shares lastObj and overwrites it when it starts, so that hand-back belongs to the most
 * recent mover. An optional nextstep coroutine is started once a move finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Common : MonoBehaviour {

	public static Common common;
	public Jewel lastObj;
	/// <summary>
	/// Static flag that lets the landing sound burst in the static moveFromLocal play once; Awake
	/// clears it again.
	/// </summary>
	static bool isDone;

	void Awake(){
		common = this;
		isDone = false;
	}

	public void moveTolocal(GameObject Obj, Vector3 _endLocalposition, float _time, IEnumerator nextstep){
		StopCoroutine ("IEmoveTolocal");
		StartCoroutine (IEmoveTolocal (Obj, _endLocalposition, _time, nextstep));	
	}
	public void moveTolocal(BirdFlying Obj, Vector3 _endLocalposition, float _time, IEnumerator nextstep){
		StopCoroutine ("IEmoveTolocal1");
		StartCoroutine (IEmoveTolocal1 (Obj, _endLocalposition, _time, nextstep));	
	}

	/// <summary>
	/// With singlemove false the jewel still lands and is rule-checked but never re-enables
	/// clicking.
	/// </summary>
	public void moveTolocal(Jewel Obj, Vector3 _endLocalposition, float _time, IEnumerator nextstep = null, bool singlemove = true){
		StopCoroutine ("IEmoveTolocal");
		StartCoroutine (IEmoveTolocal (Obj, _endLocalposition, _time, nextstep, singlemove));	
	}
	
	public void moveFromList(Jewel Obj, List<Vector2> listPosition, float speed){
		StopCoroutine ("IEmoveFromList");
		StartCoroutine (IEmoveFromList (Obj, listPosition, speed));	
	}
	public void moveFromLocal(Jewel Obj, Vector2 targetLocalPosition, float speed){
		StopCoroutine ("IEmoveFromLocal");
		StartCoroutine (IEmoveFromLocal (Obj, targetLocalPosition, speed));	
	}
	public void moveEffectTo(GameObject Obj, Vector3 _endLocalposition, float speed, IEnumerator nextstep = null){
		StopCoroutine ("IEmoveEffectTo");
		StartCoroutine (IEmoveEffectTo (Obj, _endLocalposition, speed, nextstep));	
	}
	IEnumerator IEmoveTolocal(GameObject Obj, Vector3 _endLocalposition, float _time, IEnumerator nextstep = null){
		Vector3 _startLocalposition = Obj.transform.localPosition;
		float timePassed = 0f;
		// The distance test uses the start point, so a move that begins within 0.05 of its target
		// in x and y skips the loop and just snaps.
		while (Vector2.Distance(_startLocalposition, _endLocalposition) > 0.05f && timePassed < _time){
			timePassed += Time.deltaTime;
			// The ratio can pass 1 on the last frame and Lerp clamps it: _time 0.5 with 0.2-second
			// frames gives 0.4, 0.8, then 1.2, which lands on the end point.
			float percentageComplete = timePassed / _time;
			Obj.transform.localPosition = Vector3.Lerp(_startLocalposition, _endLocalposition, percentageComplete);
			yield return null;
		}
		Obj.transform.localPosition = _endLocalposition;
		if(nextstep != null)	{
			StartCoroutine(nextstep);
		}
	}
	IEnumerator IEmoveTolocal(Jewel Obj, Vector3 _endLocalposition, float _time, IEnumerator nextstep = null, bool singlemove = true){
		Vector3 _startLocalposition = Obj.transform.localPosition;
		float timePassed = 0f;
		lastObj = Obj;
		Obj.isMove = true;

		while (Vector2.Distance(_startLocalposition, _endLocalposition) > 0.05f && timePassed < _time){
			timePassed += Time.deltaTime;
			float percentageComplete = timePassed / _time;
			// A destroyed jewel compares equal to null in Unity, so the coroutine exits here
			// without landing logic or nextstep.
			if(Obj != null){
				Obj.transform.localPosition = Vector3.Lerp(_startLocalposition, _endLocalposition, percentageComplete);
			}else {
				yield break;
			}
			yield return null;
		}

		if(!Obj.isDestroy){
			// Snaps to the jewel's grid cell rather than the requested end: JewelPosition (2,3)
			// with cellSize 0.8 gives (1.6, 2.4), keeping only the end z.
			Obj.transform.localPosition = new Vector3(Obj.JewelPosition.x * Valuables.cellSize, Obj.JewelPosition.y * Valuables.cellSize, _endLocalposition.z);
		}
		Obj.isMove = false;
		Obj.ChangeToCry();
		if(!Obj.isDestroy){
			if(GameController.action.RuleChecker(Obj)){
				lastObj = null;
			}else {
				// Only the jewel whose move started last re-enables input, so when several move
				// together at most one of them hands clicks back.
				if(lastObj ==  Obj && singlemove){
					GameController.action.lastJewel = Obj;
					yield return new WaitForSeconds(0.2f);
					GameController.action.EnableClick(Obj);
				}
			}
		}

		Obj.ChangeToCry();
		if(nextstep != null)	{
			StartCoroutine(nextstep);
		}
	}
	
	/// <summary>
	/// Waits one second before moving, then on arrival fires animator trigger 0, adds the bird to
	/// EffectManager's birdFlyingBox and hides it.
	/// </summary>
	IEnumerator IEmoveTolocal1(BirdFlying Obj, Vector3 _endLocalposition, float _time, IEnumerator nextstep = null){
    	yield return new WaitForSeconds(1f);
		Vector3 _startLocalposition = Obj.transform.localPosition;
		float timePassed = 0f;
		while (Vector2.Distance(_startLocalposition, _endLocalposition) > 0.05f && timePassed < _time){
			timePassed += Time.deltaTime;
			float percentageComplete = timePassed / _time;
			Obj.transform.localPosition = Vector3.Lerp(_startLocalposition, _endLocalposition, percentageComplete);
			yield return null;
		}
		Obj.transform.localPosition = _endLocalposition;
		Obj.animator.SetTrigger (0);
		EffectManager.manager.birdFlyingBox.Add (Obj);
		Obj.gameObject.SetActive (false);
		if(nextstep != null)	{
			StartCoroutine(nextstep);
		}
	}
	
	IEnumerator IEmoveFromList(Jewel Obj, List<Vector2> listPosition , float speed){
		lastObj = Obj;
		int index = 0;
		float speedFactor = 1;
		Obj.isMove = true;
		while (index < listPosition.Count){
			Vector3 endLocalPosition = listPosition[index];
			// Steps that change column move 10% faster than straight drops.
			if(Obj.transform.localPosition.x != endLocalPosition.x){
				speedFactor = 1.1f;
			}else{
				speedFactor = 1;
			}
			// Moves only while the jewel sits more than 0.1 above the waypoint, so waypoints are
			// expected at or below the current height; a level one is just snapped to.
			while(Obj.transform.localPosition.y - endLocalPosition.y > 0.1f){
				Obj.transform.localPosition = Vector3.MoveTowards(Obj.transform.localPosition,endLocalPosition, Time.deltaTime * speed * speedFactor);
				yield return null;
			}
			Obj.transform.localPosition = endLocalPosition;
			// Registers the jewel in the grid at its JewelPosition after every waypoint.
			GribManager.manager.Jewels[(int)Obj.JewelPosition.x,(int)Obj.JewelPosition.y] = Obj;
			index ++;
		}
		Obj.isMove = false;
		Obj.ChangeToCry();
		Obj.RenderAnimator.Play ("bounce");
		if(GameController.action.RuleChecker(Obj)){
			lastObj = null;
		}else{
			if(lastObj ==  Obj){
				yield return new WaitForSeconds(0.2f);
				// A pending tornado replaces the click re-enable: all tornadoes run and the flag
				// is cleared.
				if(EffectManager.manager.isTornado){
					GameController.action.ExeAllTornado();
					EffectManager.manager.isTornado = false;
				}else {
					GameController.action.EnableClick(Obj);
				}
			}
		}
	}

	/// <summary>
	/// Static, so the caller must start it; it drops the jewel like IEmoveFromLocal but without the
	/// rule check or lastObj.
	/// </summary>
	public static IEnumerator moveFromLocal(Jewel Obj, Vector3 targetLocalPosition, float speed){
			while(Obj.transform.localPosition.y - targetLocalPosition.y > 0.1f){
				Obj.transform.localPosition = Vector3.MoveTowards(Obj.transform.localPosition,targetLocalPosition, Time.deltaTime * speed);
				yield return null;
			}
			Obj.transform.localPosition = targetLocalPosition;
				if(!isDone){
					isDone = true;
					for(int i =0; i< 10; i++){
						SoundController.Sound.Play (12);
						yield return new WaitForSeconds (0.05f);
					}
					
				}
	}

	/// <summary>
	/// Same drop for a single target, except the landing logic is skipped when the jewel is marked
	/// destroyed.
	/// </summary>
	IEnumerator IEmoveFromLocal(Jewel Obj, Vector2 targetLocalPosition, float speed){
		
		Vector3 endLocalPosition = targetLocalPosition;
		lastObj = Obj;
		Obj.isMove = true;
		while(Obj.transform.localPosition.y - endLocalPosition.y > 0.1f){
			Obj.transform.localPosition = Vector3.MoveTowards(Obj.transform.localPosition,endLocalPosition, Time.deltaTime * speed);
			yield return null;
		}
		Obj.transform.localPosition = targetLocalPosition;
		Obj.isMove = false;

		Obj.ChangeToCry();
		Obj.RenderAnimator.Play ("bounce");
		if(!Obj.isDestroy){
			if(GameController.action.RuleChecker(Obj)){
				lastObj = null;
			}else{
				if(lastObj ==  Obj){
					yield return new WaitForSeconds(0.2f);
					if(EffectManager.manager.isTornado){
						GameController.action.ExeAllTornado();
						EffectManager.manager.isTornado = false;
					}else {
						GameController.action.EnableClick(Obj);
					}
				}
			}
		}
	}
	/// <summary>
	/// Moves in world space at constant speed, finishing within 0.1 of the target in x and y.
	/// </summary>
	IEnumerator IEmoveEffectTo(GameObject Obj, Vector3 _endposition, float _speed, IEnumerator nextstep = null){
		while(Vector2.Distance(Obj.transform.position, _endposition) > 0.1f){
			Obj.transform.position = Vector3.MoveTowards(Obj.transform.position,_endposition, Time.deltaTime * _speed);
			yield return null;
		}
		Obj.transform.position = _endposition;
		if(nextstep != null){
			StartCoroutine(nextstep);
		}
	}
}
