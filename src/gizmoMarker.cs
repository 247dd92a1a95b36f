/*
 * Carries only a showGizmo flag, false by default, with no behavior of its own.
 */
using UnityEngine;

public class gizmoMarker : MonoBehaviour {
	public bool showGizmo = false;
}
