/*
 * Holds the colors of one or two signal heads and lights their lenses. Switch sets the three lamps
 * of a head, records the previous and current color, starts or stops the linked blinking lamp and
 * notifies registered handlers for that head. Heads are numbered from 1, at array index tlNumber -
 * 1. GetLampRenderer returns null for head 2 unless isDouble is set, so the lamps of a missing
 * head are skipped while its colors are still stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrafficLightController : MonoBehaviour
{
    public bool isDouble;
    /// <summary>
    /// Which head PedestrianTrafficLightController reads as the pedestrian signal.
    /// </summary>
    [Range(1, 2)]
    public int pedestrianTLNumber;
    public Renderer redLense1Renderer;
    public Renderer yellowLense1Renderer;
    public Renderer greenLense1Renderer;
    public Renderer redLense2Renderer;
    public Renderer yellowLense2Renderer;
    public Renderer greenLense2Renderer;
    public BlinkingTrafficLightController blinkingTL;
    /// <summary>
    /// Both arrays hold the first TLColor value until the first Switch. Their size of 2 allows head
    /// numbers 1 and 2 only.
    /// </summary>
    protected TLColor[] currentColor = new TLColor[2];
    protected TLColor[] previousColor = new TLColor[2];
    /// <summary>
    /// Filled by TLAreaSensorController. List.Add accepts duplicates and Remove drops one
    /// occurrence at a time.
    /// </summary>
    protected List<TrafficLigtSwitchEventHandler> switchHandlerList = new List<TrafficLigtSwitchEventHandler>();

    public void AddTrafficLigtSwitchEventHandler(TrafficLigtSwitchEventHandler handler){
        switchHandlerList.Add(handler);
    }

    public TLColor GetCurrentColor(int tlNumber)
    {
        // A tlNumber outside 1..2 throws IndexOutOfRangeException.
        return currentColor[tlNumber - 1];
    }

    public TLColor GetPreviousColor(int tlNumber)
    {
        return previousColor[tlNumber - 1];
    }

    protected Renderer GetLampRenderer(int tlNumber, TLColor lampColor){
        Renderer lenseRenderer = null;
        if (tlNumber == 1)
        {
            switch (lampColor)
            {
                case TLColor.RED:
                    lenseRenderer = redLense1Renderer;
                    break;
                case TLColor.YELLOW:
                    lenseRenderer = yellowLense1Renderer;
                    break;
                case TLColor.GREEN:
                    lenseRenderer = greenLense1Renderer;
                    break;
            }
        }
        else if(isDouble && tlNumber == 2)
        {
            switch (lampColor)
            {
                case TLColor.RED:
                    lenseRenderer = redLense2Renderer;
                    break;
                case TLColor.YELLOW:
                    lenseRenderer = yellowLense2Renderer;
                    break;
                case TLColor.GREEN:
                    lenseRenderer = greenLense2Renderer;
                    break;
            }
        }
        return lenseRenderer;  
    }

    public void RemoveTrafficLigtSwitchEventHandler(TrafficLigtSwitchEventHandler handler){
        switchHandlerList.Remove(handler);
    }

    void Start()
    {
    }

    public void Switch(int tlNumber, TLColor lampColor)
    {
        if(lampColor == TLColor.YELLOW)
        {
            // Yellow keeps red lit if the head is red now: red to yellow shows red plus yellow,
            // and green to yellow shows yellow alone.
            if(currentColor[tlNumber - 1] == TLColor.RED){
                SwitchLamp(tlNumber, TLColor.RED, TLState.ON);
            }
            else{
                SwitchLamp(tlNumber, TLColor.RED, TLState.OFF);
            }
            SwitchLamp(tlNumber, TLColor.YELLOW, TLState.ON);
            SwitchLamp(tlNumber, TLColor.GREEN, TLState.OFF);

        }
        else{
            SwitchLamp(tlNumber, TLColor.RED, lampColor == TLColor.RED ? TLState.ON : TLState.OFF);
            SwitchLamp(tlNumber, TLColor.YELLOW, lampColor == TLColor.YELLOW ? TLState.ON : TLState.OFF);
            SwitchLamp(tlNumber, TLColor.GREEN, lampColor == TLColor.GREEN ? TLState.ON : TLState.OFF);
        }

        // previous is updated before current, so it holds the color from before this call.
        // Switching to the same color makes both equal.
        previousColor[tlNumber - 1] = currentColor[tlNumber - 1];
        currentColor[tlNumber - 1] = lampColor;

        // The blinking lamp follows only its parent head. It blinks while that head shows
        // parentTLColor and stops on any other color.
        if(blinkingTL != null && tlNumber == blinkingTL.parentTLNumber){
            if(blinkingTL.parentTLColor == lampColor){
                blinkingTL.StartBlinking();
                }
            else{
                blinkingTL.StopBlinking();
                }
        }

        // Handlers must not add or remove themselves inside OnTrafficLightSwitch, since changing a
        // List while enumerating it throws.
        foreach (var handler in switchHandlerList)
        {
            if(handler.trafficLightNumber == tlNumber){
                handler.OnTrafficLightSwitch(currentColor[tlNumber - 1], previousColor[tlNumber - 1]);
            }
        }
    }

    protected void SwitchLamp(int tlNumber, TLColor lampColor, TLState lampState)
    {
        Renderer lenseRenderer = GetLampRenderer(tlNumber, lampColor);

        if (lenseRenderer != null)
        {
            if (lampState == TLState.ON){
                // Red is the default for any TLColor not matched below.
                Color lenseBaseColor = Color.red;
                switch (lampColor)
                {
                    case TLColor.RED:
                        lenseBaseColor = Color.red;
                        break;
                    case TLColor.YELLOW:
                        lenseBaseColor = Color.yellow;
                        break;
                    case TLColor.GREEN:
                        lenseBaseColor = Color.green;
                        break;
                }
                // Lit lenses glow at half intensity in gamma space, and unlit ones are set to
                // black.
                lenseRenderer.materials[0].SetColor("_EmissionColor", lenseBaseColor * Mathf.LinearToGammaSpace(0.5f));
            }   
            else{
                lenseRenderer.materials[0].SetColor("_EmissionColor", Color.black);
            }          
        }
    }
}
