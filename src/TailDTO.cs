/*
 * Component that exposes two float magnitudes as public fields, which can be set in the inspector.
 */
using UnityEngine;

public class TailDTO : MonoBehaviour {
	public float XMAGNITUDE;
	public float YMAGNITUDE;
}
