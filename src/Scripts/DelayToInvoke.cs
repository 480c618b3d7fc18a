using System;
using System.Collections;
using UnityEngine;

public static class DelayToInvoke
{
	// for StartCoroutine: waits delaySeconds (game time), then runs action
	public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		action();
	}
}
