using UnityEngine;

/// <summary>
/// One script serves both health and ammo pickups, chosen by whether the GameObject name contains
/// "Health" or "Ammo".
/// </summary>
public class PickHealth : MonoBehaviour 
{
	// Here, we are storing the other objects we will need to reference in the script...
    GameObject weaponObj;
    WeaponBehavior WeaponBehaviorComponent;
    PlayerWeapons PlayerWeaponsComponent;
    Transform myTransform;
	
	[Tooltip("The number that corresponds with this weapon's index in the PlayerWeapons script weaponOrder array.")]
	public int weaponNumber;  // Set this number to what corresponds with the sequence of weapons in the PlayerWeapons weaponOrder array.
	
	[Tooltip("If this is a pooled object, set this number to its index in the object pool (to return object like an arrow back to pool after use).")]
	public int objectPoolIndex; // If this is a pooled object, this number needs to be set to its index in the object pool.  (Example: we can use this to return an arrow back to the object pool after its used.)
	
	[Tooltip("Sound to play when picking up this item.")]
	public AudioClip pickupSound;  // Sound to play when picking up the item...
	[Tooltip("Sound to play when ammo is full and item cannot be used.")]
	public AudioClip fullSound;  // Sound to play when you try to pickup this item, but ammo is full...
	
	// If this pickup should disappear when used/activated by player...
	[Tooltip("True if this pickup should disappear when used/activated by player.")]
	public bool removeOnUse = true;  // Check this for items...
	
	[Tooltip("Amount of ammo to add when picking up this ammo item.")]
	public int ammoToAdd = 1;  // This amount gets added to the WeaponBehavior's ammo amount...
	
	void Start () 
	{
		// The pickup removes itself after 8 seconds whether or not it is collected.
		Destroy(gameObject, 8f);
		
		// The inspector value is overwritten here: SelectedGun 0 gives weaponNumber 2.
		weaponNumber = GunSelection.SelectedGun + 2;
		 
		myTransform = transform; //store a reference to this object's transform.
		
	    // Here, we are getting a reference to the camera's weaponObj.  The CameraControl script stores it as a global object...
	    weaponObj = Camera.main.transform.GetComponent<CameraControl>().weaponObj;
	    
	    //-------------------------------------------------------------------------------------------
	    // Get some components...
	    PlayerWeaponsComponent = weaponObj.GetComponentInChildren<PlayerWeapons>();  // We get this to access the entire "weaponOrder" array for selecting all guns...
		
		// An ammo pickup needs a match in this loop. With none, WeaponBehaviorComponent stays
		// unset.
		for(var i=0; i<PlayerWeaponsComponent.weaponOrder.Length; i++) // Looping through each part of the weaponOrder array...
		{
			if(PlayerWeaponsComponent.weaponOrder[i].GetComponent<WeaponBehavior>().weaponNumber == weaponNumber)  // If the weaponNumber in that part of the array equals this pickup's weaponNumber... 
			{
				weaponObj = PlayerWeaponsComponent.weaponOrder[i];  // Set weaponObj to this matching weapon in the weaponOrder array.
				WeaponBehaviorComponent = weaponObj.GetComponent<WeaponBehavior>();  // Get the WeaponBehavior script from this matching weaponNumber item in the array.
				break;  // Stop the "for" loop now that we've found the matching weaponNumber, in case there are multiple instances that match weaponNumber...
			}
		}
	}
	
	
	public void PickUpItem()
	{
		if(WeaponBehaviorComponent.ammo < WeaponBehaviorComponent.maxAmmo)  // If the weapon's ammo is less than the amount the weapon is allowed to have...
		{
			
			// Ammo is clamped to maxAmmo: ammo 28, maxAmmo 30 and ammoToAdd 5 give 30.
			if((WeaponBehaviorComponent.ammo + ammoToAdd) > WeaponBehaviorComponent.maxAmmo)  // If by adding ammoToAdd, ammo will exceed maxAmmo...
				WeaponBehaviorComponent.ammo = WeaponBehaviorComponent.maxAmmo;  // Just set ammo to maxAmmo...
			else
				WeaponBehaviorComponent.ammo += ammoToAdd;  // Otherwise, add ammoToAdd to ammo...
			
			if(pickupSound)  // Play a sound on pickup...
			    PlayAudioAtPos.PlayClipAt(pickupSound, myTransform.position); 
			
			// Only the first pickup of such a weapon grants it and switches to it.
			if(!WeaponBehaviorComponent.doReload && !WeaponBehaviorComponent.haveWeapon && !WeaponBehaviorComponent.nonReloadWeapon)  // If this isn't a reloading type of weapon, and you don't already have this type of weapon, and it's not non-reload...
			{
				WeaponBehaviorComponent.haveWeapon = true;  // Just set the haveWeapon variable in the WeaponBehavior script to true...
				PlayerWeaponsComponent.StartCoroutine(PlayerWeaponsComponent.SelectWeapon(WeaponBehaviorComponent.weaponNumber, false, false)); // And select the weapon...
				
			}
			
		}else{
			// Player ammo is full, so don't pickup...
			if(fullSound)  // Play a sound if ammo is full...
				PlayAudioAtPos.PlayClipAt(fullSound, myTransform.position); 
		}
	}
	
	
    void OnTriggerEnter(Collider Other)
    {
		if(Other.gameObject.tag == "Player")  // If this object hits a player...
		{
			// "Health" is checked first, so a name containing both words heals. It heals a fixed
			// 20, ignoring ammoToAdd, and is removed whatever removeOnUse says.
			if(gameObject.name.Contains("Health"))
			{
				Other.gameObject.GetComponent<FPSPlayer>().HealPlayer(20, false);
				
				Destroy(gameObject);  // Remove this pickup from the game...
			}
			else if(gameObject.name.Contains("Ammo"))
			{
				// Captured before PickUpItem raises the ammo. Checking afterwards would see the
				// new value.
				bool used = WeaponBehaviorComponent.ammo < WeaponBehaviorComponent.maxAmmo;
				PickUpItem();
				
				if(used && removeOnUse)  // A full weapon leaves the pickup in place...
					Destroy(gameObject);  // Remove this pickup from the game...
			}
		}
	}
}
