/// <summary>
/// Collider options for a UI window: none, normal, or with background.
/// </summary>
public enum UIWindowColliderMode
{
    None,
    Normal,
    WithBg
}
