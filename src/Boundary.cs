/*
 * Holds a pair of 2D points, min and max, both starting at zero.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Boundary
{
	public Vector2 min = Vector2.zero , max = Vector2.zero;
}
