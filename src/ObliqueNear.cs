/*
 * Before each cull, replaces the camera's near clip plane with a plane through plane.position
 * whose world normal is -up, so geometry on one side of it is clipped. Boundary only holds two
 * zero-initialised vectors.
 */
using UnityEngine;
using System; 

[Serializable]
public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

[Serializable]
public class ObliqueNear : MonoBehaviour {
	public Transform plane;

	public virtual Matrix4x4 CalculateObliqueMatrix ( Matrix4x4 projection  ,   Vector4 clipPlane  ){
		// q is the clip-space corner chosen by the signs of the plane's x and y, mapped back to
		// view space. The plane is then scaled by 2 / dot(plane, q).
		Vector4 q =  (projection.inverse) * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
		Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));
		// third row = clip plane - fourth row
		projection[2] = c.x - projection[3];
		// Single-index access is column-major, so indices 2, 6, 10 and 14 walk the third row and
		// 3, 7, 11 and 15 the fourth.
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
	
		return projection;
	}
	
	public virtual void  OnPreCull ()
	{
		Matrix4x4 projection = GetComponent<Camera>().projectionMatrix;
		Matrix4x4 worldToCam = GetComponent<Camera>().worldToCameraMatrix;
		Vector3 viewSpacePlanePosition = worldToCam.MultiplyPoint(plane.position);
		Vector3 viewSpacePlaneNormal = worldToCam.MultiplyVector(-Vector3.up);
		viewSpacePlaneNormal.Normalize();
		Vector4 viewSpacePlane = viewSpacePlaneNormal;
		// w = -dot(n, p) makes the plane equation n·x + w = 0 hold at the plane's position.
		viewSpacePlane.w = -Vector3.Dot (viewSpacePlaneNormal, viewSpacePlanePosition);
		GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix (projection, viewSpacePlane  );
	}
}
