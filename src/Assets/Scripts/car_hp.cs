/*
 * Draws a health bar with up to four buff icons over each car in BattleControlCenter.allCars. init
 * builds per-car arrays that share the allCars index, creates one bar prefab per car under this
 * object, and moves car 0's buff icons into the fixed HUD bar while hiding car 0's floating bar.
 * LateUpdate then sets every bar's fill from hp/totalHp, eases the bar toward a point above its
 * car and maps the car's buff list onto the icons. adjustScreenVector3 converts pixel positions to
 * the standard-size UI space used by both.
 */
using UnityEngine;
using System.Collections;

public class car_hp : MonoBehaviour {

	private GameObject[] totalBuff;
	private ArrayList[] buffs;
	private Transform[][] savedBuffs;
	
	private UISprite[][] savedBuffsSpirites;

	private GameObject[] ui_car_hps;
	private UISprite[] ui_car_hps_red;
	
	private int carNum;
	private float[] car_hps;

	private float[] total_hps;

	
	private Camera ui_camera;
	
	private CarFightData[] scripts;
	
	void Start () {
		init();
	}
	
	public void init() {
		
		// On a repeat call, the bars from the previous call are hidden before the arrays are
		// rebuilt; on the first call ui_car_hps is still null.
		if( ui_car_hps != null && ui_car_hps.Length != 0 ){
			for( int i = 0; i < ui_car_hps.Length; i++ ){
				ui_car_hps[i].gameObject.SetActiveRecursively( false );
			}
		}
		
		carNum = BattleControlCenter.allCars.Count;
		
		ui_car_hps = new GameObject[ carNum ];
		ui_car_hps_red = new UISprite[ carNum ];
		
		totalBuff = new GameObject[ carNum ];
		
		buffs = new ArrayList[ carNum ];
		savedBuffs = new Transform[ carNum ][];
		savedBuffsSpirites = new UISprite[ carNum ][];
		
		Debug.Log( "carNum :" + carNum );
		
		car_hps = new float[ carNum ];
		total_hps = new float[ carNum ];
		scripts = new CarFightData[ carNum ];
		
		for( int i = 0; i < carNum; i++ ){
			
			GameObject car = (GameObject)BattleControlCenter.allCars[ i ];
			
			scripts[ i ] = ( CarFightData ) car.GetComponent( "CarFightData" );
			scripts[i].enabled = true;
			
			total_hps[ i ] = scripts[ i ].totalHp;
			car_hps[ i ] = scripts[ i ].hp;
			
			ui_car_hps[ i ] = (GameObject)Instantiate( Resources.Load( "car_hp" ) );
			

			ui_car_hps[ i ].transform.parent = gameObject.transform;
			ui_car_hps[ i ].transform.localScale = new Vector3( 0.3f, 0.3f, 1 );
			
			ui_car_hps[ i ].name = "car_hp_ui_" + i;
			
			ui_car_hps_red[ i ] = ui_car_hps[ i ].transform.Find("hp_red").GetComponent<UISprite>();
			ui_car_hps_red[ i ].name = "car_hp_ui_red" + i;
			
			
			Vector3 carPos = ( (GameObject)BattleControlCenter.allCars[i] ).transform.position;

			// Sets the starting bar position: world point to screen pixels, scaled to standard
			// size, then shifted by (-400, -240).
			Vector3 tempPos = Camera.main.WorldToScreenPoint(carPos);
			adjustScreenVector3(ref tempPos);
			tempPos.x -= 400;
			tempPos.y -= 240;

			ui_car_hps[ i ].transform.localPosition = tempPos;
			
			// savedBuff
			totalBuff[ i ] = ui_car_hps[i].transform.Find("buffs").gameObject;
			
			savedBuffs[ i ] = new Transform[4];
			savedBuffsSpirites[ i ] = new UISprite[4];
			
			// Each prefab has buff_0..buff_3 under buffs, and their sprites are cached so that
			// LateUpdate does not look them up again.
			for( int j = 0; j < 4; j++ ){
				savedBuffs[ i ][ j ] = totalBuff[ i ].transform.Find("buff_" + j );
				savedBuffsSpirites[ i ][ j ] = savedBuffs[ i ][ j ].GetComponent<UISprite>();
			}
		}
		
		// Car 0 gets no floating bar. Its four icons move under the HUD bar at x = -100 + i·45
		// (-100, -55, -10, 35) and stay blank and disabled until LateUpdate assigns a buff.
		ui_car_hps[0].SetActiveRecursively(false);
		
		// showBuff
		Transform parentSprite = transform.FindChild( "Container/UI_zhanDou/UI_zhanDou_xueTiao/UI_zhanDou_xueTiao_di" );
		for( int i = 0; i < 4; i++ ){
			savedBuffsSpirites[ 0 ][ i ].spriteName = string.Empty;
			savedBuffsSpirites[ 0 ][ i ].transform.parent = parentSprite;
			savedBuffsSpirites[ 0 ][ i ].transform.localScale = Vector3.one;
			savedBuffsSpirites[ 0 ][ i ].transform.localPosition = new Vector3( -100 +i*45, -25, 0 );
			savedBuffsSpirites[ 0 ][ i ].MakePixelPerfect();
			
			savedBuffsSpirites[ 0 ][ i ].gameObject.SetActiveRecursively( true );
			savedBuffsSpirites[ 0 ][ i ].enabled = false;
		}
	}


	
	void LateUpdate () {
		
		for( int i = 0; i < carNum; i++ ){
			GameObject car = (GameObject)BattleControlCenter.allCars[ i ];
			// Destroyed cars compare equal to null in Unity and are skipped, and every car is
			// skipped while there is no main camera.
			if( car == null || Camera.main == null) {
				continue;
			}
			
			scripts[ i ] = ( CarFightData ) car.GetComponent( "CarFightData" );
			
			// For example, hp 30 of totalHp 120 gives a fill of 0.25; negative hp is clamped to an
			// empty bar.
			float ratio = scripts[ i ].hp / scripts[ i ].totalHp;
			

			
			if( ratio < 0 ){
				ratio = 0;
			}

			ui_car_hps_red[ i ].transform.localScale = new Vector3( 2.5f, 0.18f, 1 );
			ui_car_hps_red[ i ].fillAmount = ratio;
			
			
			Vector3 temppos = ( (GameObject)BattleControlCenter.allCars[i] ).transform.position;
			// The bar targets a point 5 world units above the car, and Slerp with t = 0.3 moves it
			// only part of the way there each frame.
			temppos.y += 5;

			Vector3 tempScreenPos = Camera.main.WorldToScreenPoint(temppos);
			
			adjustScreenVector3(ref tempScreenPos);
			tempScreenPos.x -= 400;
			tempScreenPos.y -= 240;

			ui_car_hps[ i ].transform.localPosition = Vector3.Slerp(ui_car_hps[ i ].transform.localPosition, tempScreenPos, 0.3f);
			// An empty bar is hidden, and LateUpdate never shows it again; only a new init call
			// does.
			if( ratio <= 0 && ui_car_hps[ i ].active ){
				ui_car_hps[ i ].gameObject.SetActiveRecursively( false );
			}
			
			
			// Slots below buffCount show the matching buff sprite, while unknown buff values and
			// slots past the count are disabled and cleared.
			int buffCount = scripts[ i ].buffCount;
			for( int j = 0; j < 4; j++ ){
				// 小于buffCount
				if( j < buffCount ){
						CarFightData.buff buff = (CarFightData.buff) scripts[ i ].buffs[ j ];
						if( buff == CarFightData.buff.onHuDun ){
							savedBuffsSpirites[ i ][ j ].enabled = true;
							savedBuffsSpirites[ i ][ j ].spriteName = "UI_zhanDou_zhuangTai_huDun";
						}else if( buff == CarFightData.buff.onFire ){
							savedBuffsSpirites[ i ][ j ].enabled = true;
							savedBuffsSpirites[ i ][ j ].spriteName = "UI_zhanDou_zhuangTai_ranShao";
						}else if( buff == CarFightData.buff.onDizzy ){
							savedBuffsSpirites[ i ][ j ].enabled = true;
							savedBuffsSpirites[ i ][ j ].spriteName = "UI_zhanDou_zhuangTai_xuanYun";
						}else if( buff == CarFightData.buff.beCatch ){
							savedBuffsSpirites[ i ][ j ].enabled = true;
							savedBuffsSpirites[ i ][ j ].spriteName = "UI_zhanDou_zhuangTai_jinGu";
						}else{
							savedBuffsSpirites[ i ][ j ].enabled = false;
							savedBuffsSpirites[ i ][ j ].spriteName = string.Empty;
						}
						
						// Only car 0's icons, which sit in the HUD at scale one, are resized
						// pixel-perfect.
						if( i == 0 ){
							savedBuffsSpirites[ i ][ j ].MakePixelPerfect();
						}
						
				}else{
					savedBuffsSpirites[ i ][ j ].enabled = false;
					savedBuffsSpirites[ i ][ j ].spriteName = string.Empty;
				}
				
				
			}
		}
	}
	
	/**
	 * 调整屏幕坐标 位移
	 **/
	public static void adjustScreenVector3( ref Vector3 pos ){
		// Rescales pixel coordinates to the standard screen size. For example, on a screen twice
		// the standard width, x = 400 becomes 200.
		pos.x = pos.x / Screen.width * Doodle.DConsts.STANDARD_SCREEN_WIDTH;
		pos.y = pos.y / Screen.height * Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
	}
}
