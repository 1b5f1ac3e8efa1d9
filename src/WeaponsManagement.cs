/*
 * Loads saved weapon stats at startup, applies them to bought weapons, equips the saved weapon and
 * restores grenades, then each frame shows the current weapon's ammo and writes the grenade count
 * back. Start reads five stats per slot from PlayerPrefs into static arrays that other classes can
 * read, falling back to each weapon's own WeaponBehavior value when nothing is saved. Update and
 * UseFirstAid then work on the same PlayerPrefs keys, so saved counts change as the player plays.
 * Missions 6 and 8 skip both equipping and the ammo display.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponsManagement : MonoBehaviour {

    public Text AmmoLeft;
    /// <summary>
    /// Last total shown in AmmoLeft; it keeps its previous value while weapon 1 or 14 is selected.
    /// </summary>
    public static int ammos;

    /// <summary>
    /// Needs at least seven entries, each with a WeaponBehavior: indices 0 to 5 are the saved
    /// weapon slots and index 6 holds grenades.
    /// </summary>
    public GameObject[] Weapons;
    public GameObject FPSPlayerWeapons;
    public GameObject Fps;

    private int GernadesCount;

    //All Needed Variables
    public static int[] Ammo;
    /// <summary>
    /// These stat arrays are indexed by slot 0 to 5 and stay null until Start has run.
    /// </summary>
    public static int[] BulletsPerClip;
    public static int[] Damage;
    public static float[] Range;
    public static float[] FireRate;

    // Use this for initialization
    void Start () {

        //Reading the saved values, falling back to the weapons' own values
        Ammo = new int[]{PlayerPrefs.GetInt(Inventory.AmmoKeys[0]+1,Weapons[0].GetComponent<WeaponBehavior>().ammo),
                        PlayerPrefs.GetInt(Inventory.AmmoKeys[1]+2,Weapons[1].GetComponent<WeaponBehavior>().ammo),
                        PlayerPrefs.GetInt(Inventory.AmmoKeys[2]+3,Weapons[2].GetComponent<WeaponBehavior>().ammo),
                        PlayerPrefs.GetInt(Inventory.AmmoKeys[3]+4,Weapons[3].GetComponent<WeaponBehavior>().ammo),
                        PlayerPrefs.GetInt(Inventory.AmmoKeys[4]+5,Weapons[4].GetComponent<WeaponBehavior>().ammo),
                        PlayerPrefs.GetInt(Inventory.AmmoKeys[5]+6,Weapons[5].GetComponent<WeaponBehavior>().ammo)};

         // PlayerPrefs keys are strings, so each key is the Inventory entry with the slot number
         // i+1 appended, e.g. entry 2 gets "3".
         BulletsPerClip = new int[] {PlayerPrefs.GetInt(Inventory.BulletsPerClipKeys[0]+1,Weapons[0].GetComponent<WeaponBehavior>().bulletsPerClip),
                                      PlayerPrefs.GetInt(Inventory.BulletsPerClipKeys[1]+2,Weapons[1].GetComponent<WeaponBehavior>().bulletsPerClip),
                                      PlayerPrefs.GetInt(Inventory.BulletsPerClipKeys[2]+3,Weapons[2].GetComponent<WeaponBehavior>().bulletsPerClip),
                                      PlayerPrefs.GetInt(Inventory.BulletsPerClipKeys[3]+4,Weapons[3].GetComponent<WeaponBehavior>().bulletsPerClip),
                                      PlayerPrefs.GetInt(Inventory.BulletsPerClipKeys[4]+5,Weapons[4].GetComponent<WeaponBehavior>().bulletsPerClip),
                                      PlayerPrefs.GetInt(Inventory.BulletsPerClipKeys[5]+6,Weapons[5].GetComponent<WeaponBehavior>().bulletsPerClip)};

         Damage = new int[] {PlayerPrefs.GetInt(Inventory.DamageKeys[0]+1,Weapons[0].GetComponent<WeaponBehavior>().damage),
                           PlayerPrefs.GetInt(Inventory.DamageKeys[1]+2,Weapons[1].GetComponent<WeaponBehavior>().damage),
                           PlayerPrefs.GetInt(Inventory.DamageKeys[2]+3,Weapons[2].GetComponent<WeaponBehavior>().damage),
                           PlayerPrefs.GetInt(Inventory.DamageKeys[3]+4,Weapons[3].GetComponent<WeaponBehavior>().damage),
                           PlayerPrefs.GetInt(Inventory.DamageKeys[4]+5,Weapons[4].GetComponent<WeaponBehavior>().damage),
                           PlayerPrefs.GetInt(Inventory.DamageKeys[5]+6,Weapons[5].GetComponent<WeaponBehavior>().damage)};

         // Range and FireRate are read with GetFloat, so they must have been saved as floats or
         // the fallback is returned.
         Range = new float[] {PlayerPrefs.GetFloat(Inventory.RangeKeys[0]+1,Weapons[0].GetComponent<WeaponBehavior>().range),
                            PlayerPrefs.GetFloat(Inventory.RangeKeys[1]+2,Weapons[1].GetComponent<WeaponBehavior>().range),
                            PlayerPrefs.GetFloat(Inventory.RangeKeys[2]+3,Weapons[2].GetComponent<WeaponBehavior>().range),
                            PlayerPrefs.GetFloat(Inventory.RangeKeys[3]+4,Weapons[3].GetComponent<WeaponBehavior>().range),
                            PlayerPrefs.GetFloat(Inventory.RangeKeys[4]+5,Weapons[4].GetComponent<WeaponBehavior>().range),
                            PlayerPrefs.GetFloat(Inventory.RangeKeys[5]+6,Weapons[5].GetComponent<WeaponBehavior>().range)};

        FireRate = new float[]{PlayerPrefs.GetFloat(Inventory.FireRateKeys[0]+1,Weapons[0].GetComponent<WeaponBehavior>().fireRate),
                              PlayerPrefs.GetFloat(Inventory.FireRateKeys[1]+2,Weapons[1].GetComponent<WeaponBehavior>().fireRate),
                              PlayerPrefs.GetFloat(Inventory.FireRateKeys[2]+3,Weapons[2].GetComponent<WeaponBehavior>().fireRate),
                              PlayerPrefs.GetFloat(Inventory.FireRateKeys[3]+4,Weapons[3].GetComponent<WeaponBehavior>().fireRate),
                              PlayerPrefs.GetFloat(Inventory.FireRateKeys[4]+5,Weapons[4].GetComponent<WeaponBehavior>().fireRate),
                              PlayerPrefs.GetFloat(Inventory.FireRateKeys[5]+6,Weapons[5].GetComponent<WeaponBehavior>().fireRate)};

        // Applying the saved values to the bought weapons
        for (var i = 0; i < Weapons.Length - 1; i++)
         {
            // With seven weapons the loop runs i from 0 to 5, leaving grenades to the code below;
            // unbought slots keep their own values.
            if(PlayerPrefs.GetInt("WeaponBought" + (i+1),0) == 1){
                Weapons[i].GetComponent<WeaponBehavior>().haveWeapon = true;
                Weapons[i].GetComponent<WeaponBehavior>().ammo = Ammo[i];
                Weapons[i].GetComponent<WeaponBehavior>().bulletsPerClip = BulletsPerClip[i];
                Weapons[i].GetComponent<WeaponBehavior>().damage = Damage[i];
                Weapons[i].GetComponent<WeaponBehavior>().range = Range[i];
                Weapons[i].GetComponent<WeaponBehavior>().fireRate = FireRate[i];
            }
         }

        // MissionNo defaults to 1 when unset, so a fresh save equips normally.
        if (PlayerPrefs.GetInt("MissionNo",1) != 6 && PlayerPrefs.GetInt("MissionNo",1) != 8)
         {
            // PlayerWeapons numbers weapons one above the saved index: the default WeaponEquip 1
            // gives weapon 2, which Update maps to Weapons[0].
            FPSPlayerWeapons.GetComponent<PlayerWeapons>().firstWeapon = PlayerPrefs.GetInt("WeaponEquip", 1) + 1;
            // SelectWeapon is a coroutine, so it must be started rather than called to run.
            StartCoroutine(FPSPlayerWeapons.GetComponent<PlayerWeapons>().SelectWeapon(PlayerPrefs.GetInt("WeaponEquip", 1) + 1,false,false));
         }

        //Adding the saved grenades
        GernadesCount = PlayerPrefs.GetInt("GernadesCount",0);
        // A count of zero leaves the grenade slot as the scene set it.
        if(GernadesCount > 0){
            GameManager.HaveGrenade = true;
            Weapons[6].GetComponent<WeaponBehavior>().haveWeapon = true;
            Weapons[6].GetComponent<WeaponBehavior>().ammo = GernadesCount;
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (PlayerPrefs.GetInt("MissionNo",1) != 6 && PlayerPrefs.GetInt("MissionNo",1) != 8)
        {
           //Displaying the current weapon ammo
           if(FPSPlayerWeapons.GetComponent<PlayerWeapons>().currentWeapon != 1 && FPSPlayerWeapons.GetComponent<PlayerWeapons>().currentWeapon != 14){
              // Weapon number n maps to Weapons[n-2]; the total adds reserve ammo to the clip,
              // e.g. 30 plus 12 left gives 42.
              ammos = Weapons[FPSPlayerWeapons.GetComponent<PlayerWeapons>().currentWeapon - 2].GetComponent<WeaponBehavior>().ammo + Weapons[FPSPlayerWeapons.GetComponent<PlayerWeapons>().currentWeapon - 2].GetComponent<WeaponBehavior>().bulletsLeft;
           }
            AmmoLeft.text = string.Empty + ammos;

            // IsRefill is only set here, never cleared.
            if (ammos == 0 ) 
            {
              GameManager.IsRefill = true;
            }
        }

        //Saving the current grenade ammo
        if(Weapons[6].GetComponent<WeaponBehavior>().ammo >= 0){
           // This save runs in every mission and every frame while grenade ammo is zero or more.
           GernadesCount = PlayerPrefs.GetInt("GernadesCount",0);           
           // Zero is written too, so a thrown last grenade is not restored on the next load.
           PlayerPrefs.SetInt("GernadesCount",Weapons[6].GetComponent<WeaponBehavior>().ammo);
        }
       }

    //Using the first aid on a button click
    public void UseFirstAid()
    {
      int firstaid = PlayerPrefs.GetInt("FAK",0);
      // With no kits saved nothing changes.
      if(firstaid > 0){
         firstaid--;
         PlayerPrefs.SetInt("FAK",firstaid);
         // Health is set to 100 outright, not raised by an amount.
         Fps.GetComponent<FPSPlayer>().hitPoints = 100f;
      }
    }
}
