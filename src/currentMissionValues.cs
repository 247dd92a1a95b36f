/// <summary>
/// Values of the mission being played: whether it has started (1) and the shots fired and hit
/// for the accuracy stars, and the index of the last boss spawned.
/// </summary>
public static class currentMissionValues
{
    public static int missionstarted;
    public static int bulletsFiredLastMission;
    public static int bulletsHitLastMission;
    public static int lastboss;
}
