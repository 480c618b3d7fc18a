/*
 * Static helpers for lenient number parsing, time formatting, '#'-separated text forms of int
 * arrays, colours and 2D vectors, and linear mapping between ranges. The parsers return 0 for
 * null, empty or unparseable input, and the other parse helpers build on them.
 */
using UnityEngine;
using System;

public class DoodleUtils
{
	
	public static bool isNull(string x)
	{
		if(x == null || x.Equals(string.Empty))
		{
			return true;
		}
		return false;
	}
	
	//return 0 if can not parse
	public static int parseInt(string args)
	{
		if(isNull(args))
		{
			return 0;
		}
		
		int result = 0;
		// TryParse leaves result at 0 on failure, so "abc" returns 0.
		Int32.TryParse (args, out result);
		
		return result;
	}
	
	//return 0 if can not parse
	public static float parseFloat(string args)
	{
		if(isNull(args))
		{
			return 0f;
		}
		
		float result = 0f;
		float.TryParse (args, out result);
		
		return result;
	}
	
	//trim
	public static string formatString(string str)
	{
		if(str == null)
		{
			return string.Empty;
		}
		
		return str.Trim();
	}
	
	//hh:mm:ss
	public static string FormatTimeWithHour(long time)
	{
		
		// Hours are not wrapped at 24: 3725 gives "01:02:05" and 90000 gives "25:00:00".
		long hour = (time / 3600);
		time = time % 3600;
		long minute = time / 60;
		long second = time % 60;
		
		return string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second); 
	}
	
	public static string FormatTimeWithMinute(int time)
	{
		
		// Whole hours are dropped, so 3725 gives "02:05".
		time = time % 3600;
		int minute = time / 60;
		int second = time % 60;
		
		return string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second); 
	}
	
	public static int GetNext(int current, int adder, int total)
	{
		// Wraps in both directions: current 0, adder -1, total 5 gives 4. This holds while adder
		// is at least -total, and a total of 0 throws.
		return (current + adder + total) % (total);
	}
	
	public static long GetTimeNow()
	{
		// Whole seconds of local time counted from DateTime's zero point.
		return System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
	}
	
	/// <summary>
	/// Scratch storage shared by the two array converters.
	/// </summary>
	private static int length = 0;
	
	public static string IntArrayToString(int[] array)
	{
		length = array.Length;
		
		// array[0] is read without a check, so an empty array throws. {1,2,3} becomes "1#2#3".
		string str = "" + array[0];
		for(int i=1; i < length; ++i)
		{
			str = str + "#" + array[i];
		}
		
		return str;
	}
	
	public static int[] StringToIntArray(string args)
	{
		// Empty or bad parts become 0, so "1##3" gives {1,0,3}.
		string[] arr = args.Split('#');
		length = arr.Length;
		
		int[] result = new int[length];
		for(int i=0; i<length; ++i)
		{
			result[i] = parseInt(arr[i]);
		}
		
		return result;
	}
	
	//将Color对象转化为"255#255#0#255"格式字符串
	public static string ColorToString(Color color)
	{
		// Each channel is truncated: 0.5 gives 127, not 128.
		return "" +
			(int) (color.r * 255) + "#" +
			(int) (color.g * 255) + "#" +
			(int) (color.b * 255) + "#" +
			(int) (color.a * 255);
	}
	
	//将字符串"255#255#0#255"对象转化为Color
	public static Color StringToColor(string str)
	{
		if(str == null || str.Equals(""))
		{
			return Color.black;
		}
		// A non-empty string needs at least four '#'-separated parts.
		string[] rs = str.Split('#');
		float r = parseFloat(rs[0]) / 255;
		float g = parseFloat(rs[1]) / 255;
		float b = parseFloat(rs[2]) / 255;
		float a = parseFloat(rs[3]) / 255;
		
		return new Color(r, g, b, a);
	}
	
	public static string Vector2ToString(Vector2 val)
	{
		return val.x + "#" + val.y;
	}
	
	public static Vector2 StringToVector2(string val)
	{
		if(isNull(val))
		{
			return Vector2.zero;
		}
		
		string[] vals = val.Split('#');
		return new Vector2(parseFloat(vals[0]), parseFloat(vals[1]));
	}
	
	/// <summary>
	/// Clamps ratio into the first range, which may run either way, then maps it linearly onto the
	/// second. For example, 15 in 0..10 mapped to 100..200 is clamped to 10 and gives 200. Equal
	/// ends divide by zero.
	/// </summary>
	public static float ClampScale(float ratio,float starta,float enda,float startb,float endb)
	{
		if(starta < enda)
		{
			ratio = Mathf.Clamp(ratio,starta,enda);
		}
		else
		{
			ratio = Mathf.Clamp(ratio,enda,starta);
		}
		
		ratio = (ratio - starta)/(enda - starta);
		return startb + ratio * (endb - startb);
	}
	
	/// <summary>
	/// Same mapping without clamping: 15 in 0..10 mapped to 100..200 gives 250.
	/// </summary>
	public static float ClampScaleX(float ratio,float starta,float enda,float startb,float endb)
	{
		ratio = (ratio - starta)/(enda - starta);
		return startb + ratio * (endb - startb);
	}
	
}
