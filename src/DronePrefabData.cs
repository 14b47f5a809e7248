/*
 * Serializable pair mapping a drone type to the prefab used for it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DronePrefabData
{
	public DRONE_TYPE	Type;
	public GameObject	Prefab;
}
