/*
 * Declares a level controller whose constructor and static LoadLevel method have empty bodies.
 */
using UnityEngine;

public class LevelControl
{	
	public LevelControl(){		
	}
    public static void LoadLevel()
    {
        
    }
}
