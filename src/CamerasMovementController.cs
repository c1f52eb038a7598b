/*
 * Moves and turns the attached object from the arrow keys each frame, scaled by Time.deltaTime so
 * the speed doesn't depend on frame rate. Left and right strafe, or with Control held they turn
 * about the vertical axis, faster when Shift is also held. Up and down move forward and back,
 * twice as fast with Shift, or with Control they rise and sink. Only one arrow key is handled per
 * frame, checked in the order left, right, up, down.
 */
using UnityEngine;

public class CamerasMovementController : MonoBehaviour
{
    /// <summary>
    /// Translation speed in units per second. The rotations ignore it and use fixed degrees per
    /// second.
    /// </summary>
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            // The non-short-circuit | on bools evaluates both key checks, but it gives the same
            // result as ||.
            if(Input.GetKey(KeyCode.LeftControl) | Input.GetKey(KeyCode.RightControl))
            {
                if(Input.GetKey(KeyCode.LeftShift) | Input.GetKey(KeyCode.RightShift)){
                    // 60 degrees per second with Shift and 30 without. At a 0.02 s frame that is
                    // 1.2 and 0.6 degrees.
                    transform.Rotate(new Vector3(0, -60, 0) * Time.deltaTime);
                }
                else{
                    transform.Rotate(new Vector3(0, -30, 0) * Time.deltaTime);
                }
            }
            else{
                // Translate works in local space by default, so "left" is relative to the way the
                // object faces.
                transform.Translate(speed * Vector3.left * Time.deltaTime);
            }
        }
        else if(Input.GetKey(KeyCode.RightArrow))
        {
            if(Input.GetKey(KeyCode.LeftControl) | Input.GetKey(KeyCode.RightControl))
            {
                if(Input.GetKey(KeyCode.LeftShift) | Input.GetKey(KeyCode.RightShift)){
                    transform.Rotate(new Vector3(0, 60, 0) * Time.deltaTime);
                }
                else{
                    transform.Rotate(new Vector3(0, 30, 0) * Time.deltaTime);
                }
            }
            else{
                // Negating speed on Vector3.left gives a rightward move.
                transform.Translate(-speed * Vector3.left * Time.deltaTime);
            }
        }
        else if(Input.GetKey(KeyCode.UpArrow))
        {
            if(Input.GetKey(KeyCode.LeftControl) | Input.GetKey(KeyCode.RightControl))
            {
                // Control wins over Shift here: with both held the object rises and Shift is
                // ignored.
                transform.Translate(speed * Vector3.up * Time.deltaTime);
            }
            else if(Input.GetKey(KeyCode.LeftShift) | Input.GetKey(KeyCode.RightShift)){
                transform.Translate(speed * Vector3.forward * Time.deltaTime * 2);
            }
            else{
                transform.Translate(speed * Vector3.forward * Time.deltaTime);
            }
        }
        else if(Input.GetKey(KeyCode.DownArrow))
        {
            if(Input.GetKey(KeyCode.LeftControl) | Input.GetKey(KeyCode.RightControl))
            {
                transform.Translate(speed * Vector3.down * Time.deltaTime);
            }
            else if(Input.GetKey(KeyCode.LeftShift) | Input.GetKey(KeyCode.RightShift)){
                transform.Translate(-speed * Vector3.forward * Time.deltaTime * 2);
            }
            else{
                transform.Translate(-speed * Vector3.forward * Time.deltaTime);
            }
        }

    }
}
