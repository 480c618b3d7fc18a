/*
 * Runs a contact weapon without pause. The constructor gives its body a weaponControl with damage,
 * layer and battle ID. Each control call keeps the air sound and the "Take 001" animation going by
 * restarting whichever has stopped.
 */
using UnityEngine;

public class DuanJu : CarComponent
{
    private bool startWork;

    public DuanJu(ref GameObject gob, float atk0) : base(ref gob, atk0)
    {
        Debug.Log("DuanJu ------------------");
        gameObject = gob;
        name = gob.name;
        gob.name = CarComponent.setCompName();

		GameObject weaponBody = gob.transform.Find("wuQi_duanJu_1").gameObject;
		MeshCollider bodyCollider = weaponBody.GetComponent<MeshCollider>();
		weaponControl weaponComp = (weaponControl)weaponBody.AddComponent("weaponControl");
		weaponComp.setDamage(atk0);
		weaponComp.setLayer(weaponlayer);
		weaponComp.setBattleID();
    }

    public override void control()
    {
        if (!startWork)
        {
            startWork = true;
            carAudioController.play(AudioType.s_air);
        }
        // Replays the sound whenever it has ended, so it repeats for as long as control is called.
        if (startWork && !carAudioController.IsAudioPlaying(AudioType.s_air))
        {
            carAudioController.play(AudioType.s_air);
        }

        if (!gameObject.animation.isPlaying)
        {
            gameObject.animation.Play("Take 001");
        }
    }
}
