/*
 * A Unity component whose static show flag, true by default, is shared by all instances.
 */
using UnityEngine;

public class BattleDebug : MonoBehaviour
{
	public static bool show = true;
	
	private CarFightData playerCar;
	
	private CarFightData bossCar;

	private void Start ()
	{
	}
	
	private void Update ()
	{
	}

	private void OnGUI () 
	{
	}
}
