using UnityEngine;


/// <summary>
/// Lazily created shared holder. Every caller of getInstance gets the same PhysicMaterial, so
/// changing a value here changes it for every collider using it.
/// </summary>
public class MyPyhsicMaterial
{
    public PhysicMaterial physicMaterial;
    public static MyPyhsicMaterial instance;
    public MyPyhsicMaterial()
    {
        physicMaterial = new PhysicMaterial();
        physicMaterial.bounciness = 0;
        physicMaterial.bounceCombine = PhysicMaterialCombine.Average;
        physicMaterial.staticFriction = 1f;
        physicMaterial.dynamicFriction = 1f;
        physicMaterial.frictionCombine = PhysicMaterialCombine.Maximum;
        // Friction along frictionDirection2 uses the 0.8 values. Other directions use the 1.0
        // values.
        physicMaterial.frictionDirection2 = Vector3.right;
        physicMaterial.staticFriction2 = 0.8f;
        physicMaterial.dynamicFriction2 = 0.8f;
        physicMaterial.frictionCombine = PhysicMaterialCombine.Maximum;
        /*
         * bounciness
The bounciness is used to make collisions bounce. A value of 0 will not bounce. A value of 1 will bounce without any loss of energy. A value greater than 1 will cause the character to bounce higher than the initial fall.
Additional resources
The Physics Material section of the manual.

dynamicFriction
The friction used when already moving. This value has to be between 0 and 1.
Additional resources
The Physics Material section of the manual.

*/
    }

	
    public static MyPyhsicMaterial getInstance()
    {
        // There is no locking, so this creates a single instance only when all calls come from one
        // thread.
        if (instance == null)
        {
            instance = new MyPyhsicMaterial();
        }
        return instance;
    }
}
