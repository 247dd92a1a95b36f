/*
 * Stores a slot number and a reference from slotEquipF, then hides itself and calls the
 * reference's inventorySetup.SlotEquip, with -1 on every enable and with the chosen slot in
 * equpSave.
 */
using UnityEngine;

public class slotpanel : MonoBehaviour
{
    GameObject reff;
    int slotreff = 0;

    public void slotEquipF(int slottouse, GameObject reference)
    {
        slotreff = slottouse;
        reff = reference;
    }
    void OnEnable()
    {

        gameObject.SetActive(false);
        reff.GetComponent<inventorySetup>().SlotEquip(-1);
    }

    public void equpSave(int slotnum)
    {
        gameObject.SetActive(false);
        reff.GetComponent<inventorySetup>().SlotEquip(slotnum);


    }

}
