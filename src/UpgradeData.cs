/*
 * Holds upgrade state as plain public fields: integer levels and selections for the ship, bombs
 * and drones, plus one UpgradeWeaponData entry for each weapon or equipment kind.
 */
using UnityEngine;

/// <summary>
/// Marking it serializable lets Unity's serializers, such as the inspector and JsonUtility, store
/// and restore these public fields.
/// </summary>
[System.Serializable]
public class UpgradeData 
{
	/// <summary>
	/// Every integer starts at zero in a new instance, and serialized values overwrite these when
	/// data is loaded.
	/// </summary>
	public int		RemainLv = 0;							// 残りレベル
	public int		WeaponScanerLv = 0;					// 武器スキャナーレベル

	public int		ShipSizeLv = 0;							// 船体サイズレベル

	public int		BombDamageLv = 0;						// ボムダメージレベル
	public int		BombRangeLv = 0;						// ボム範囲レベル
	public int		BombTimeLv = 0;							// ボム時間レベル

	public int		DroneType = 0;							// ドロンの種類
	public int		DroneEffect = 0;						// ドロンの効果
	public int		DroneSlot = 0;							// ドロンスロット

	/// <summary>
	/// Each weapon entry is created inline, so a new instance holds no null entry and its fields
	/// can be read without a null check.
	/// </summary>
	public UpgradeWeaponData m_SingleShotData = new UpgradeWeaponData();			// シングルショット
	public UpgradeWeaponData m_DoubleShotData = new UpgradeWeaponData();			// ダブルショット
	public UpgradeWeaponData m_LaserData = new UpgradeWeaponData();					// ビーム
	public UpgradeWeaponData m_ShotGunData = new UpgradeWeaponData();				// ショットガン
	public UpgradeWeaponData m_PenetrateData = new UpgradeWeaponData();				// 貫通弾
	public UpgradeWeaponData m_Way3Data = new UpgradeWeaponData();					// 3本ショット
	public UpgradeWeaponData m_SpikeData = new UpgradeWeaponData();					// トゲ雲
	public UpgradeWeaponData m_MineData = new UpgradeWeaponData();					// 設置機雷
	public UpgradeWeaponData m_ThrusterData = new UpgradeWeaponData();				// スラスター
	public UpgradeWeaponData m_MissileData = new UpgradeWeaponData();				// ミサイル
	public UpgradeWeaponData m_BouncyShotData = new UpgradeWeaponData();			// バウンドショット
	public UpgradeWeaponData m_ArmorData = new UpgradeWeaponData();					// アーマー
	public UpgradeWeaponData m_MiniFighter = new UpgradeWeaponData();				// 放出船
	public UpgradeWeaponData m_Cannon = new UpgradeWeaponData();					// 大砲

}
