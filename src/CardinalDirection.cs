/*
 * Eight shared read-only 2D direction vectors: four axis steps of length 1 and four diagonals
 * whose components are each ±1.
 */
using UnityEngine;

internal class CardinalDirection {

	public static readonly Vector2 Up		   = new Vector2( 0f,  1f);
	public static readonly Vector2 Down 	   = new Vector2( 0f, -1f);
	public static readonly Vector2 Right	   = new Vector2( 1f,  0f);
	public static readonly Vector2 Left 	   = new Vector2(-1f,  0f);
	/// <summary>
	/// Diagonals are not normalized, so their magnitude is about 1.414.
	/// </summary>
	public static readonly Vector2 UpRight     = new Vector2( 1f,  1f);
	public static readonly Vector2 UpLeft      = new Vector2(-1f,  1f);
	public static readonly Vector2 DownRight   = new Vector2( 1f, -1f);
	public static readonly Vector2 DownLeft    = new Vector2(-1f, -1f);

}
