// Stand-ins for the FPS kit's classes that the game's scripts call: only those members, doing their work.
using System.Collections;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints;
	public float maximumHitPoints;

	public void HealPlayer(float healAmt, bool isHungryThirsty)
	{
		hitPoints = System.Math.Min(hitPoints + healAmt, maximumHitPoints);
	}
}

public class CharacterDamage : MonoBehaviour
{
	public float hitPoints;
}

public class CameraControl : MonoBehaviour
{
	public GameObject weaponObj;
}

public class WeaponBehavior : MonoBehaviour
{
	public int weaponNumber;
	public int ammo;
	public int maxAmmo;
	public bool doReload;
	public bool haveWeapon;
	public bool nonReloadWeapon;
}

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;

	public IEnumerator SelectWeapon(int index, bool isNewWeapon, bool sendMessage)
	{
		foreach (GameObject weapon in weaponOrder)
			weapon.SetActive(weapon.GetComponent<WeaponBehavior>().weaponNumber == index);
		yield return null;
	}
}

public static class PlayAudioAtPos
{
	public static void PlayClipAt(AudioClip clip, Vector3 position)
	{
		GameObject sound = new GameObject("TempAudio");
		sound.transform.position = position;
		AudioSource source = sound.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		Object.Destroy(sound, clip.length);
	}
}
