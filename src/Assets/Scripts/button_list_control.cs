/*
 * Builds the in-battle weapon buttons from the current blueprint. Start hides all four button_N
 * objects, then walks each hole of AssembleCenter.currentBluePrint. For the six listed weapon type
 * ids it takes column 1 of the component data as a name. The first time a name appears, it
 * activates the next button, renames it, loads its texture from Resources and registers a
 * MybuttonControl under that name in GameLogicControl's dictionary.
 */
using UnityEngine;

public class button_list_control : MonoBehaviour {

	
	const int gatlingID = 14;
	const int missileID = 13;
	const int daFeiBiaoID = 19;
	const int dianCiPaoID = 20;
	const int fireGunID = 22;
	const int cannonID = 27;
	
	BluePrint currentBluePrint;
	
	int numOfButton;

	GameObject[] button;
	
	void awake() {

	}
	
	
	
	
	void Start () {
		
		button = new GameObject[4];
		
		button[0] = GameObject.Find("button_0");
		button[1] = GameObject.Find("button_1");
		button[2] = GameObject.Find("button_2");
		button[3] = GameObject.Find("button_3");
		
		for( int i = 0; i < 4; i++ ){
			Debug.Log( "button[" + i + "]== null ?:" + (button[i] == null ) );
			button[i].SetActiveRecursively(false);
		}
	
		currentBluePrint = AssembleCenter.currentBluePrint;
		int holeNum = currentBluePrint.getHoleNum();
		
		for( int i = 0; i < holeNum; i++ ){
			int id = currentBluePrint.getWeaponTypeID( i );

			Debug.Log( "id: " + id );
			
			if( id == gatlingID  || id == missileID || id == daFeiBiaoID ||  id == dianCiPaoID || id == fireGunID || id == cannonID ){
				string ui_name = MyGameData.totalCompData[ id ][1].ToString();
				Debug.Log( "ui_name : " + ui_name );
				

				
				// This key check gives weapons of the same type, or names already in the
				// dictionary, no extra button.
				if( !GameLogicControl.getInstance().getbuttonDictionary().ContainsKey( ui_name ) ){
					UITexture buttonTexture = button[ numOfButton ].GetComponent<UITexture>();
					
					button[ numOfButton ].SetActiveRecursively( true );

					button[ numOfButton ].name = ui_name;

					buttonTexture.mainTexture = Resources.Load( "my_ui_resources_new/" + ui_name ) as Texture;

					GameLogicControl.getInstance().getbuttonDictionary().Add(ui_name, new MybuttonControl(id, ui_name));
					
					numOfButton++;
				}
			}
		}
		
	}

	void Update () {
	}
}
