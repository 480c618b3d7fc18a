/// <summary>
/// States of a box slot: empty, locked, unlocking, or ready to open.
/// </summary>
public enum BoxState
{
    empty = 0,
    locked,
    unlocking,
    canBeOpened
}
