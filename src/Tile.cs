/*
 * Plain data holder pairing a GameObject with its integer tileX and tileZ position.
 */
using UnityEngine;

public class Tile {
	public GameObject gameObject;
	public int tileX;
	public int tileZ;
}
