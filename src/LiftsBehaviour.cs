/*
 * Acts as a hold button: pressed turns true when a touch begins on its collider and false when
 * that same finger lifts.
 */
using UnityEngine;

public class LiftsBehaviour : MonoBehaviour
{
    public bool pressed;

    int thisObjectTouchID;

    // Start is called before the first frame update
    void Start()
    {
        pressed = false;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);

            if (touch.phase.Equals(TouchPhase.Began))
            {
                if (this.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                    pressed = true;
                    // The finger id ties the release to the touch that pressed the button, so
                    // other fingers ending leave pressed alone.
                    thisObjectTouchID = touch.fingerId;                
            }
            }else if (touch.phase.Equals(TouchPhase.Ended))
            {
                if (thisObjectTouchID == touch.fingerId)
                {
                    pressed = false;
                }
            }

        }

    }
}
