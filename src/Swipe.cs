/*
 * Turns mouse input and the first touch into flags that last one frame: tap on press, and a swipe
 * direction once the drag from the press point exceeds 125 pixels. Other scripts poll the getters.
 */
using UnityEngine;
/*
 * handles swiping controls in shooter selction screen
 * public getters for reading the swipe state
 */

public class Swipe : MonoBehaviour
{
    bool tap, swipeLeft, swipeRight, swipeUp, swipeDown;
    bool isDraging = false;
    Vector2 startTouch, swipeDelta;
    public Vector2 SwipeDelta { get { return swipeDelta; } }
    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }
    public bool SwipeDown { get { return swipeDown; } }
    public bool SwipeUp { get { return swipeUp; } }
    public bool Tap { get { return tap; } }
    // Update is called once per frame
    void Update()
    {
        // All flags are cleared at the start of each frame, so a swipe is seen only in the frame
        // it is detected.
        tap = swipeLeft = swipeRight = swipeUp = swipeDown = false;
        #region standalineinputs

        if (Input.GetMouseButtonDown(0))
        {
            tap = true;
            isDraging = true;
            startTouch = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isDraging = false;
            Reset();
        }

        #endregion

        #region mobileinputs

        if (Input.touches.Length > 0)
        {
           if(Input.touches[0].phase == TouchPhase.Began)
            {
                isDraging = true;
                tap = true;
                startTouch = Input.touches[0].position;
            }
            else if(Input.touches[0].phase==TouchPhase.Ended || Input.touches[0].phase==TouchPhase.Canceled)
            {
                isDraging = false;
                Reset();
            }
        }

        #endregion

        swipeDelta = Vector2.zero;

        // A zero startTouch doubles as "no drag", so a press exactly at pixel (0,0) never produces
        // a swipe.
        if (startTouch != Vector2.zero && isDraging)
        {
            if (Input.touches.Length > 0)
                swipeDelta = Input.touches[0].position - startTouch;
            else if (Input.GetMouseButton(0))
                swipeDelta = (Vector2)Input.mousePosition - startTouch;
        }

        // The larger axis wins: a delta of (200, -50) sets swipeRight. Equal |x| and |y| sets no
        // flag but still resets, so one press yields at most one swipe.
        if (swipeDelta.magnitude > 125)
        {
            float x = swipeDelta.x;
            float y = swipeDelta.y;

            if(Mathf.Abs(x)>Mathf.Abs(y))
            {
                if (x > 0)
                    swipeRight = true;
                else
                    swipeLeft = true;
            }
            else if(Mathf.Abs(y)>Mathf.Abs(x))
            {
                // Screen y grows upward, so negative y means down.
                if (y < 0)
                    swipeDown = true;
                else
                    swipeUp = true;
            }
            Reset();
        }
    }

    void Reset()
    {
        startTouch = swipeDelta = Vector2.zero;
        isDraging = false;
    }
}
