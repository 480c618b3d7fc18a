/*
 * Keeps a damage value, 10 by default, that setDamage replaces; collisions are received in
 * OnCollisionEnter.
 */
using UnityEngine;

/// <summary>
/// 矛尖段的控制，由参数控制
/// </summary>
public class LanceControl : MonoBehaviour
{

    private float damage = 10;


    /// <summary>
    /// The int argument is stored as a float, so damage set here stays whole.
    /// </summary>
    public void setDamage(int damage0)
    {
        damage = damage0;
    }

    void Start()
    {

    }


    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject g = null;
        if (g != null)
        {

            g.name = name + "_effect";
            g.transform.position = transform.position;

        }
    }
}
