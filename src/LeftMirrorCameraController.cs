/*
 * Mirrored camera that flips its projection horizontally each frame. The flip reverses triangle
 * winding, so back-face reversal is switched on just before rendering and off again afterward.
 */
using UnityEngine;

public class LeftMirrorCameraController : MonoBehaviour
{
	protected Camera cam;
	
	void OnPreCull ()
	{
		// The matrices are reset first so the flip does not compound from frame to frame.
		cam.ResetWorldToCameraMatrix ();
		cam.ResetProjectionMatrix ();
		cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale (new Vector3 (-1,1,1));
	}
	
	void OnPreRender ()
	{
		GL.SetRevertBackfacing(true);
	}
	
	void OnPostRender ()
	{
		GL.SetRevertBackfacing(false);
	}
	
	void Start ()
	{
		cam = GetComponent<Camera>();
	}

	void Update ()
	{
	}
}
