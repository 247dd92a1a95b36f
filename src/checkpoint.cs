/// <summary>
/// Set by WaveManager while a wave must wait for the player to reach the next waypoint (joystick
/// play); PointWalker clears it on arrival.
/// </summary>
public static class checkpoint
{
    public static bool check;
}
