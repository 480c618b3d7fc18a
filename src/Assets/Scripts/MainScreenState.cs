/// <summary>
/// Main screen camera states: idle, or moving between main, box and edit views.
/// </summary>
public enum MainScreenCameraState
{
    idle = 0,
    main2Box,
    box2Main,
    main2Edit,
    Edit2Main
}
