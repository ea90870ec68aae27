/*
 * Holds a water tint and player movement constants; the consts are read as Globals members without
 * an instance, while waterColor belongs to each instance.
 */
using UnityEngine;

public class Globals : MonoBehaviour
{
	//Constants
	public Color waterColor = new Color(0.753f, 0.988f, 0.6f, 0.0f);
	
	//player
	public const float playerHeight = 72;
	public const float playerRadius = 15;
	public const float slopeLimit = 45;
	public const float playerSpeed = 240;
	public const float playerAcceleration = 900;
	public const float gravity = 980;
	public const float jumpHeight = 32;
	public const float extraHeight = 8;
	
	public const float slidingSpeed = 100;
	
	public const float waterDensity = 0.1f;
	
	
}
