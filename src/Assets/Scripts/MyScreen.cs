/// <summary>
/// Screens the game can show, from bonus and main through exit.
/// </summary>
public enum MyScreen
{
    bonus = 0,
    main,
    box,
    edit,
    test,
    challengeChoose,
    challenge,
    quick,
    exit
}
