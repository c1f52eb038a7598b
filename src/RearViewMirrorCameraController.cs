using UnityEngine;

public class RearViewMirrorCameraController : MonoBehaviour
{
    public float horizontalOblique = -0.0f;
    public float verticalOblique = -0.0f;
    protected Camera cam;

    /// <summary>
    /// Rebuilds the projection every frame before culling so the horizontal mirror and the oblique
    /// offsets are applied once to a fresh matrix instead of compounding.
    /// </summary>
    void OnPreCull()
    {
        cam.ResetWorldToCameraMatrix();
        cam.ResetProjectionMatrix();
        SetObliquenessAndMirror(horizontalOblique, verticalOblique);
    }

    void OnPreRender()
    {
        // Mirroring the x axis flips triangle winding, so backface culling is inverted while this
        // camera renders.
        GL.SetRevertBackfacing(true);
    }

    void OnPostRender()
    {
        // Restores normal culling so other cameras render correctly.
        GL.SetRevertBackfacing(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
        // Initial mirror for the first frame; OnPreCull redoes it from a reset matrix.
        cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Mirrors and sets oblique offsets in the projection's third column, shifting the view
    /// horizontally and vertically.
    /// </summary>
    void SetObliquenessAndMirror(float horizObl, float vertObl)
    {
        var mat = cam.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
        mat[0, 2] = horizObl;
        mat[1, 2] = vertObl;
        cam.projectionMatrix = mat;
    }


}
