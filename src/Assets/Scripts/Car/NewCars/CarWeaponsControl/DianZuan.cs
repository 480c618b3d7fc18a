/*
 * Sets up a car weapon from two named child objects and attaches a weaponControl to each, carrying
 * the attack value, the component's weapon layer and a battle ID. Each control call starts the
 * drill sound on its first run and spins the first child about its local forward axis.
 */
using UnityEngine;

public class DianZuan : CarComponent
{
    private GameObject zuanTou;

    private GameObject zuanDi;
    private bool startWork;
    public DianZuan(ref GameObject gob, float atk0)
        : base(ref gob, atk0)
    {
        gameObject = gob;
		name = gob.name;
		gob.name = CarComponent.setCompName();
        zuanTou = gameObject.transform.Find("wuQi_dianZhuan_1_part1").gameObject;
        weaponControl weaponControl = (weaponControl)zuanTou.AddComponent("weaponControl");
        weaponControl.setDamage(atk0);
		weaponControl.setLayer(weaponlayer);
		weaponControl.setBattleID();
        zuanDi = gameObject.transform.Find("wuQi_dianZhuan_1_part2").gameObject;
        weaponControl baseWeaponControl = (weaponControl)zuanDi.AddComponent("weaponControl");
        baseWeaponControl.setDamage(atk0);
		baseWeaponControl.setLayer(weaponlayer);
		baseWeaponControl.setBattleID();
    }

    public override void control()
    {
        // startWork is never cleared, so the sound is started only on the first call.
        if (!startWork)
        {
            startWork = true;
            carAudioController.play(AudioType.s_drill);
        }
        // The angle is scaled by the fixed step: at a 0.02 s step each call turns 20 degrees,
        // about 1000 degrees per second if called once per fixed update.
        zuanTou.transform.Rotate(Vector3.forward * Time.fixedDeltaTime * 1000f);
    }
}
