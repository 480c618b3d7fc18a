/*
 * Builds a stack of ground pieces below the ball. On every collision it launches the ball straight
 * up at speed, adds one more piece 3 units below the last spawn point and logs the bounce count.
 */
using UnityEngine;

public class BallForFuLei : MonoBehaviour
{
    public Transform explosionPrefab;
    public Rigidbody ball;
    public GameObject Ground;
    public GameObject Ground_G;
    public float speed = 6;
    Vector3 newGroudPos;
    int bounceCount;
    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < 4; i++)
        {
            // For a ball at y 10 the four pieces land at 7, 4, 1 and -2, each 3 units apart.
            GameObject newGroud = ((GameObject)Instantiate(Ground, new Vector3(0, (this.gameObject.transform.position.y - 3 * (i + 1)), 0), Quaternion.identity));
        }
        newGroudPos = new Vector3(0, (this.gameObject.transform.position.y - 12), 0);
	}

	// Update is called once per frame
	void Update () {
        
	}
    void OnCollisionEnter(Collision collision)
    {
         // This replaces the whole velocity, so any sideways motion from the hit is dropped.
         ball.velocity = new Vector3(0, speed, 0);
       
         GameObject newGroud = ((GameObject)Instantiate(Ground, newGroudPos, Quaternion.identity));
         newGroudPos.y = newGroudPos.y - 3;
        bounceCount++;
        Debug.Log(bounceCount);
    }
}
