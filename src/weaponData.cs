/// <summary>
/// One weapon's name and upgrade steps; GameSettings indexes each step array by the weapon's
/// upgrade level.
/// </summary>
[System.Serializable]
public class weaponData
{
    public string name;
    public float[] c2step;
    public int[] c3step;
    public float[] c4step;
    public float[] c5step;
}
