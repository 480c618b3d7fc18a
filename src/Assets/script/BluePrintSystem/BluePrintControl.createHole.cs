using UnityEngine;

public partial class BluePrintControl{

	//weapon hole bodyHolePosId of a body: row 3+id of data/body/<name> is "group@x@y@z@rx@ry@rz"
	//(rows 0-2 hold the mount offsets of each group, read by AssembleCenter with the group as key)
	public static void createHole(int bodyType, out Vector3 holePos, out Vector3 holeAngles, out int holeType, int bodyHolePosId){
		init();
		string[] hole=totalHolesStringData[bodyType][3+bodyHolePosId];
		holeType=int.Parse(hole[0]);
		holePos=new Vector3(float.Parse(hole[1]),float.Parse(hole[2]),float.Parse(hole[3]));
		holeAngles=new Vector3(float.Parse(hole[4]),float.Parse(hole[5]),float.Parse(hole[6]));
	}
}
