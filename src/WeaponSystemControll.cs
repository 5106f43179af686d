using UnityEngine;

/// <summary>
/// The level's weapon system: puts the gun chosen in the menu's shop in the player's hands.
/// </summary>
public class WeaponSystemControll : MonoBehaviour
{
    public static WeaponSystemControll instance;
    public PlayerWeapons WeaponScript;
    public WeaponBehavior[] Guns;

    void Awake()
    {
        instance = this;
        // SelectedGun is stored by the menu's SelectGunButton; with none stored, gun 0 is used.
        WeaponScript.CurrentWeaponBehaviorComponent = Guns[PlayerPrefs.GetInt("SelectedGun")];
    }
}
