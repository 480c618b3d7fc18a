/*
 * Wraps a weapon part: it renames the part's object with the next shared counter value and
 * attaches a weaponControl set up with the given damage, weapon layer and battle ID.
 */
using UnityEngine;

public class ChangMao : CarComponent
{

	public ChangMao(ref GameObject gob,float atk0):base(ref gob, atk0)
	{
		
        gameObject = gob;
		name = gob.name;
		gob.name = setCompName();
		weaponControl weaponcontrol=(weaponControl)gameObject.AddComponent("weaponControl");
		weaponcontrol.setDamage(atk0);
		weaponcontrol.setLayer(this.weaponlayer);
		weaponcontrol.setBattleID();
	}

	public override void control ()
	{}
}
