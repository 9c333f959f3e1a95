using UnityEngine;
using UnityEngine.UI;

public class SoldierHealth : MonoBehaviour {

	public Slider HealthSlider;
	public float Health;
	// Use this for initialization
	void Start ()
	{
		HealthSlider = GetComponent<Slider>();
		// The slider maximum is fixed at the starting hitPoints, so later values show as a share
		// of it.
		Health = GetComponentInParent<CharacterDamage>().hitPoints;
		HealthSlider.maxValue = Health;
		HealthSlider.value = Health;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Health = GetComponentInParent<CharacterDamage>().hitPoints;
		HealthSlider.value = Health;

	}
}
