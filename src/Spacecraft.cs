/*
 * Per-object caption, description and selection zoom for a spacecraft.
 */
using UnityEngine;

public class Spacecraft : MonoBehaviour
{
	public string caption;
	public string description;
	public float zoom = 1f;
}
