/*
 * Moves an object by building a throwaway legacy animation clip at runtime. Linear curves carry
 * its local x and y from a start point to the target over duration; two overloads also add a fixed
 * z. A further curve drives the Animation component's enabled flag from 1 to 0. The clip is stored
 * under the name Moveto, replacing an earlier one, played at once and destroyed after duration
 * seconds.
 */
using UnityEngine;

public class Ulti:MonoBehaviour {
	public static void MoveTo(GameObject obj, Vector2 NewPos, float duration){
		// Only this overload activates the object first, and it destroys the old clip asset
		// instead of removing it from the component.
		obj.SetActive(true);
		Animation anim = obj.GetComponent<Animation>();
		// A clip count above one is taken to mean an earlier Moveto clip is still attached.
		if(anim.GetClipCount() > 1)
		{
			Destroy(anim.GetClip("Moveto"));
		}
		anim.enabled = true;
		AnimationClip ac = new AnimationClip();
		AnimationCurve xcurve = AnimationCurve.Linear (0, obj.transform.localPosition.x, duration, NewPos.x);
		AnimationCurve ycurve = AnimationCurve.Linear (0, obj.transform.localPosition.y, duration, NewPos.y);
		AnimationCurve enabled = AnimationCurve.Linear(0, 1, duration, 0);
		ac.SetCurve("", typeof(Transform), "localPosition.x", xcurve);
		ac.SetCurve("", typeof(Transform), "localPosition.y", ycurve);
		ac.SetCurve("", typeof(Animation), "m_Enabled", enabled);
		// finally, add the the animation to the animation component.
		anim.AddClip(ac, "Moveto");
		
		anim.Play ("Moveto");
		Destroy (ac, duration);
	}
	
	public static void MoveTo(GameObject obj, Vector2 NewPos, float duration , float z)
	{
		Animation anim = obj.GetComponent<Animation>();
		if(anim.GetClipCount() > 1)
		{
			anim.RemoveClip("Moveto");
		}
		anim.enabled = true;
		AnimationClip ac = new AnimationClip();
		AnimationCurve xcurve = AnimationCurve.Linear (0, obj.transform.localPosition.x, duration, NewPos.x);
		AnimationCurve ycurve = AnimationCurve.Linear (0, obj.transform.localPosition.y, duration, NewPos.y);
		// Start and end values are both z, so depth stays fixed during the move.
		AnimationCurve zcurve = AnimationCurve.Linear (0, z, duration, z);
		AnimationCurve enabled = AnimationCurve.Linear(0, 1, duration, 0);
		ac.SetCurve("", typeof(Transform), "localPosition.x", xcurve);
		ac.SetCurve("", typeof(Transform), "localPosition.y", ycurve);
		ac.SetCurve("", typeof(Transform), "localPosition.z", zcurve);
		ac.SetCurve("", typeof(Animation), "m_Enabled", enabled);
		// finally, add the the animation to the animation component.
		anim.AddClip(ac, "Moveto");
		
		anim.Play ("Moveto");
		Destroy (ac, duration);
	}
	
	/// <summary>
	/// The curves begin at startpos rather than the current position, so the object is placed there
	/// on the first frame.
	/// </summary>
	public static void MoveTo(GameObject obj, Vector2 startpos, Vector2 NewPos, float duration , float z)
	{
		Animation anim = obj.GetComponent<Animation>();
		if(anim.GetClipCount() > 1)
		{
			anim.RemoveClip("Moveto");
		}
		anim.enabled = true;
		AnimationClip ac = new AnimationClip();
		AnimationCurve xcurve = AnimationCurve.Linear (0, startpos.x, duration, NewPos.x);
		AnimationCurve ycurve = AnimationCurve.Linear (0, startpos.y, duration, NewPos.y);
		AnimationCurve zcurve = AnimationCurve.Linear (0, z, duration, z);
		AnimationCurve enabled = AnimationCurve.Linear(0, 1, duration, 0);
		ac.SetCurve("", typeof(Transform), "localPosition.x", xcurve);
		ac.SetCurve("", typeof(Transform), "localPosition.y", ycurve);
		ac.SetCurve("", typeof(Transform), "localPosition.z", zcurve);
		ac.SetCurve("", typeof(Animation), "m_Enabled", enabled);
		// finally, add the the animation to the animation component.
		anim.AddClip(ac, "Moveto");
		
		anim.Play ("Moveto");
		Destroy (ac, duration);
	}
}
