/*
 * Serializable holder tying a bullet type to a prefab, GameObject and Transform arrays, and two
 * counters.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BulletData
{
	public PLAYER_BULLET	m_BulletType;
	public GameObject		m_Prefab;
	public GameObject[]		m_BulletPool;
	public Transform[]		m_BulletTransform;
	public int				m_PoolNum;
	public int				m_Count;
}
