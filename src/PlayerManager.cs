/*
 * Prints a console message when an object named exactly Target1 enters this object's trigger.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public GameObject LeftGate;
	public GameObject RightGate;

	void Start ()
	{

	}
	

	void Update ()
	{

	}

	void OnTriggerEnter(Collider Other)
	{
		if(Other.gameObject.name == "Target1")
		{

			print("here i am");
		}
	}
}
