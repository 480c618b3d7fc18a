using UnityEngine;

public class AssembleInfo
{
    bool alreadyPut = false;
    Vector3 position = Vector3.zero;
    Vector3 axis = Vector3.zero;
    string name;
    int id;

    // constructor
    public AssembleInfo()
    {
        position = Vector3.zero;
        // The parameterless constructor gives up as the default axis, although the field itself
        // starts at the zero vector.
        axis = Vector3.up;

    }

    /// <summary>
    /// Only position and axis are set here, so name stays null, id stays 0 and alreadyPut stays
    /// false until their setters are called.
    /// </summary>
    public AssembleInfo(Vector3 pos, Vector3 axis)
    {
        this.position = pos;
        this.axis = axis;
    }

    public void printSelf()
    {
        Debug.Log("");
        Debug.Log("  ==============AssembleInfo printSelf=============");
        Debug.Log("alreadyPut: " + alreadyPut);
        Debug.Log("position: " + position);
        Debug.Log("id:" + id);
        Debug.Log("axis: " + axis);
        Debug.Log("name: " + name);
        Debug.Log("============== AssembleInfoprintSelf End==============");
        Debug.Log("");
    }

    public void setID(int id)
    {
        this.id = id;
    }
    public int getID()
    {
        return id;
    }

    public void setPos(Vector3 pos)
    {
        position = pos;
    }
    public Vector3 getPos()
    {
        return position;
    }
    public void setAxis(Vector3 axis)
    {
        this.axis = axis;
    }
    public Vector3 getAxis()
    {
        return axis;
    }

    public string getName()
    {
        return name;
    }
    public void setName(string s)
    {
        name = s;
    }

    // is alreadyPut
    public void setAlreadyPut(bool b)
    {
        alreadyPut = b;
    }
    public bool isAlreadyPut()
    {
        return alreadyPut;
    }

}
