/// <summary>
/// Callback signature with no arguments and no return value.
/// </summary>
public delegate void OnFullSCreenExitClosedListener();
