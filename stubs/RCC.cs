// Stand-in for the vehicle physics asset (RCC_Settings, RCC_CarControllerV3): the two steering flags,
// and the active car's controller with its Rigidbody. No vehicle physics.
using UnityEngine;

public class RCC_Settings {
	public static readonly RCC_Settings Instance = new RCC_Settings ();
	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour {
	/// <summary>The car woken last: the one the player drives.</summary>
	public static RCC_CarControllerV3 Instance;
	public Rigidbody rigid;

	void Awake ()
	{
		Instance = this;
		rigid = GetComponent<Rigidbody> ();
	}
}
