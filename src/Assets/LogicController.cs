/*
 * Keeps shared input state in one lazily created object: joystick flags and vectors, a game time
 * value, and a table of button objects keyed by name, each carrying a held flag and a pressed-once
 * flag. Callers reach it through getInstance and read or write the fields directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogicControl{
	
	public bool isJoyStickPressed = false;
	
    public Vector2 joystickend;
    public Vector2 joyStickDir;
    public float gameTime = 0f;
	private static GameLogicControl instance;
	public Dictionary<string, MybuttonControl> buttonDictionary;
		
	public GameLogicControl(){
        buttonDictionary = new Dictionary<string, MybuttonControl>();
	}
	
	public static GameLogicControl getInstance(){		
		if(instance == null){
			instance = new GameLogicControl();
		}
		return instance;
	}
	
    public Dictionary<string,MybuttonControl> getbuttonDictionary()
    {
        return buttonDictionary;
    }
	
	public void update(){
       
	}
	
	public static void diospose(){
		// Only drops the static reference, so the next getInstance call builds a new object with
		// an empty button table.
		instance = null;
	}
		
}




public class MybuttonControl{	
	
	
	private bool button_pressed_once;
	
	private bool isHold =false;
	public int id = -1;
	public string name;
	
	public MybuttonControl(int id0, string name0){
		id = id0;
		this.name = name0;
	}
    public void setHold(bool b){
        isHold = b;
    }
    public bool isBeenHold()
    {
        return isHold;
    }
	public void setButtonPressedForOnce(bool b){
		button_pressed_once = b;
	}
	public bool isButtonPressedForONce(){
		return button_pressed_once;
	}
}
