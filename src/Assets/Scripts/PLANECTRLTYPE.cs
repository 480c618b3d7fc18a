/// <summary>
/// Control mode choice: buttons or gravity, with BUTTON as the zero default.
/// </summary>
public enum PLANECTRLTYPE
{
		BUTTON =0,
		GRAVITY
};
