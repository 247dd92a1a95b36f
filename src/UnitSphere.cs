/*
 * Returns random unit vectors around the +Z axis, either within spotAngle degrees of it (cap) or
 * between an inner and an outer angle (ring). Overloads rotate the result by a quaternion, or
 * scale it by radius and map it into a transform's space.
 */
using UnityEngine;

public class UnitSphere
{
	public static Vector3 GetPointOnCap( float spotAngle )
	{
		float lon = Random.Range( 0.0f, 2.0f * Mathf.PI );
		// The angle from +Z is drawn uniformly in angle. An angle of 0 gives (0, 0, 1), and a
		// drawn angle of 90° gives a point on the XY circle with z = 0.
		float lat = Random.Range( 0.0f, spotAngle * Mathf.Deg2Rad );
		
		Vector3 center = new Vector3( Mathf.Sin( lon ), Mathf.Cos( lon ), 0.0f );
		center *= Mathf.Sin( lat );
		center.z = Mathf.Cos( lat );
		
		return center;
	}
	
	public static Vector3 GetPointOnCap( float spotAngle, Quaternion orientation )
	{
		return orientation * GetPointOnCap( spotAngle );
	}
	
	public static Vector3 GetPointOnCap( float spotAngle, Transform relativeTo, float radius )
	{
		// TransformPoint applies the transform's position, rotation and scale, so radius is
		// measured in local units.
		return relativeTo.TransformPoint( GetPointOnCap( spotAngle ) * radius );
	}


	
	
	public static Vector3 GetPointOnRing( float innerSpotAngle, float outerSpotAngle )
	{
		float lon = Random.Range( 0.0f, 2.0f * Mathf.PI );
		float lat = Random.Range( innerSpotAngle, outerSpotAngle ) * Mathf.Deg2Rad;
		
		Vector3 center = new Vector3( Mathf.Sin( lon ), Mathf.Cos( lon ), 0.0f );
		center *= Mathf.Sin( lat );
		center.z = Mathf.Cos( lat );
		
		return center;
	}
	
	public static Vector3 GetPointOnRing( float innerSpotAngle, float outerSpotAngle, Quaternion orientation )
	{
		return orientation * GetPointOnRing( innerSpotAngle, outerSpotAngle );
	}
	
	public static Vector3 GetPointOnRing( float innerSpotAngle, float outerSpotAngle, Transform relativeTo, float radius )
	{
		return relativeTo.TransformPoint( GetPointOnRing( innerSpotAngle, outerSpotAngle ) * radius );
	}
}
