/*
 * Declares delegate types for callbacks taking a GameObject, a Transform, or nothing.
 */
using UnityEngine;

public class DeleType : MonoBehaviour {

	public delegate void GoDele(GameObject go);

	public delegate void TrDele(Transform tr);

	public delegate void VoidDele();
}
