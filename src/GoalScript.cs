using UnityEngine;

/// <summary>
/// A goal point of a level. The player's truck (tagged Player) counts it once in
/// PlayScript.Lv_Obj_Int, and the point hides.
/// </summary>
public class GoalScript : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			PlayScript.Instance.Lv_Obj_Int++;
			gameObject.SetActive (false);
		}
	}
}
