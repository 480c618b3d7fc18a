/*
 * Spins four wheel objects, found by name once in Start, at 100 degrees per second around the x
 * axis every frame.
 */
using UnityEngine;

public class LunTai : MonoBehaviour
{
	private GameObject luntan1;

	private GameObject luntan2;

	private GameObject luntan3;

	private GameObject luntan4;

	private void Start()
	{
		luntan1 = GameObject.Find("lunTai_xiaoLunTai_1_lunTai_1");
		luntan2 = GameObject.Find("lunTai_xiaoLunTai_1_lunTai_2");
		luntan3 = GameObject.Find("lunTai_xiaoLunTai_1_lunTai_3");
		luntan4 = GameObject.Find("lunTai_xiaoLunTai_1_lunTai_4");
	}

	private void Update()
	{
		luntan1.transform.Rotate(Vector3.right * Time.deltaTime * 100f);
		luntan2.transform.Rotate(Vector3.right * Time.deltaTime * 100f);
		luntan3.transform.Rotate(Vector3.right * Time.deltaTime * 100f);
		// The fourth wheel turns opposite to the other three.
		luntan4.transform.Rotate(Vector3.left * Time.deltaTime * 100f);
	}
}
