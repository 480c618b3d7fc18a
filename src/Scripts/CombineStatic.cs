/*
 * On wake, combines the meshes under this object into static batches so they can be drawn
 * together.
 */
using UnityEngine;

public class CombineStatic : MonoBehaviour
{	
	void Awake()
	{
		StaticBatchingUtility.Combine(gameObject);
	}
}
