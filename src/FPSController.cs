using UnityEngine;
using UnityEngine.UI;

public class FPSController : MonoBehaviour
{
    [SerializeField] protected GameController gameComtroller;
    public Text display;

    protected float frameCount = 0;
    protected float dt = 0;
    protected float fps = 0;
    protected float updateRate = 4.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Frames are counted over windows of 1/updateRate seconds, 0.25 s by default. Subtracting
        // the window instead of zeroing carries the overshoot into the next window.
        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1.0f / updateRate)
        {
            fps = frameCount / dt;
            frameCount = 0;
            dt -= 1.0f / updateRate;

            display.text = "FPS: " + GameController.GetGameController().RenderingSpeed + "\n\n";
       }
    }
}
