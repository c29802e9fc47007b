/*
 * Turns one-shot animation request flags in GlobalData into cross-fades and clears each flag it
 * serves; a jump also requests idle 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Play_animations : MonoBehaviour {


	void Start () {

	}
	void Update () {
	// Only one flag is served per frame, and idle wins ties.
	if(GlobalData.Idle){
	GlobalData.Idle=false;
	GetComponent<Animation>().CrossFade("idle");
	}
	else if(GlobalData.Walk){
	GlobalData.Walk=false;
	GetComponent<Animation>().CrossFade ("walk");
	}
	else if(GlobalData.Run){
	GlobalData.Run=false;
	GetComponent<Animation>().CrossFade ("run");
	}
	else if(GlobalData.Jump){
	GlobalData.Jump=false;
	GetComponent<Animation>().CrossFade("jump");
	StartCoroutine(IdleAfterJump());
	}
	}

	IEnumerator IdleAfterJump() {
	yield return new WaitForSeconds(0.3F);
	GlobalData.Jump=false;
	GlobalData.Idle=true;
	}
}
