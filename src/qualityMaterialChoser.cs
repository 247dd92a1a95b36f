/*
 * Swaps building and street materials for the entries at the current graphics quality index,
 * keeping a slot's material where the entry is null, and hides the street past the last mission.
 */
using UnityEngine;

public class qualityMaterialChoser : MonoBehaviour {

    public MeshRenderer buildings;
    public Material[] buildingsMat;

    public MeshRenderer street;
    public Material[] streetMat0;
    public Material[] streetMat2;
    Material[] mats;

    void Awake () {
        if (buildingsMat[GameSettings.graphicsQ] != null)
        {
            buildings.material = buildingsMat[GameSettings.graphicsQ];
        }
        // Renderer.materials hands back a copy, so slots are edited in this array and written back
        // below.
        mats = street.materials;
        if (streetMat2[GameSettings.graphicsQ] != null)
        {
            mats[0] = streetMat2[GameSettings.graphicsQ];
        }
        if (streetMat0[GameSettings.graphicsQ] != null)
        {
            Debug.LogWarning(streetMat0);
            mats[2] = streetMat0[GameSettings.graphicsQ];
        }
        street.materials = mats;

        if (GamePrefs.currentMission > GamePrefs.totalMissions)
            street.enabled = false;

    }
}
