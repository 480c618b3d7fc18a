/// <summary>
/// Holds string constants for event naming: category names for two main groups, their
/// sub-categories, and event names, where most event names end in an underscore so an id, level or
/// title can follow, as in "Lv_" followed by a level number. CAT2_OTHER and CAT1_OTHER hold the
/// same value "Other", so the two cannot be told apart by value alone.
/// </summary>
public class FlurryVars  {

	//EVENT NAME--
	//main category
	public const string CAT1_GAME = "Game";
	public const string CAT2_OTHER = "Other";

	//Game-----

	public const string CAT1_TUTORIAL = "Tutorial";
	public const string CAT1_VEHICLE = "Vehicle";
	public const string CAT1_BUILDING = "Building";
	public const string CAT1_WARE = "Ware";
	public const string CAT1_FARM = "Farm";
	public const string CAT1_EXP = "Exp";
	public const string CAT1_OTHER = "Other";

	//Other----
	
	public const string CAT2_IAP = "IAP";
	public const string CAT2_OPTION = "Option";
	public const string CAT2_RATE = "Rate";

	//EVENT----

	public const string CAT1_TUTORIAL_TITLE = "Tut_";
	public const string CAT1_VEHICLE_ID = "VID_";
	public const string CAT1_BUILDING_ID_LEVEL = "BID_";
	public const string CAT1_WARE_LEVEL = "Ware_level_";
	public const string CAT1_FARM_ID = "Farm_";
	public const string CAT1_EXP_LV = "Lv_";
	public const string CAT1_OTHER_TRAIN_BOX = "TrainBox_";
	public const string CAT1_OTHER_SHIP_BOX = "ShipBox_";
	public const string CAT2_OTHER_IAP_PRODUCT = "Product_";
	public const string CAT2_OPTION_MUSIC_ON = "music_on";
	public const string CAT2_OPTION_MUSIC_OFF = "music_off";
	public const string CAT2_OPTION_SOUND_ON = "sound_on";
	public const string CAT2_OPTION_SOUND_OFF = "sound_off";
	public const string CAT2_OPTION_NTF_ON = "ntf_on";
	public const string CAT2_OPTION_NTF_OFF = "ntf_off";
	public const string CAT2_RATE_SHOW = "show";
	public const string CAT2_RATE_CLICK = "click";

}
