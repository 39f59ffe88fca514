/*
 * Plays a looping plant preview at 2.5× speed. pauseStarter freezes the animator for half a second
 * and then moves to the next colour option, wrapping to the first; deSelectAndPause cancels that
 * and leaves the animator disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlantLoop : MonoBehaviour
{

	public ColorOption[] _colorOptions;
	public int colorOpt = 0;
	public Animator anima;
	// Start is called before the first frame update
	void Start()
    {
        anima = GetComponent<Animator>();
        anima.speed = 2.5f;
    }
	
	void setColor() {
		
		SkinnedMeshRenderer[] arr = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer rend in arr) {
			rend.materials = _colorOptions[colorOpt]._materials;
		}
	}
	
	IEnumerator coroutine;
	
	public void pauseStarter() {
		// The coroutine is kept so that deSelectAndPause can stop that same instance.
		coroutine = pauseOnFullGrowth();
		StartCoroutine(coroutine);
	}
	
	public void deSelectAndPause() {
		if(coroutine != null) {
			StopCoroutine(coroutine);
		}
		anima.StopPlayback();
		anima.enabled = false;
	}
	
	public IEnumerator pauseOnFullGrowth() {
		anima.enabled = false;
		yield return new WaitForSeconds(0.5f);
		anima.enabled = true;
		if(colorOpt == _colorOptions.Length - 1) colorOpt = 0; else colorOpt++;
		setColor();
	}
}
