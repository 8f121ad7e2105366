/*
 * Holds the player's weapon objects, hiding all of them before showing the one chosen by pickup
 * name or melee index, and registers itself with ah_InGameController on Start.
 */
using UnityEngine;

public class ah_UserDataController : MonoBehaviour
{
    public GameObject[] Weapons;
    private int previousId = -1;
    private int comboId, WeaponIndex;


    public void UnArmedMeleeFight()
    {
        DisableAllWeapons();
    }
    public void MeleeWeaponFight(int weaponIndex)
    {
        DisableAllWeapons();
        // weaponIndex must lie within the Weapons array.
        Weapons[weaponIndex].SetActive(true);
    }

    public void DisableAllWeapons()
    {
        foreach (GameObject t in Weapons)
        {
            t.SetActive(false);
        }
    }


    // Use this for initialization
    void Start()
    {
        ah_InGameController.Instance.userDataComponent = this;

    }

    public void ItemPickedUp(string itemName)
    {
        DisableAllWeapons();
        foreach (GameObject Weapon in Weapons)
        {
            // Every weapon whose object name matches is shown, so duplicate names show more than
            // one.
            if (Weapon.name.Equals(itemName))
            {
                Weapon.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            SetIdToCombo();
        }
    }
    public void SetThisFightID(int id)
    {
        // Weapons are hidden only when the fight id changes; previousId starts at -1, so any other
        // first id counts.
        if (previousId != id)
        {
            UnArmedMeleeFight();
            previousId = id;
        }

    }

    public void SetIdToCombo()
    {
        // Copies the latest fight id, set when L is pressed, for GetComboID to return.
        comboId = previousId;
    }
    public int GetComboID()
    {
        return comboId;
    }


}
