/*
 * Destroys its game object after a delay chosen from the object's name when it starts.
 * setSelfDestoryTime can start another timer, and whichever timer ends first does the destroying.
 * Objects named left_grandChild or right_grandChild destroy the object two levels up instead,
 * which removes the whole blade.
 */
using UnityEngine;
using System.Collections;

public class SelfDestory : MonoBehaviour {

	void Start () {
        float time = 1;

        // bulletControl gives the effects it spawns an _effect suffix, so gatling_bullet lives 0.5
        // s but its spark gatling_bullet_effect lives 1 s. Names not listed get 1 s.
        switch (name)
        {
            case "missile_effect":
                time = 1;
                break;
            case "xiaoFeiBiao_effect":
                time = 0.5f;
                break;
            case "xiaoFeiBiao":
                time = 1.5f;
                break;
            case "gatling_bullet_effect":
                time = 1;
                break;
            case "gatling_bullet":
                time = 0.5f;
                break;
            case "cannon_bullet":
                time = 6;
                break;
            case "left_grandChild":
                time = 6;
                break;
            case "right_grandChild":
                time = 6;
                break;
            case "dianCiPaoDan":
                time = 0.6f;
                break;
            default:
                time = 1;
                break;
        }

		StartCoroutine(AutoDestory(time));
	}
	
	void Update () {
	}

    public void setSelfDestoryTime(float time0)
    {
        StartCoroutine(AutoDestory(time0));
    }

    IEnumerator AutoDestory(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		if(name == "left_grandChild" ||  name == "right_grandChild" )
		{
			Destroy(transform.parent.parent.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
		
	}
}
