/*
 * Arms a car part's nested child with a weaponControl. Each control call keeps a sound going and
 * turns that child about its local up axis.
 */
using UnityEngine;

public class YuanJu : CarComponent
{
    private GameObject juPian;
    private bool startWork;
    public YuanJu(ref GameObject gob, float atk0)
        : base(ref gob, atk0)
    {
        gameObject = gob;
        name = gob.name;
        gob.name = CarComponent.setCompName();
        juPian = gameObject.transform.FindChild("wuQi_yuanJu_1_b/wuQi_yuanJu_1_a").gameObject;
        weaponControl weaponControl = (weaponControl)juPian.AddComponent("weaponControl");
        weaponControl.setDamage(atk0);
        weaponControl.setLayer(weaponlayer);
        weaponControl.setBattleID();

    }

    public override void control()
    {
        if (!startWork)
        {
            startWork = true;
            carAudioController.play(AudioType.s_air);
        }
        // The sound is replayed whenever it has stopped, so it keeps sounding while control keeps
        // being called.
        if (startWork && !carAudioController.IsAudioPlaying(AudioType.s_air))
        {
            carAudioController.play(AudioType.s_air);
        }
        // The turn is a fixed 3 per call and is not scaled by time, so the spin speed depends on
        // how often control is called.
        juPian.transform.RotateAroundLocal(Vector3.up, 3);
    }
}
