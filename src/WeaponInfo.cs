/*
 * Holds one weapon's stats. Damage hurts mobs, the DamageV fields apply to trees, rocks and
 * bushes, Speed is the cooldown in milliseconds, and Range is the ray length.
 */
using UnityEngine;
using System;

public struct WeaponInfo {
	public float Damage;
	public float DamageVTrees;
	public float DamageVRocks;
	public float DamageVBushes;
	public float Speed;
	public float Range;
	
	public WeaponInfo(float damage, float damageVTrees, float damageVRocks, float damageVBushes, float speed, float range){
		Damage = damage;
		DamageVTrees = damageVTrees;
		DamageVRocks = damageVRocks;
		DamageVBushes = damageVBushes;
		Speed = speed;
		Range = range;
	}
}
