/*
 * Compares the projection matrices of the two mirror cameras with the matrix of a plain camera
 * after two frames. Both mirror matrices must have m00 negated and m11 unchanged, which is a
 * horizontal flip. The rear-view camera must also carry its two oblique settings in m02 and m12.
 */
using UnityEngine;
using Xunit;

public class MirrorCameraControllerTests : Lesson
{
    [Fact]
    public void MirrorCamerasFlipTheirProjectionOnceEachFrame()
    {
        Camera left = null, rear = null, plain = null;
        Host.Build(() =>
        {
            left = Add<LeftMirrorCameraController>(Object("Left Mirror Camera")).gameObject.AddComponent<Camera>();
            rear = Add<RearViewMirrorCameraController>(Object("Rear View Mirror Camera"), "horizontalOblique", 0.1f, "verticalOblique", -0.2f).gameObject.AddComponent<Camera>();
            plain = Object("Main Camera").AddComponent<Camera>();
        });

        // Running two frames checks that the flip does not build up from frame to frame, because
        // negating m00 twice would give back p.m00.
        Host.Run(2);

        Matrix4x4 p = plain.projectionMatrix, l = left.projectionMatrix, r = rear.projectionMatrix;
        Assert.Equal(-p.m00, l.m00);
        Assert.Equal(p.m11, l.m11);
        Assert.Equal(-p.m00, r.m00);
        Assert.Equal(p.m11, r.m11);
        // horizontalOblique appears in m02 and verticalOblique in m12, each with its sign kept.
        Assert.Equal(0.1f, r.m02);
        Assert.Equal(-0.2f, r.m12);
        Assert.Empty(Host.Errors);
    }
}
