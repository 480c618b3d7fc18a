// Button ids of the daily bonus screen: the day buttons report their day index 0-6.
public enum DailyBonusButtonId
{
	BUTTON_CLOSE = 100
}
