// Stand-in for the first-person character kit that the scripts drive (weapons, player, body, input,
// walker, iron sights): its fields, set by the scenes and by typed game events, and weapon selection.
using System.Collections;
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	public bool haveWeapon;
	public int ammo, bulletsPerClip, bulletsLeft, damage;
	public float range, fireRate;
}

public class PlayerWeapons : MonoBehaviour {
	public int firstWeapon, currentWeapon;

	// The weapon becomes current before the first yield.
	public IEnumerator SelectWeapon (int index, bool isAmmoPickup, bool isGrenadeSelect) {
		currentWeapon = index;
		yield return null;
	}
}

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100f;
}

public class VisibleBody : MonoBehaviour {
	public float smoothedTurn;
}

public class InputControl : MonoBehaviour {
	public bool zoomPress, zoomHold, firePress, fireHold, selectNextPress, crouchHold, sprintHold;
}

public class FPSRigidBodyWalker : MonoBehaviour {
	public float inputY;
}

public class Ironsights : MonoBehaviour {
}
