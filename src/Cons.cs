/*
 * Gathers the game's shared definitions in one class: enums for scenes, camera modes, production
 * state, crop and animal kinds and payment, two in-app price tables, numeric ids for items,
 * buildings and vehicles, screen size, and the player-facing text for dialogs, guides, floating
 * messages, notifications and tips. Every member is a nested enum, a const or a static field, so
 * callers reach them through the type name and never need an instance of the component. The only
 * mutable data are the four public static arrays.
 */
using UnityEngine;

public class Cons : MonoBehaviour {

	/// <summary>
	/// Enums without explicit values number their members from zero in order, so Train is 0 and
	/// Ship is 1, and each such enum's default value is its first member; reordering members
	/// changes any stored or compared numbers.
	/// </summary>
	public enum MissionBigType{
		Train,
		Ship,
	}

	public enum SceneType{
		LOAD,
		MAIN,
		GAME,
	}

	public enum CameraMode{
		House,
		Machine,
		Train,
		Ship,
		WareHouse,
		Dialog
	}

	public enum ProduceState{
		Waiting,
		Producing,
		Finished
	}

	public enum NOTIFICATION_TYPE
	{
		WHEAT,
		PRODUCTION,
		CALLBACK
	}

	/// <summary>
	/// Undefined is pinned to 0 so an unset ProType reads as Undefined, and the crops follow as
	/// Wheat 1, Pea 2, Potato 3, Corn 4. These values do not match the item ids by any fixed
	/// offset: Corn is 4 but ITEM_ID_CORN is 202, while ITEM_ID_POTATOES is 204, so converting
	/// between them needs an explicit mapping.
	/// </summary>
	public enum ProType{
		Undefined = 0,
		Wheat,
		Pea,
		Potato,
		Corn
	}

	public enum RanchType{
		Cow,
		Sheep,
		Pig,
		Hen
	}

	public enum PayType{
		MONEY1,
		MONEY2,
	}

	/// <summary>
	/// MONEY1_PRICE and MONEY1_SELL_QUANTITY are parallel arrays, as are the MONEY2 pair: index i
	/// pairs a price with the amount sold for it, so index 0 gives 6000 of MONEY1 or 50 of MONEY2
	/// for 1.99, and index 5 gives 420000 or 3500 for 99.99. Both price arrays hold the same six
	/// values, so the two currencies differ only in quantity.
	/// </summary>
	public static float[] MONEY1_PRICE = new float[]{1.99f,4.99f,9.99f,19.99f,49.99f,99.99f};
	public static float[] MONEY2_PRICE = new float[]{1.99f,4.99f,9.99f,19.99f,49.99f,99.99f};
	
	/// <summary>
	/// At every index MONEY1_SELL_QUANTITY is exactly 120 times MONEY2_SELL_QUANTITY (6000/50,
	/// 15600/130, up to 420000/3500), and all four arrays have six entries; adding a tier means
	/// extending all four together, or an index valid in one array falls out of range in another.
	/// These fields are public static and not readonly, so writing an element anywhere changes it
	/// for every reader.
	/// </summary>
	public static int[] MONEY1_SELL_QUANTITY = new int[]{6000,15600,36000,78000,204000,420000};
	public static int[] MONEY2_SELL_QUANTITY = new int[]{50,130,300,650,1700,3500};

	/// <summary>
	/// Plain int codes 1 to 3 rather than an enum, so nothing stops another int from being passed
	/// where one of these is expected.
	/// </summary>
	public const int VEHICLE_CLASS_MACHINE = 1;
	public const int VEHICLE_CLASS_PART = 2;
	public const int VEHICLE_CLASS_TOOL = 3;

	/// <summary>
	/// The half sizes are literals, not computed, so 800 / 2 = 400 and 480 / 2 = 240 only hold
	/// while each pair is edited together.
	/// </summary>
	public const	int	WIDTH = 800;
	public  const	int	HALF_WIDTH = 400;
	public  const	int	HEIGHT = 480;
	public  const	int	HALF_HEIGHT = 240;


#region ITEM

	/// <summary>
	/// Item ids run from 201 to 240 but not densely: 209, 226 and 227 have no constant, so code
	/// that walks the range or sizes an array from 201 must allow for the gaps.
	/// </summary>
	public const int ITEM_ID_WHEAT			= 201;
	public const int ITEM_ID_CORN			= 202;
	public const int ITEM_ID_SOYBEANS		= 203;
	public const int ITEM_ID_POTATOES		= 204;
	public const int ITEM_ID_MILK			= 205;
	public const int ITEM_ID_EGG			= 206;
	public const int ITEM_ID_PORK			= 207;
	public const int ITEM_ID_WOOL			= 208;
	public const int ITEM_ID_BREAD			= 210;
	public const int ITEM_ID_PANCAKE		= 211;
	public const int ITEM_ID_COOKIE			= 212;
	public const int ITEM_ID_CORNBREAD		= 213;
	public const int ITEM_ID_MUFFIN			= 214;
	public const int ITEM_ID_CREAM_CAKE		= 215;
	public const int ITEM_ID_CREAM			= 216;
	public const int ITEM_ID_CHEESE			= 217;
	public const int ITEM_ID_BUTTER			= 218;
	public const int ITEM_ID_ICE_CREAM		= 219;
	public const int ITEM_ID_YOGURT			= 220;
	public const int ITEM_ID_GREEK_YOGURT	= 221;
	public const int ITEM_ID_COW_FEED		= 222;
	public const int ITEM_ID_CHICKEN_FEED	= 223;
	public const int ITEM_ID_PIG_FEED		= 224;
	public const int ITEM_ID_SHEEP_FEED		= 225;
	public const int ITEM_ID_FLOUR			= 228;
	public const int ITEM_ID_CORNMEAL		= 229;
	public const int ITEM_ID_FRIED_EGGS		= 230;
	public const int ITEM_ID_CHEESE_BURGER	= 231;
	public const int ITEM_ID_SANDWICH		= 232;
	public const int ITEM_ID_BACON_PIZZA	= 233;
	public const int ITEM_ID_BASIC_FERTILIZER = 234;
	public const int ITEM_ID_QUALITY_FERTILIZER = 235;
	public const int ITEM_ID_OUTSTANDING_FERTILIZER = 236;
	public const int ITEM_ID_WOOL_SCARF		= 237;
	public const int ITEM_ID_WOOL_GLOVES	= 238;
	public const int ITEM_ID_WOOL_SWEATER	= 239;
	public const int ITEM_ID_POTATO_CHIPS	= 240;
#endregion

#region BUILDING

	/// <summary>
	/// Building ids share the 101-based range with the vehicle ids, so 101 is both BUILDING_ID_LAND
	/// and VEHICLE_ID_TRACTOR_BLUE, and 120 is both BUILDING_ID_WAREHOUSE and
	/// VEHICLE_ID_HARVESTER_GREEN_PART_9; an id is unique only within its own group, so any lookup
	/// must already know which group it belongs to.
	/// </summary>
	public const int BUILDING_ID_LAND		= 101;
	public const int BUILDING_ID_DAIRY		= 102;
	public const int BUILDING_ID_BAKERY		= 103;
	public const int BUILDING_ID_CATTLE_RANCH	= 104;
	public const int BUILDING_ID_CHICKEN_RANCH	= 105;
	public const int BUILDING_ID_PIG_RANCH	= 106;
	public const int BUILDING_ID_SHEEP_RANCH	= 107;
	public const int BUILDING_ID_FEED_MILL	= 108;
	public const int BUILDING_ID_WINDMILL	= 109;
	public const int BUILDING_ID_GRILL_TRUCK	= 110;
	public const int BUILDING_ID_FERTILIZER_FACTORY = 111;
	public const int BUILDING_ID_TEXTILE_FACTORY = 112;
	public const int BUILDING_ID_GROCERY_STORE = 113;
	public const int BUILDING_ID_BOARDA		= 114;
	public const int BUILDING_ID_BOARDB		= 115;
	public const int BUILDING_ID_BOARDC		= 116;
	public const int BUILDING_ID_STORAGE	= 117;

	public const int BUILDING_ID_WAREHOUSE	= 120;

#endregion

#region VEHICLE

	public const int VEHICLE_ID_TRACTOR_BLUE = 101;
	public const int VEHICLE_ID_TRACTOR_GREEN = 102;
	public const int VEHICLE_ID_TRACTOR_RED = 103;

	/// <summary>
	/// Each harvester id is followed by consecutive ids for its parts: yellow 104 then 105 to 107,
	/// red 108 then 109 to 111, green 112 then nine parts 113 to 121; a part's id is the machine id
	/// plus the part number, e.g. green part 4 is 112 + 4 = 116.
	/// </summary>
	public const int VEHICLE_ID_HARVESTER_YELLOW = 104;
	public const int VEHICLE_ID_HARVESTER_YELLOW_PART_1 = 105;
	public const int VEHICLE_ID_HARVESTER_YELLOW_PART_2 = 106;
	public const int VEHICLE_ID_HARVESTER_YELLOW_PART_3 = 107;

	public const int VEHICLE_ID_HARVESTER_RED = 108;
	public const int VEHICLE_ID_HARVESTER_RED_PART_1 = 109;
	public const int VEHICLE_ID_HARVESTER_RED_PART_2 = 110;
	public const int VEHICLE_ID_HARVESTER_RED_PART_3 = 111;

	public const int VEHICLE_ID_HARVESTER_GREEN = 112;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_1 = 113;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_2 = 114;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_3 = 115;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_4 = 116;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_5 = 117;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_6 = 118;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_7 = 119;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_8 = 120;
	public const int VEHICLE_ID_HARVESTER_GREEN_PART_9 = 121;

	public const int VEHICLE_ID_SEEDER_1 = 122;
	public const int VEHICLE_ID_SEEDER_2 = 123;
	public const int VEHICLE_ID_SEEDER_3 = 124;

	public const int VEHICLE_ID_SPREADER_1 = 125;
	public const int VEHICLE_ID_SPREADER_2 = 126;
	public const int VEHICLE_ID_SPREADER_3 = 127;

	public const int VEHICLE_ID_CULTIVATOR_1 = 128;
	public const int VEHICLE_ID_CULTIVATOR_2 = 129;
	public const int VEHICLE_ID_CULTIVATOR_3 = 130;
	
#endregion
	
	//----Dialog------------
	public const string INFO_TEXT_NOT_ENOUGH_MONEY1 = "Not enough cash.";
	public const string INFO_TEXT_NOT_ENOUGH_MONEY2 = "Not enough gold.";
	public const string INFO_TEXT_NOT_ENOUGH_CAPACITY = "Warehouse is full.";

	/// <summary>
	/// Texts ending in "level " with a trailing space, here and in the two building texts below,
	/// read as prefixes: appending a level number gives a full sentence such as "...unlock at level
	/// 5".
	/// </summary>
	public const string INFO_TEXT_REACH_FARM_LIMIT1 = "You have reached farm land limit";
	public const string INFO_TEXT_REACH_FARM_LIMIT2 = "You have reached farm land limit, unlock at level ";

	public const string INFO_TEXT_BUILDING_LOCKED = "The Building is locked, unlock at level ";
	public const string INFO_TEXT_BUILDING_UPGRADE_LOCKED = "You can not upgrade until level ";

	public const string INFO_TEXT_PRODUCE_TO_LIMIT = "Reach max limit";

	public const string INFO_TEXT_EXIT_GAME = "Back to main title?";

	public const string INFO_TEXT_SWITCH_TOOL_FAIL = "All tools are in use, or no other tools owned.";

	public const string INFO_TEXT_HARVESTER_PLACE_WRONG = "You can not harvest here.";

	public const string INFO_TEXT_SOW_PLACE_WRONG = "You can not sow here.";

	public const string INFO_TEXT_FERTILEZER_PLACE_WRONG = "You can not fertilize this farmland.";

	public const string INFO_TEXT_CULTIVATOR_PLACE_WRONG = "You can not cultivate the farmland.";

	public const string INFO_TEXT_TUTORIAL_OUTOFBOND = "Concentrate and harvest the wheat.";

	public const string INFO_TEXT_COW_NOT_READY = "The cow is digesting.";
	public const string INFO_TEXT_COW_NEED_FED = "The cow needs to be fed.";

	public const string INFO_TEXT_CHICKEN_NOT_READY = "The chicken is still eating.";
	public const string INFO_TEXT_CHICKEN_NEED_FED = "The chicken needs to be fed.";

	public const string INFO_TEXT_PIG_NOT_READY = "The pig is digesting.";
	public const string INFO_TEXT_PIG_NEED_FED = "The pig needs to be fed.";

	public const string INFO_TEXT_SHEEP_NOT_READY = "The sheep is digesting.";
	public const string INFO_TEXT_SHEEP_NEED_FED = "The sheep needs to be fed.";

	public const string INFO_TEXT_SELL_ITEM_COMFIRM = "You're going to sell your last crop. Are you sure for this?";

	public const string INFO_TEXT_GROCERY_UNLOCK_TITLE = "Good News!";
	public const string INFO_TEXT_GROCERY_UNLOCK_MESSAGE = "Grocery Store is opened now! You are able to buy crops and products you need here!";

	public const string INFO_TEXT_MISSION_A_COMPLETE = "Nice job! Your products are delivered. The order is done!";

	public const string INFO_TEXT_PAY_FOR_ACCELERATE = "Finish the digestion right now?";
	public const string INFO_TEXT_PAY_FOR_PRODUCING = "Material is not enough, buy them now?";
	public const string INFO_TEXT_PAY_FOR_PRODUCE_PLACE = "Buy additional slot?";
	public const string INFO_TEXT_PAY_FOR_ANIMAL = "Buy an Animal?";
	public const string INFO_TEXT_PAY_FOR_UPGRADE_STORAGE = "Increase your warehouse storage?";
	public const string INFO_TEXT_PAY_FOR_FARM = "Buy a new farmland?";
	public const string INFO_TEXT_PAY_FOR_UNLOCK_BUILDING = "Unlock this building?";

	//--Dialog Message
	public const string INFO_TEXT_GAIN_ITEM = "New crop unlocked! Here are some of them free for you, try to grow it in your farm now.";

	//---GuideDialog--
	public const string GUIDE_TEXT_1 = "Hey, I'll help you to get started at your farm!";

	//Tractor--------------
	public const string GUIDE_TEXT_5   = "Ok, as you've learned how to [fff000]drive[-], let's start harvesting your [fff000]wheat[-].";
	/// <summary>
	/// Bracketed hex codes such as [fff000] are paired with a closing [-] around each highlighted
	/// word, so edits to these texts should keep every pair balanced.
	/// </summary>
	public const string GUIDE_TEXT_6   = "Well done! The wheat will be stored in your [fff000]Warehouse[-].";
	public const string GUIDE_TEXT_7   = "We need to [fff000]cultivate[-] the land before sowing. [fff000]Switch[-] to your [00ff00]Tractor[-] first, and then begin to work.";
	public const string GUIDE_TEXT_10  = "Nicely done, you are really one of a kind farmer! Now, it's time to sow some wheat seeds.";
	public const string GUIDE_TEXT_17  = "The land is ready to be sown. You're all set. GO.";
	public const string GUIDE_TEXT_19  = "Finish sowing.";
	public const string GUIDE_TEXT_51  = "You've got some Orders from the [00ff00]Grocery Store[-] on the town. Finish it to gain [fff000]Coins[-] and [fff000]Exp[-].";

	//Ranch----------------
	public const string GUIDE_TEXT_101  = "Congratulations! You've unlocked your [00ff00]Cattle Ranch[-]. Let's pay a visit to the cows.";
	public const string GUIDE_TEXT_106  = "Buy a cow to produce milk.";
	public const string GUIDE_TEXT_109  = "Drag the cow feed over the cow to feed it.";

	//Dairy----------------
	public const string GUIDE_TEXT_201  = "[00ff00]Dairy[-] factory is now unlocked. Let's try to produce some Cream with your milk!";

	//Farm-----------------
	public const string GUIDE_TEXT_301  = "You can own more Farm land now. Buy a new one to plant more crop.";

	//Train----------------
	public const string GUIDE_TEXT_401  = "[00ff00]Freight Train[-] has arrived! They want to buy tons of products with a great price!";
	/// <summary>
	/// GUIDE_TEXT_57 sits among the train texts while the others here are numbered in the 400s, so
	/// the suffix numbers identify a text and give neither its order nor its group.
	/// </summary>
	public const string GUIDE_TEXT_57  = "Nice job! You've finished the order.";
	public const string GUIDE_TEXT_406  = "The train is almost full. Hurry up, sell your wheat.";
	public const string GUIDE_TEXT_409  = "All boxes are packed up and ready to go. And you'll get some extra bonus.";

	//--FloatText----------
	public const string FLOAT_TEXT_1  = "Harvester activated.";
	public const string FLOAT_TEXT_2  = "Tractor activated.";
	public const string FLOAT_TEXT_3  = "Sowing Machine attached.";
	public const string FLOAT_TEXT_4  = "Cultivator attached.";
	public const string FLOAT_TEXT_5  = "Fertilizer Spreader attached.";

	public const string FLOAT_TEXT_6  = "Sowing Machine activated.";
	public const string FLOAT_TEXT_7  = "Cultivator activated.";
	public const string FLOAT_TEXT_8  = "Fertilizer Spreader activated.";

	/// <summary>
	/// FLOAT_TEXT_100 is only "The " with a trailing space, and NOTI_TEXT_4 and NOTI_TEXT_5 start
	/// with a space, so each is a fragment that needs a name joined to it, for example "Wheat" +
	/// NOTI_TEXT_4 gives "Wheat are ready for harvesting."
	/// </summary>
	public const string FLOAT_TEXT_100 = "The ";
	public const string FLOAT_TEXT_101 = "Your cream production is finished.";

	public const string FLOAT_TEXT_201	= "Finish the production in no time.";

	//--Notification
	public const string NOTI_TITLE = "Farming Master";

	public const string NOTI_TEXT_1	= "Your crops and animals need you!";

	public const string NOTI_TEXT_2	= "Your farm awaits you here.";

	public const string NOTI_TEXT_3	= "Come back to claim your daily bonus!";

	public const string NOTI_TEXT_4	= " are ready for harvesting.";

	public const string NOTI_TEXT_5	= " are ready to be collected.";


	//--Tip----
	public const string TIPS_1	= "Use auto-work to release your hands.";

	public const string TIPS_2	= "Finish more Orders to gain more coins and exp.";

	public const string TIPS_3	= "Always keep some crop so you may grow more.";

	public const string TIPS_4	= "Upgrade your harvester to increase your productivity.";

	public const string TIPS_5	= "Better farm machines deliver higher productivity.";

	public const string TIPS_6	= "Apply fertilizers help your crops grow faster.";
	
	public const string TIPS_7	= "The wider your Cultivator is, the faster the work will be.";
	
	public const string TIPS_8	= "You need the correct type of Harvesting Header installed on your Harvester.";
	
	public const string TIPS_9	= "Don't panic if your vehicle got stuck, just push it with another vehicle.";
	
	public const string TIPS_10	= "Finish Freight Train orders for massive bonus.";

}
