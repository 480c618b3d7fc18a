/*
 * Preference keys, the 800x480 reference screen size and an orientation flag read by GlobalDefine.
 */
using UnityEngine;
namespace Doodle
{
	public class DConsts
	{
		public const string  IsSoundOnKey = "IsSoundOn";
		public const string  IsMusicOnKey = "IsMusicOn";
		public const float STANDARD_SCREEN_WIDTH = 800;
		public const float STANDARD_SCREEN_HEIGHT = 480;
		
		public static bool  isPortrait = true;
	}
}
