using UnityEngine;

//兵器強化UIの一行（UpgradeWeaponUiData から参照される）
public class UpgradeWeaponSetter : MonoBehaviour
{
}
