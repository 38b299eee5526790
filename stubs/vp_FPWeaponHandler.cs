/* Stand-in for the first-person weapon's handler: it keeps the weapon that the player starts with. */
using UnityEngine;

public class vp_FPWeaponHandler : MonoBehaviour {
	public int StartWeapon;
}
