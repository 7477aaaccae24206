/*
 * Represents one entry in the weapon list. Init binds a weapon, shows its name, hooks the button
 * and finds the model object whose name equals the weapon name. A click hides every model, shows
 * that one and hands the weapon to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfoItem : MonoBehaviour
{
    private Action<Weapon> Click;
    [HideInInspector]
    public Weapon weapon;
    public Text txtWeaponName;
    public Button btnClick;

    public GameObject obj;
    private List<GameObject> weaponObjs;

    public float thevalue;


    public void Init(Weapon weapon,List<GameObject> weaponObjs, Action<Weapon> action)
    {
        this.weapon = weapon;
        this.txtWeaponName.text = weapon.WeaponName;
        btnClick.onClick.AddListener(OnSelected);
        this.Click = action;
        this.weaponObjs = weaponObjs;

        // Takes the first name match; with none, obj keeps its Inspector value.
        for (int i = 0; i < weaponObjs.Count; i++)
        {
            if (weaponObjs[i].name==weapon.WeaponName)
            {
                obj = weaponObjs[i];
                break;
            }
        }
    }
    public void OnSelected()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        for (int i = 0; i < weaponObjs.Count; i++)
        {
            weaponObjs[i].SetActive(false);
        }
        obj.SetActive(true);

        Click.Invoke(weapon);
    }

}
