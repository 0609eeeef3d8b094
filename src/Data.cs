/// <summary>
/// The state of the game that the scripts share: the score, the lives left and whether the level is won.
/// </summary>
public static class Data
{
    public static int score;
    public static int nyawa = 3;
    public static bool winner;
}
