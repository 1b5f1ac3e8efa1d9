/// <summary>
/// The saved keys of the coin balance and of each upgradable weapon's ammo and upgrades. The weapon
/// keys are in Weapons order (pistol, shotgun, MP5, AK47, M4, sniper); callers append the slot number.
/// </summary>
public class Inventory {

	public static string CoinsCountKey = "CoinsCount";

	public static string[] AmmoKeys = WeaponKeys ("Ammo");
	public static string[] BulletsPerClipKeys = WeaponKeys ("BulletsPerClip");
	public static string[] DamageKeys = WeaponKeys ("Damage");
	public static string[] RangeKeys = WeaponKeys ("Range");
	public static string[] FireRateKeys = WeaponKeys ("FireRate");

	static string[] WeaponKeys (string part) {
		return new string[] { "Pistol" + part, "Shotgun" + part, "MP5" + part, "AK47" + part, "M4" + part, "Sniper" + part };
	}
}
