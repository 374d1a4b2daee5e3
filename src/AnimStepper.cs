/*
 * Poses the target's animation clips one at a time at seven evenly spaced points, advancing on
 * each release of keypad 3. Start collects the clip names, StepNext picks the clip and step, and
 * Update re-samples that pose every frame.
 */
using UnityEngine;
using System.Collections;

public class AnimStepper : MonoBehaviour {
	public GameObject target;
	private int cranim;
	private int numsteps = 7;
	private int crstep = -1;
	private string crname = string.Empty;
	private float crtime;
	private Animation anim;
	private ArrayList clips = new ArrayList();
	
	void Start()  {
		if (target)
		{
			anim = target.GetComponent<Animation>();
			foreach(AnimationState state in anim)
			{ clips.Add(state.name); Debug.Log(state.name); }
		}	
	}
	
	void StepNext()
	{
		crstep++;
		if (crstep == numsteps)
		{
			anim[crname].weight = 0;
			anim[crname].enabled = false;
			crstep = 0;
			cranim++;
			if (cranim >= anim.GetClipCount())
			{ cranim = 0; }
		}
		
		crname = (string)clips[cranim];
		// With seven steps, step 3 gives 3/6 = 0.5. After step 6, the next call disables this clip
		// and moves to the next one, wrapping to the first.
		crtime = Mathf.Clamp01((1f/(numsteps-1))*crstep);
		anim[crname].weight = 1;
		anim[crname].enabled = true;
		anim.Sample();
		Debug.Log(anim[crname].time);
	}
	
	void Update ()
	{
		if ( target && anim && anim.GetClipCount() != 0 )
		{ if ( Input.GetKeyUp(KeyCode.Keypad3) ) { StepNext(); } }
		
		if ( target && anim && anim.GetClipCount() != 0 && crname != string.Empty )
		{
			anim[crname].normalizedTime = crtime;
			anim.Sample();
		}
	}
}
