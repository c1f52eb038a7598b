/*
 * Drives one extra lamp that blinks while its parent traffic light head shows a chosen color.
 * TrafficLightController calls StartBlinking or StopBlinking, and between those calls Update
 * toggles the lens emission once every blinkingPeriod seconds.
 */
using UnityEngine;

public class BlinkingTrafficLightController : MonoBehaviour
{
    public Renderer lenseRenderer;
    public Color baseColor = Color.yellow;
    public float blinkingPeriod = 0.5f;
    public TLColor parentTLColor = TLColor.GREEN;
    public int parentTLNumber = 1;
    protected TLState lampState = TLState.OFF;
    protected bool isBlinking = false;
    protected float timeSinceLastBlink = 0f;
    
    private void Start()
    {

    }

    public void StartBlinking()
    {
        isBlinking = true;
        // Lights the lens at half brightness straight away and restarts the timer, so the first
        // toggle comes one full period later. lampState is not reset, so that toggle flips
        // whatever state the last blink left.
        lenseRenderer.materials[0].SetColor("_EmissionColor", baseColor * Mathf.LinearToGammaSpace(0.5f));
        timeSinceLastBlink = 0f;
    }

    public void StopBlinking()
    {
        isBlinking = false;
        // Stopped, the lens stays dimly lit at 0.05 of its base color rather than going dark.
        lenseRenderer.materials[0].SetColor("_EmissionColor", baseColor * Mathf.LinearToGammaSpace(0.05f));
    }

    private void Update()
    {
        if (isBlinking)
        {
            timeSinceLastBlink += Time.deltaTime;
            // With a 0.5 s period at 60 fps, a toggle comes about every 30 frames. Resetting to 0
            // drops any overshoot, so each period runs slightly long.
            if (timeSinceLastBlink >= blinkingPeriod)
            {
                timeSinceLastBlink = 0f;
                if (lampState == TLState.OFF)
                {
                    lampState = TLState.ON;
                    lenseRenderer.materials[0].SetColor("_EmissionColor", baseColor * Mathf.LinearToGammaSpace(1f));
                }
                else
                {
                    lampState = TLState.OFF;
                    // Black scaled by any factor stays black, so the off phase gives no emission.
                    lenseRenderer.materials[0].SetColor("_EmissionColor", Color.black * Mathf.LinearToGammaSpace(0.05f));
                }
            }
        }
    }
}
