/*
 * Pulses the object's scale between its starting scale and that scale plus lerpGrow. mover
 * advances by speed per second and the endpoints swap each time it reaches 1, so at speed 30 each
 * half-pulse takes about 1/30 s. OnEnable resets the pulse so it restarts on every activation.
 */
using UnityEngine;

public class PulseScript : MonoBehaviour {
	public Vector3 lerpGrow=new Vector3(.1f,.1f,.1f);
	public float mover;
	public float speed=30;
	private Vector3 lerpStart;
	private Vector3 lerpEnd;
	public float delay=.1f;
	public bool dontTurnOff;
	private int counter;
	public bool turnOffAfterOne;
	public bool stop;

	void Awake(){
		lerpStart=transform.localScale;
		lerpEnd+=lerpStart+lerpGrow;
	}
	void OnEnable(){
		transform.localScale=lerpStart;
		mover=0;
		counter=0;
		stop=false;
	}
	void Update () {
		if(stop)return;
		if(mover>=1){
			if(turnOffAfterOne)
				stop=true;
			else{
				switchLerpValues();
				mover=0;}
		}
		else{
			mover+=Time.deltaTime*speed;
			transform.localScale=Vector3.Lerp(lerpStart,lerpEnd,mover);
		}
	}
	public void switchLerpValues(){
		Vector3 tempStart=lerpStart;
		lerpStart=lerpEnd;
		lerpEnd=tempStart;
		counter++;
		// After two swaps (grow then shrink) the pulse stops unless dontTurnOff is set;
		// turnOffAfterOne stops it after the first grow instead.
		if(counter>=2){
			counter=0;
			if(!dontTurnOff)
				stop=true;
			else
				counter=0;
		}
	}
}
