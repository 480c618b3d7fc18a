/*
 * Tracks one car's hit points and timed status effects during a battle, applies damage from tagged
 * weapons and bullets that touch it, and breaks the car apart when it dies. Awake caches
 * components and creates the buff list, and Start finds the child audio controller, so the contact
 * handlers that play sounds depend on Start having run. Contact callbacks either subtract hp at
 * once or record state: the weapon lists, effect flags, timers and buff entries. Each FixedUpdate
 * then drains continuous damage, expires effects, checks for death and recounts active effects. A
 * car named "player" reports its hp to BattleControlCenter and ignores pushes, while other cars
 * drive flags on their AIControler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CarFightData : MonoBehaviour
{
		/// <summary>
		/// Current hit points. Damage subtracts from it with no clamping, and death is handled in
		/// FixedUpdate once it is at or below zero.
		/// </summary>
		public float hp = 100;
		public float totalHp = 100;
		public int layer = -1;

		public void setTotalHp (float hp0)
		{
				totalHp = hp0;
		}

		public void setHp (float hp0)
		{
				hp = hp0;
		}

		/// <summary>
		/// The layer matters because every contact handler ignores colliders on the same layer as
		/// this object, so it decides which weapons count as friendly.
		/// </summary>
		public void setLayer (int layer0)
		{
		
				gameObject.layer = layer0;
				layer = gameObject.layer;
		}

		public bool beInFire;


		int bodylayer;

		/// <summary>
		/// buffs must exist before any trigger contact can Add to it, which is why it is created
		/// here rather than in Start.
		/// </summary>
		void Awake ()
		{
				gob = gameObject;
				tr = transform;
				aIControler = GetComponent<AIControler> ();
				bodylayer = gob.layer;
				buffs = new ArrayList ();
		}

		private bool Dead;
		Transform tr;
		GameObject gob;
		AIControler aIControler;
		MyCarControler myCarControler;

		/// <summary>
		/// Seconds an AI car stays in the pushed state. checkPush counts it down and puts it back
		/// to 0.5 once it runs out.
		/// </summary>
		float beenPushedTime = 0.500f;
		//buffs
		public enum buff
		{
				onFire,
				onDizzy,
				onHuDun,
				beCatch,
		}

		//On fire buff
		GameObject dianJuTeXiao;
		GameObject fireTeXiao;
		ParticleSystem fire_ps;
		/// <summary>
		/// isOnFire marks the burn; onfireTime counts down from fireDebuffCD, and each new flame
		/// contact restarts it.
		/// </summary>
		public bool isOnFire = false;
		public float fireDebuffCD = 3f;
		public float onfireTime = 3f;
		//dizzy
		GameObject dizzyTeXiao;
		ParticleSystem dizzy_ps;
		public bool isOnDizzy = false;
		public float dizzyDebuffCD = 0.5f;
		public float dizzyTime = 0.5f;


		//hudun
		GameObject hudunTeXiao;
		ParticleSystem hudun_ps;
		public bool isOnHuDun = false;
		public float hudunBuffCD = 3f;
		public float hudunTime = 3f;

		//catch
    public bool isBeenCatched = false;
    public bool catchPressedDown = false;
	public Transform catcher;
	public float beCatchBuffCD = 2f;
    public float catchTime = 2f;
		

    GameObject zhuaziweizhi;

	FixedJoint catchJoint;


    //diancaipao  
    public bool isOnDiancipao = false;
    public float diancaipaoYingZhiCD = .02f;
    public float diancaipaoYingZhi = .02f;



	CarAudioController carAudioController;


	/// <summary>
	/// Holds one buff entry per active effect. Entries are added when an effect starts and removed
	/// when it expires. Removal relies on the entry being present: IndexOf returns -1 otherwise,
	/// and RemoveAt(-1) throws.
	/// </summary>
	public ArrayList buffs;

	/// <summary>
	/// Rebuilt from scratch each physics step by checkAllbuff, so it ranges from 0 to 4.
	/// </summary>
	public int buffCount = 0;

		void Start ()
		{
				// A direct child named exactly "carAudioController" with a CarAudioController
				// component must exist; FindChild returns null otherwise and this line throws.
				carAudioController = gameObject.transform.FindChild ("carAudioController").gameObject.GetComponent<CarAudioController> ();
	

		
		}

    //zhuaziweizhi:防止碰撞到抓了的多个角，这样物体就会停着
    public Vector3 zhuaZiColliderPos = Vector3.zero;
	/// <summary>
	/// Maps a weapon's or bullet's battleID to the collider name. An entry blocks repeat trigger
	/// hits from the same battleID for 0.5 seconds.
	/// </summary>
	public Dictionary<int,string> BattleIDs = new Dictionary<int,string> ();
		void Update ()
		{
				


		}

		//Debuff火焰伤害
		public float fireDebuffDamage = 10f;

    /// <summary>
    /// Static, so it is shared by every car; it only gives each hit effect a distinct name suffix.
    /// </summary>
    public static int dianCitexiaoNum = 0;


		//receive damage
		void FixedUpdate ()
		{
				// Death checks run before this step's saw and fire damage, so hp that those drain
				// below zero is caught on the next physics step.
				checkPush ();
				checkEnemyLose ();
				chePlayer ();
				checkSaws ();
				checkFire ();
				checkDizzy ();
				checkCatch ();
				checkAllbuff ();
		}

	/// <summary>
	/// Example: a car that is both on fire and dizzy, and nothing else, ends with buffCount 2.
	/// </summary>
	void checkAllbuff ()
	{
			buffCount = 0;
			if (isOnHuDun) {
					buffCount++;
			}
			if (isOnDizzy) {
					buffCount++;
			}
			if (isOnFire) {
					buffCount++;	
			}
			if (isBeenCatched) buffCount++;
	}
		public List<weaponControl> sawListNowAttack = new List<weaponControl> ();

        public List<weaponControl> fireListNowAttack = new List<weaponControl>();

		/// <summary>
		/// While any saw is in the list, the saw sound is kept playing. Each saw removes damage/50
		/// hp per physics step. For example, a saw with damage 20 removes 0.4 per step, which is 20
		/// hp per second at 50 steps per second.
		/// </summary>
		public void checkSaws ()
		{
				if (sawListNowAttack.Count != 0) {


						if (!carAudioController.IsAudioPlaying (AudioType.s_saw)) {
								carAudioController.play (AudioType.s_saw);
						}




				
				} else {
						if (carAudioController.IsAudioPlaying (AudioType.s_saw)) {
								carAudioController.stop (AudioType.s_saw);
						}
				}


				// The shield blocks only the damage; the sound logic above has already run, so the
				// saw sound still plays.
				if (isOnHuDun) {
						return;
				
				}
				if (sawListNowAttack.Count != 0) {
						foreach (weaponControl now in sawListNowAttack) {
							
								float damage = now.damage;
								hp -= damage / 50f;

						}
				}


		
		}
		//火焰碰撞那啥
		void checkFire ()
		{
				// Each flame in contact deals damage/50 per step unless shielded. The burn
				// strength is set to damage/10 of the last flame in the list; for example, damage
				// 30 gives a burn of 3, which removes 0.06 hp per step.
				if (fireListNowAttack.Count != 0) {
						foreach (weaponControl now in fireListNowAttack) {
					
								float damage = now.damage;
								if (!isOnHuDun) {
										hp -= damage / 50f;
								
								}
						
								fireDebuffDamage = damage / 10;
						}
				}
		
				// The burn keeps working after the flame leaves, until onfireTime drops below
				// zero.
				if (isOnFire) {
						onfireTime -= Time.fixedDeltaTime;
				if (!isOnHuDun) {
					hp -= fireDebuffDamage/50f;
				}
						if (onfireTime < 0) {
								isOnFire = false;
								onfireTime = fireDebuffCD;
								// On small phones no fire effect is ever created, so there is
								// nothing to destroy.
								if (!MyGameData.isSmallPhone && fireTeXiao != null) {
										Destroy (fireTeXiao);
										fireTeXiao = null;
										fire_ps = null;
								
								}
							buffs.RemoveAt(buffs.IndexOf(buff.onFire));
						

						}
				}

		}

		/// <summary>
		/// Counts down the dizzy timer that hammer hits set. On expiry it removes the effect and
		/// its buff entry, and tells a non-player AI that it is no longer dizzy.
		/// </summary>
		void checkDizzy ()
		{
				if (isOnDizzy) {
						dizzyTime -= Time.fixedDeltaTime;
						if (dizzyTime < 0) {
								isOnDizzy = false;
								dizzyTime = dizzyDebuffCD;
								if (!MyGameData.isSmallPhone && dizzyTeXiao != null) {
										Destroy (dizzyTeXiao);
										dizzyTeXiao = null;
										dizzy_ps = null;
					    
								}

								if (gameObject.name != "player") {
										aIControler.dizzy = false;
                  
								}
                 		buffs.RemoveAt(buffs.IndexOf(buff.onDizzy));
						}
				}


		}

		/// <summary>
		/// Counts down the catch timer set by a claw contact. On expiry it clears the flag,
		/// restores the timer, frees a non-player AI and removes the beCatch entry.
		/// </summary>
		void checkCatch ()
		{
	
				if (isBeenCatched) {
						catchTime -= Time.fixedDeltaTime;
						if (catchTime < 0) {
								isBeenCatched = false;
								catchTime = beCatchBuffCD;
								if (gameObject.name != "player") {
										aIControler.beCatch = false;
                  
								}
                		buffs.RemoveAt(buffs.IndexOf(buff.beCatch));
						}
				}
		
		}

    /// <summary>
    /// Uses frame time rather than physics time. It clears isOnDiancipao once diancaipaoYingZhi
    /// drops below zero and restores the timer from diancaipaoYingZhiCD.
    /// </summary>
    void checkDianCiPao()
    {
        if(isOnDiancipao)
        {
            diancaipaoYingZhi -= Time.deltaTime;
            if(diancaipaoYingZhi<0)
            {
                isOnDiancipao = false;
                diancaipaoYingZhi = diancaipaoYingZhiCD;
            }
        }
    }


		/// <summary>
		/// Runs only for the car named "player". When BattleControlCenter.wudiMethod or
		/// NewPlayerGuide.isOnGuide is set, it neither reports hp nor checks for death.
		/// </summary>
		void chePlayer ()
		{


	




			if (gameObject.name != "player") {
					return;
			
			}
			if (BattleControlCenter.wudiMethod) {
					return;
			
			}

			if (NewPlayerGuide.isOnGuide) {
					return;
			}

			BattleControlCenter.playerHp = hp;

			// Dead makes the death sequence run once, even though hp stays at or below zero on
			// later steps.
			if (hp <= 0 && !Dead) {

      Debug.Log("!$! CarFightData chePlayer =============================");
					BattleControlCenter.myGameState = BattleControlCenter.GameState.lose;
					BattleControlCenter.gameEndTime = BattleControlCenter.totalTime;

					Dead = true;
					Debug.Log ("dead~~~~~~~~~~~~~~" + gameObject.name);

					Vector3 boomPos = gameObject.transform.position;
					boomPos.y += 1;
					if (!MyGameData.isSmallPhone) {
						GameObject teXiao = (GameObject)Instantiate (Resources.Load ("effect/teXiao_cheShen_baoZha"));
						
						ParticleSystem ps = teXiao.transform.particleSystem;
						teXiao.transform.position = boomPos;
						teXiao.name = gameObject.name + "_baozha_effect";
						ps.loop = false;
						ps.Play ();
						
						
						
						
										               
						// GetComponentInChildren<Transform> returns the effect's own transform,
						// and enumerating a Transform yields its direct children. So this loop
						// restarts the particle systems of the effect's direct children, and each
						// child must have one.
						foreach (Transform child in teXiao.transform.GetComponentInChildren<Transform> ()) {
								GameObject teXiao2 = child.gameObject;
								ParticleSystem ps2 = child.particleSystem;
								teXiao2.transform.position = boomPos;
								teXiao2.name = gameObject.name + "_deathTeXiao";
								ps2.loop = false;
								ps2.Play ();
								
						}
					}

					// The audio controller and shadow are reparented before the child transforms
					// are collected, so they are not broken off and flung with the wreck.
					carAudioController.transform.parent = BattleControlCenter.pool;
					Transform shadow = transform.FindChild ("shadow");
					shadow.parent = BattleControlCenter.pool;
					shadow.GetComponent<MyShadowControl> ().setHide (true);
					// Every remaining transform, the root included, gets a Rigidbody, moves under
					// the pool, switches to the Default layer and receives an explosion force of
					// 500 from boomPos with radius 100. The camera is only detached to the scene
					// root.
					Transform[] allchildrenTr = gameObject.GetComponentsInChildren<Transform> ();
					foreach (Transform tr in allchildrenTr) {    
							if (tr.name == "Main Camera") {
									tr.parent = null;
							} else {
							GameObject gob = tr.gameObject; 
							gob.AddComponent<Rigidbody> ();
							tr.parent = BattleControlCenter.pool;
							(tr.gameObject).layer = LayerMask.NameToLayer ("Default");	
							gob.rigidbody.AddExplosionForce (500, boomPos, 100f);
							}
                   
					}


					BattleControlCenter.ai_gameObjects.Remove (gameObject);
					Destroy (gameObject.GetComponent<AIControler>());




					if (catchJoint != null) {
							Destroy (catchJoint);
                   
					}
				// Random.Range with integer bounds returns 0 to 9, so this static Java call
				// through an Android bridge runs in 3 out of 10 deaths.
				if(Random.Range(0,10)<3)
				{
					 AndroidJavaClass jo = new AndroidJavaClass("org.roid.sharp.ILBridge");	
					jo.CallStatic("mediaLoadInter");
				}
			}





		}

		/// <summary>
		/// Non-player cars only. Once bePushed sets beenPushed, this clears it after beenPushedTime
		/// has elapsed in physics steps.
		/// </summary>
		void checkPush ()
		{

				if (gameObject.name == "player") {
		
						return;
				}
				if (aIControler.beenPushed) {
						if (aIControler == null) {
								return;
						
						}

						if (beenPushedTime > 0) {
								beenPushedTime -= Time.fixedDeltaTime;		
						} else {
								aIControler.beenPushed = false;
								beenPushedTime = 0.5f;
						}





				}
		}

		//AI羣敵檢測
		void checkEnemyLose ()
		{


				if (!Dead) {
						if (gameObject.name == "player") {
						
								return;}

				
				

						if (hp <= 0) {


								Dead = true;
								Debug.Log ("dead~~~~~~~~~~~~~~" + gameObject.name);


								Vector3 boomPos = gameObject.transform.position;
								boomPos.y += 2;

								carAudioController.play (AudioType.s_bomb1);
								
								if (!MyGameData.isSmallPhone) {
										GameObject teXiao = (GameObject)Instantiate (Resources.Load ("effect/teXiao_cheShen_baoZha"));
									
										ParticleSystem ps = teXiao.transform.particleSystem;
										teXiao.transform.position = boomPos;
										teXiao.name = gameObject.name + "_deathTeXiao";
										ps.loop = false;
										ps.Play ();
										
										foreach (Transform child in teXiao.transform.GetComponentInChildren<Transform> ()) {									
												GameObject teXiao2 = child.gameObject;
												ParticleSystem ps2 = child.particleSystem;
												teXiao2.transform.position = boomPos;
												teXiao2.name = gameObject.name + "_deathTeXiao";
												ps2.loop = false;
												ps2.Play ();
												
										}
								}

							// The break-apart work is delayed 0.1 seconds through a coroutine on
							// this component. Unlike the player path, it sends every transform,
							// the camera included, into the pool.
							StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate {
							
							carAudioController.transform.parent = BattleControlCenter.pool;
							Transform shadow = transform.FindChild ("shadow");
							shadow.parent = BattleControlCenter.pool;
							shadow.GetComponent<MyShadowControl> ().setHide (true);
							Transform[] allchildrenTr = gameObject.GetComponentsInChildren<Transform> ();
							foreach (Transform tr in allchildrenTr) {           
									GameObject gob = tr.gameObject; 
									gob.AddComponent<Rigidbody> ();			
									tr.parent = BattleControlCenter.pool;
									(tr.gameObject).layer = LayerMask.NameToLayer ("Default");		
									gob.rigidbody.AddExplosionForce (500, boomPos, 100f);
								
								
							}
								
								
							}
							,0.1f));
								
								int destroyIndex = BattleControlCenter.ai_gameObjects.IndexOf (gameObject);
                   
							Destroy (gameObject.GetComponent<AIControler>());
								
						

								if (catchJoint != null) {
										Destroy (catchJoint);
		
								}

							
							BattleControlCenter.ai_gameObjects.Remove(gameObject);
						
						}
				}
		
		}

	//撞击板砖   ，播放火星特效
		void playDianJuEffect (Collision collision)
		{
			
				if (MyGameData.isSmallPhone) {
						return;
				
				}
				if (collision.contacts.Length == 0) {
						return;	
				}


				GameObject teXiao = (GameObject)Instantiate (Resources.Load ("effect/teXiao_juZi_huoHua"));
				ParticleSystem ps = teXiao.transform.particleSystem;
				ContactPoint contact = collision.contacts [0];
				Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
				Vector3 pos = contact.point;
				teXiao.transform.position = pos;
				teXiao.transform.parent = transform;
				teXiao.name = gameObject.name + "_juzi_effect";
				ps.loop = false;
				ps.Play ();
				teXiao.AddComponent<SelfDestory> ().setSelfDestoryTime (1f);
		}




//并不会反弹汽车们
		#region 碰撞 不会反弹
		void OnCollisionEnter (Collision collision)
		{
          
				if (Dead) {
						return;
				
				}
		
				int contactCount = collision.contacts.Length;        
				ContactPoint contact = collision.contacts [0];        
				Collider other = contact.otherCollider;        
				GameObject target = other.gameObject;        
				string name = other.name;		
				string tag = other.tag;        
				int layer = other.gameObject.layer;        
				float damage = 0f;        
				Vector3 pos = contact.point;        
				// Contacts from the car's own layer are ignored, which keeps a car's own weapons
				// from hurting it.
				if (gameObject.layer == layer) {
						return;			
				}
        
		switch(tag)
				{
						case "ziDan_buLeiQi_1":     																												//子弹	(eff)
						damage= collision.collider.GetComponent<bulletControl>().damage;
						carAudioController.play(AudioType.s_bomb2);
						if(isOnHuDun)    								 damage=0;
						hp-=damage;
							break;

						case "ziDan_jiaNongPao_1":
				  	
						damage= collision.collider.GetComponent<bulletControl>().damage;
						carAudioController.play(AudioType.s_bomb2);
						if(isOnHuDun)    									damage=0;
						hp-=damage;
							break;


						case "ziDan_jiaTeLin_1":
						damage= collision.collider.GetComponent<bulletControl>().damage;
				
						if(isOnHuDun)    	 damage=0;
						hp-=damage;
						
						// With integer bounds this yields 0 or 1, so the two hit sounds alternate
						// at random.
						int ai=Random.Range(0,2);
						if(ai==0) carAudioController.play(AudioType.s_hit1);
						else 		carAudioController.play(AudioType.s_hit2);
						
							break;


						case "ziDan_daFeiBiao_1":   //飞镖
						
						damage= collision.collider.GetComponent<bulletControl>().damage;
					 
						if(isOnHuDun)    									damage=0;
						hp-=damage;
						carAudioController.play(AudioType.s_bomb2);
						// Pushes with a force of 5,000,000 along the horizontal line from the
						// bullet to this car.
						bePushed(collision.collider,5000*1000);
						Debug.Log("ziDan_daFeiBiao_1");
							break;





						case "ziDan_xiaoFeiBiao_1":   //小飞镖
						

						damage= collision.collider.GetComponent<bulletControl>().damage;
						if(isOnHuDun)    									damage=0;
						hp-=damage;						
						carAudioController.play(AudioType.s_bomb2);
							break;



						case "ziDan_genZhongDaoDan_1":
						
						damage= collision.collider.GetComponent<bulletControl>().damage;
						if(isOnHuDun)    									damage=0;
						hp-=damage;
						carAudioController.play(AudioType.s_bomb2);
							break;


						case "ziDan_dianCiPao_1":
						
						damage= collision.collider.GetComponent<bulletControl>().damage;
						if(isOnHuDun)    									damage=0;
						hp-=damage;
						carAudioController.play(AudioType.s_bomb2);
							break;



						case "wuQi_changJu_1":
				               weaponControl wea=collision.collider.GetComponent<weaponControl>();	
							   // The Contains check keeps a saw from being listed twice, which
							   // would double its damage per step.
							   if(!(sawListNowAttack.Contains(wea)))
							   {
				               		sawListNowAttack.Add(wea);
							   }
							   playDianJuEffect (collision);
							break;


						case "wuQi_duanJu_1":
							weaponControl wea2=collision.collider.GetComponent<weaponControl>();	
							if(!(sawListNowAttack.Contains(wea2)))
							{
								sawListNowAttack.Add(wea2);
							}
							playDianJuEffect (collision);
							break;
							
							
						case "wuQI_yuanJu_1":
							weaponControl wea3=collision.collider.GetComponent<weaponControl>();	
							if(!(sawListNowAttack.Contains(wea3)))
							{
								sawListNowAttack.Add(wea3);
							}
							playDianJuEffect (collision);
							break;
							
							
						case "wuQi_dianZhuan_1":
							weaponControl wea4=collision.collider.GetComponent<weaponControl>();	
							if(!(sawListNowAttack.Contains(wea4)))
								{sawListNowAttack.Add(wea4);}
							playDianJuEffect (collision);
							break;
				default:
							break;
				}
		}





		/// <summary>
		/// The first Remove runs for any collider; List.Remove returns false when the weapon is
		/// absent or null. The tag switch below then repeats the removal for the saw tags.
		/// </summary>
		void OnCollisionExit (Collision collision)
		{ 

				if (collision.collider == null) {
			return;
        }
				sawListNowAttack.Remove (collision.collider.GetComponent<weaponControl> ());

        if (collision.contacts.Length == 0) {
            return;
        }
        ContactPoint contact = collision.contacts[0];
        Collider other = contact.otherCollider;
        if (other == null) {
            return;
        }
        GameObject target = other.gameObject;
        string name = other.name;
        string tag = other.tag;
        int layer = other.gameObject.layer;
        if (gameObject.layer == layer)
        {
            return;
        }
        if (contact.thisCollider == null || contact.otherCollider == null)
        {
            return;
        }
        switch (tag)
        {
            case "wuQi_changJu_1":
                weaponControl wea = other.GetComponent<weaponControl>();
							if(sawListNowAttack.Contains(wea))
							{
				    			sawListNowAttack.Remove(wea);
							}								
							break;
            case "wuQi_duanJu_1":
                weaponControl wea2 = other.GetComponent<weaponControl>();
                if (sawListNowAttack.Contains(wea2))
                {
                    sawListNowAttack.Remove(wea2);
                }
                break;
            case "wuQI_yuanJu_1":
                weaponControl wea3 = other.GetComponent<weaponControl>();
                if (sawListNowAttack.Contains(wea3))
                {
                    sawListNowAttack.Remove(wea3);
                }
                break;
            case "wuQi_dianZhuan_1":
                weaponControl wea4 = other.GetComponent<weaponControl>();
                if (sawListNowAttack.Contains(wea4))
                {
                    sawListNowAttack.Remove(wea4);
                }
                break;
            default:
                break;
        }
		}

		#endregion
		#region 触发器

	
		
		/// <summary>
		/// Only trigger colliders count. A battleID that hit within the last 0.5 seconds is
		/// ignored. For example, a spear with battleID 7 lands at time 0 and is processed; another
		/// touch at 0.3 returns early; the entry is removed at 0.5.
		/// </summary>
		void OnTriggerEnter (Collider other)
		{
		
				if (!other.isTrigger) {
						return;
		
				}
				if (Dead) {
						return;
				
				}

				string name = other.name;        
				string tag = other.tag;        
				int layer = other.gameObject.layer;        

				if (gameObject.layer == layer) {
						return;			
				}
				float damage = 0f;  

		weaponControl targetWea=other.GetComponent<weaponControl>();
		bulletControl bullet=other.GetComponent<bulletControl>();

		//攻击ID记录
		if(targetWea!=null)
		{
			int BattleID=targetWea.battleID;
			if(BattleIDs.ContainsKey(BattleID))
			{
				return;
			}
			if(other!=null)
			{
			BattleIDs.Add(BattleID,other.name);
	
	
			StartCoroutine(DelayToInvoke.DelayToInvokeDo (delegate {
				if(BattleIDs.ContainsKey(BattleID))
					BattleIDs.Remove(BattleID);
				
			}, 0.5f));
			}
		}

		if(bullet!=null)
		{
			int BattleID=bullet.battleID;
			if(BattleIDs.ContainsKey(BattleID))
			{
				return;
			}
			BattleIDs.Add(BattleID,other.name);

			StartCoroutine(DelayToInvoke.DelayToInvokeDo (delegate {

				if(BattleIDs.ContainsKey(BattleID))
					BattleIDs.Remove(BattleID);
				
			}, 0.5f));

		}

				switch (tag) {
				// Spear damage scales with the speed of the attacker's root Rigidbody: the factor
				// is speed/30*2, capped at 3. Damage 10 at speed 15 gives 10, and at speed 60 the
				// factor 4 is capped, giving 30. If the root has no Rigidbody, the contact deals
				// nothing.
				case "wuQi_changMao_1":    
						damage = other.GetComponent<weaponControl> ().damage;  
						
						if(other.transform.root.gameObject.rigidbody==null)
							return;
						float speed=other.transform.root.gameObject.rigidbody.velocity.magnitude;
						float beishu=speed/30.0f*2;
						if(beishu>3)
							beishu=3;
						damage*= beishu;
						
					if (isOnHuDun) {
								damage = 0;
								
						}

						hp -= damage;

						bePushed (other);
						carAudioController.play (AudioType.s_spear);

						break;


				case "ziDan_huoYanQiang_1":      
						// The first contact starts the burn, adds one onFire entry and creates the
						// effect once. Every contact, repeats included, then restarts the timer
						// and registers the flame in fireListNowAttack.
						if (!isOnFire) {
								buffs.Add(buff.onFire);
								onfireTime = dizzyDebuffCD;
								isOnFire = true;
						
								if (!MyGameData.isSmallPhone) {

										if (fireTeXiao == null) {
												fireTeXiao = (GameObject)Instantiate (Resources.Load ("effect/teXiao_huoYanQiang_ranShao"));
										    
												fire_ps = fireTeXiao.transform.particleSystem;
										}
							
								
										Vector3 pos = gameObject.transform.position;
										pos.y += 2;
										fireTeXiao.transform.position = pos;
										fireTeXiao.name = gameObject.name + "_fire_effect";
										fireTeXiao.transform.parent = transform;
								

								}
					      

                                   
								// fire_ps stays null on small phones, so the effect is only played
								// where it was created.
								if (fire_ps != null) {
								fire_ps.loop = true;
								fire_ps.Play ();
								}

						}


						onfireTime = fireDebuffCD;
					    isOnFire=true;
                         
					   
						weaponControl wea = other.GetComponent<weaponControl> ();
						if (!fireListNowAttack.Contains (wea)) {
								fireListNowAttack.Add (wea);
						}

						break;

				case "wuQi_zaChui_1":      
						damage = other.GetComponent<weaponControl> ().damage;    
						if (isOnHuDun) {
								damage = 0;
				
						}
						hp -= damage;
						// Each hammer hit restarts the dizzy timer. A buff entry is added only
						// when the car is not already dizzy, which keeps the list to one onDizzy
						// entry.
						if (!isOnDizzy) buffs.Add(buff.onDizzy);
						dizzyTime = dizzyDebuffCD;
						isOnDizzy = true;

						if (!MyGameData.isSmallPhone) {
						
								if (dizzyTeXiao == null) {
										dizzyTeXiao = (GameObject)Instantiate (Resources.Load ("effect/teXiao_xuanYun"));
								    
										dizzy_ps = dizzyTeXiao.transform.particleSystem;
								}
				    
								Vector3 pos = gameObject.transform.position;
								pos.y += 2;
								dizzyTeXiao.transform.position = pos;
								dizzyTeXiao.name = gameObject.name + "_dizzy_effect";
								dizzyTeXiao.transform.parent = transform;
				    

								dizzy_ps.loop = true;
								dizzy_ps.Play ();

						}

						if (gameObject.name != "player") {
								aIControler.dizzy = true;
				 
						}
						carAudioController.play (AudioType.s_trap2);





						break;

				case "wuQi_jiXieQuan_1":      
				
						damage = other.GetComponent<weaponControl> ().damage;    
						if (isOnHuDun) {
								damage = 0;
								
						}  
						bePushed (other);

						hp -= damage;
						carAudioController.play (AudioType.s_hit2);
						break;

				case "wuQi_lunChui_1":      
						damage = other.GetComponent<weaponControl> ().damage;    
						if (isOnHuDun) {
								damage = 0;
					
						}  
						bePushed (other);
						hp -= damage;
						carAudioController.play (AudioType.s_trap2);
						break;

				case "ziDan_daFeiBiao_1":
						damage = other.GetComponent<bulletControl> ().damage;    
						if (isOnHuDun) {
								damage = 0;
				     
						}  
						//爆炸的pushing
                    
						bePushed (other, 5000 * 1000);
						Debug.Log ("ziDan_daFeiBiao_1");
						carAudioController.play (AudioType.s_hit2);
						hp -= damage;
						break;
						
						
						
						
				// The hit effect is destroyed 0.1 seconds after spawning. Destroy(other) then
				// removes only the bullet's Collider component, not its GameObject.
				case "ziDan_dianCiPao_1":
						damage = other.GetComponent<bulletControl> ().damage;    
						if (isOnHuDun) {
								damage = 0;
				
						}
						hp -= damage;
			diancaipaoYingZhi=diancaipaoYingZhiCD;
						
						if(!MyGameData.isSmallPhone)
						{
							GameObject teXiao=(GameObject)Instantiate (Resources.Load ("effect/teXiao_dianCiPao_jiZhong"));
											ParticleSystem ps=teXiao.transform.particleSystem;
						StartCoroutine (DelayToInvoke.DelayToInvokeDo (delegate {
							
							Destroy(teXiao);
							teXiao=null;ps=null;
				
				}, 0.1f));
							Vector3 pos=other.ClosestPointOnBounds(transform.position);
							teXiao.transform.position=pos;
							teXiao.name=gameObject.name+"_dianci_effect_"+dianCitexiaoNum;
							dianCitexiaoNum++;
							ps.loop=false;
							ps.Play();
						}
Destroy(other);
            
					    break;

        // The first claw contact starts the catch timer and adds a beCatch entry. For a non-player
        // car, it also hands this car to the zhuaZiControl on the claw's root, which must exist.
        // The AI receives the claw transform and its offset from the catcher.
        case "peiJian_jiXieZhua_1":

            if (!isBeenCatched)
            {
			   Debug.Log("被抓了");
                buffs.Add(buff.beCatch);
                catchTime = beCatchBuffCD;
                isBeenCatched = true;
                if (gameObject.name != "player")
                {
                    aIControler.beCatch = true;
                    catcher = other.transform.root;
					 Debug.Log("catcher: "+catcher.name);
                    zhuaZiColliderPos = transform.position;
                    zhuaziweizhi = other.gameObject;
                  zhuaZiControl zzc= catcher.GetComponent<zhuaZiControl>();
                  zzc.catchSth=true;
                  zzc.enemy=transform;
                  zzc.targetPos=catcher.transform.position;

                    aIControler.catcherPos = zhuaziweizhi.transform;
                    aIControler.catchOffSet = transform.position - catcher.transform.position;




                }

            }
            break;

						
				default:
						break;
				}
		}






		/// <summary>
		/// Leaving a flame stops its direct damage by removing it from fireListNowAttack. Any burn
		/// already started keeps running until onfireTime expires.
		/// </summary>
		void OnTriggerExit (Collider other)
		{
		
				if (!other.isTrigger) {
						return;
          
				}
				if (Dead) {
						return;
				
				}

				string name = other.name;        
				string tag = other.tag;        
				int layer = other.gameObject.layer;        
				if (gameObject.layer == layer) {
						return;			
				}
				switch (tag) {
				case "ziDan_huoYanQiang_1":        
						weaponControl wea = other.GetComponent<weaponControl> ();
						if (fireListNowAttack.Contains (wea)) {
								fireListNowAttack.Remove (wea);
						}
						break;

				default:
						break;
				}
		}

		/// <summary>
		/// Bes the pushed.
		/// </summary>
		private void bePushed (Collider collider, float force)
		{
		
				if (gameObject.name == "player") {
			return;
        }

				Vector3 dir = transform.position - collider.transform.position;
				dir.y = 0;
				dir = dir.normalized;

				if (!aIControler.beenPushed) {
						aIControler.beenPushed = true;
				}

				if (transform.rigidbody != null) {
						Vector3 realyForce = dir * force;
					
						transform.rigidbody.AddForce (realyForce);
				} else {
						Debug.Log ("rigidbody == null");
				}
		}

        /// <summary>
        /// Default push strength of 10,000,000, twice the strength used for the large-dart bullet.
        /// </summary>
        private void bePushed(Collider collider)
        {
           		bePushed (collider,10000 * 1000);
         
        }


		/// <summary>
		/// Forwards the collision's collider to the default-strength push.
		/// </summary>
		private void bePushed (Collision collision)
		{
				if (gameObject.name == "player") {
						return;
				
				}
				Debug.Log ("bePushed~~");

				bePushed (collision.collider);
				
		}

		#endregion
}
