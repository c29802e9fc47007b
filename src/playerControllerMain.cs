/*
 * Switches which of the Car, Body and Bodyplayer objects are shown in response to button handlers.
 * It starts with both bodies shown and the car hidden, and it logs when a trigger tagged Car01 or
 * Car02 is entered.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerControllerMain : MonoBehaviour {


    public GameObject Car;
    public GameObject Body;
    public GameObject Bodyplayer;
    public GameObject ABC;

    void Start () {
        Body.SetActive(true);
        Bodyplayer.SetActive(true);
        Car.SetActive(false);

    }
	

	void Update () {
	
	}

	/// <summary>
	/// CarBtn and LuckBtn both hide all three objects.
	/// </summary>
	public void CarBtn(){
		Car.SetActive(false);
		Bodyplayer.SetActive(false);
		Body.SetActive(false);
	
	}

	public void PlayerBtn(){
		Body.SetActive(true);
		Bodyplayer.SetActive(true);
	
	}

	public void LuckBtn(){

		Car.SetActive(false);
		Body.SetActive(false);
		Bodyplayer.SetActive(false);

	}

	public void CarMain(){

		Car.SetActive(true);
		Body.SetActive(false);
		Bodyplayer.SetActive(false);

	}


   void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Car01" )
        {
            print("Car2");
        }
        if (other.gameObject.tag == "Car02" )
        {
            print("Car3");
        }
    }
}
