/*
 * Collects the direct children of this object, in hierarchy order, as an ordered list of waypoints
 * when the game starts. In the editor, OnDrawGizmos rebuilds the same list each time it draws. It
 * draws a green sphere at every point and a line to the next point. The line is red when a physics
 * linecast between the two points hits a collider, and green when the way is clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointGroup : MonoBehaviour {

	Transform myTransform;
	
	public bool drawWaypoints = true;
	[HideInInspector]
	public List<Transform> wayPoints = new List<Transform>();
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		wayPoints.Clear();
		for (int i = 0; i < myTransform.childCount; i++) {
			wayPoints.Add (myTransform.GetChild (i));
		}
	}
	
	void OnDrawGizmos() 
	{
		if (drawWaypoints)
		{
			myTransform = transform;
			// The list is rebuilt on every gizmo draw, so children added or reordered in the
			// editor show up at once.
			wayPoints.Clear();
			for (int i = 0; i < myTransform.childCount; i++) {
				wayPoints.Add (myTransform.GetChild (i));
			}
			if (wayPoints != null && wayPoints.Count > 0)
			{
				for (int i = 0; i < wayPoints.Count; i++) 
				{
					
					if (wayPoints [i] != null) 
					{
						Gizmos.color = Color.green;
						Gizmos.DrawWireSphere (wayPoints [i].position, .3f);
						
						// Bounds are checked before wayPoints[i + 1] is read, so the final point
						// draws only its sphere.
						if (i != wayPoints.Count-1 && wayPoints [i + 1] != null && wayPoints.Count > 1) 
						{
							if (Physics.Linecast (wayPoints [i].position, wayPoints [i + 1].position)) {
								Gizmos.color = Color.red;
								Gizmos.DrawLine (wayPoints [i].position, wayPoints [i + 1].position);
							} else {
								Gizmos.color = Color.green;
								Gizmos.DrawLine (wayPoints [i].position, wayPoints [i + 1].position);
							}
						}
					}
				}
			}
		}
	}
}
