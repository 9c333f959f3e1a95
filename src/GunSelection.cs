/*
 * Static SelectedGun outlives scene loads; gameplay numbers the rifle from it.
 */
using UnityEngine;

public class GunSelection : MonoBehaviour {

	public static int SelectedGun;
}
