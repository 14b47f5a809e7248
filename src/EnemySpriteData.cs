/*
 * Serializable entry tying an enemy number to a sprite and a maximum count.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpriteData
{
	public EnemyNo	Type;
	public Sprite	Sprite;
	public int		MaxNum;
}
