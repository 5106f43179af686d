// Stand-in for the first-person-controller asset's classes, with the members the game's scripts use.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public int ammo;
    public int bulletsLeft;
}

/// <summary>
/// The player's weapons, with the one in hand.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public WeaponBehavior CurrentWeaponBehaviorComponent;
}

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints;
    public GameObject healthUiObj;
    public GameObject healthUiObjShadow;
}

public class CharacterDamage : MonoBehaviour
{
}
