using System.Globalization;
using UnityEngine;

public partial class BluePrintControl{

	//weapon hole bodyHolePosId of a body: row 3+id of data/body/<name> is "group@x@y@z@rx@ry@rz"
	//(rows 0-2 hold the mount offsets of each group, read by AssembleCenter with the group as key)
	public static void createHole(int bodyType, out Vector3 holePos, out Vector3 holeAngles, out int holeType, int bodyHolePosId){
		// Loads the tables before indexing them.
		init();
		string[] hole=totalHolesStringData[bodyType][3+bodyHolePosId];
		holeType=int.Parse(hole[0]);
		// Invariant culture, so "1.5" parses the same on locales that use a comma decimal
		// separator.
		holePos=new Vector3(float.Parse(hole[1],CultureInfo.InvariantCulture),float.Parse(hole[2],CultureInfo.InvariantCulture),float.Parse(hole[3],CultureInfo.InvariantCulture));
		holeAngles=new Vector3(float.Parse(hole[4],CultureInfo.InvariantCulture),float.Parse(hole[5],CultureInfo.InvariantCulture),float.Parse(hole[6],CultureInfo.InvariantCulture));
	}
}
