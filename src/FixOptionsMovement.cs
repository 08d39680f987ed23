/*
 * Lets the player drag a tool by touch, but only while the car is lifted, and judges where it is
 * dropped. A touch that begins on the tool stores its finger and grab offset, touch moves drag it
 * through the Rigidbody2D, and that finger's release snaps it back home. Touching a trigger whose
 * tag contains this tool's tag scores a correct hit and removes the tool. Any other trigger counts
 * an error and snaps the tool back.
 */
using UnityEngine;

public class FixOptionsMovement : MonoBehaviour
{
    bool couldGrab = false;
    int thisObjectTouchID;
    Vector3 initialPos;
    Vector2 delta;
    // Start is called before the first frame update
    void Start()
    {
        initialPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        if (FindObjectOfType<CoreGame>().liftLifted)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);

                if (touch.phase.Equals(TouchPhase.Began))
                {
                    if (this.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                    {
                        delta = new Vector2(touchPos.x - transform.position.x,
                                    touchPos.y - transform.position.y);
                        couldGrab = true;

                        thisObjectTouchID = touch.fingerId;
                        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                    }
                }
                else if (touch.phase.Equals(TouchPhase.Moved))
                {
                    // The drag only follows while the touch point is still over this collider, so
                    // a finger that outruns the tool leaves it behind.
                    if (this.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                    {
                        if (couldGrab)
                        {

                            GetComponent<Rigidbody2D>().MovePosition(new Vector2(touchPos.x - delta.x, touchPos.y - delta.y));
                        }

                    }
                }
                else if (touch.phase.Equals(TouchPhase.Ended))
                {
                    if (thisObjectTouchID == touch.fingerId)
                    {
                        couldGrab = false;
                        transform.position = initialPos;


                    }
                }

            }
        }

           
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(gameObject.tag);
        Debug.Log(collision.gameObject.tag);

        // Only the other tag is lowercased, so this tool's tag has to be lowercase to match.
        if (collision.gameObject.tag.ToLower().Contains(gameObject.tag))
        {
            // The coroutine runs on GameControler because coroutines on this object stop once it
            // is destroyed on the next line.
            FindObjectOfType<GameControler>().StartCoroutine(FindObjectOfType<GameControler>().CorrectHitComDelay(gameObject.name, collision.gameObject));
            Destroy(gameObject);
        }
        else
        {
            FindObjectOfType<GameControler>().ErrorHit();
            transform.position = initialPos;
        }

    }
}
