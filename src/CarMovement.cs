/*
 * Moves the car right at a speed that starts at 20.5 and drops by 10 per second, so it stops after
 * about 2.05 s. Hitting the tire-mark trigger shows the mark and tells CoreGame the car arrived.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour
{
    float speed;
    float deceleration;

    // Start is called before the first frame update
    void Start()
    {
        speed = 20.5f;
        deceleration = 10f;
    }

    // Update is called once per frame
    void Update()
    {
        speed=speed - deceleration*Time.deltaTime;
        if (speed <= 0)
            speed = 0;

        transform.position = 
            new Vector3(transform.position.x + speed*Time.deltaTime, transform.position.y, transform.position.z);
    }



    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("TireMarkTrigger")){
            GameObject.FindGameObjectWithTag("TireMark").GetComponent<SpriteRenderer>().enabled = true;
            FindObjectOfType<CoreGame>().CarArrived();
        } 
    }
}
