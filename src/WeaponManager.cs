using System.Collections.Generic;

/// <summary>
/// The weapons on sale, the one shown on the weapon screen and the equipped ones (two at most).
/// </summary>
public class WeaponManager
{
    public static WeaponManager Instance;

    //名称，价格，升级价格，精准，伤害，射击间隔，弹夹（基础值与每级增量）
    public List<Weapon> weaponList = new List<Weapon>
    {
        new Weapon("M4", 0, 100, 5, 1, 30, 10, 0.15f, 0.02f, 30, 4),
        new Weapon("AK47", 1500, 150, 4, 1, 40, 10, 0.15f, 0.015f, 30, 4),
        new Weapon("MP5", 3000, 200, 6, 0.8f, 25, 8, 0.1f, 0.01f, 30, 4),
        new Weapon("AWP", 6000, 300, 8, 0.4f, 80, 4, 1f, 0.1f, 10, 2),
    };
    public Weapon CurrentWeapon;
    public Queue<Weapon> equWeapons = new Queue<Weapon>();

    public WeaponManager()
    {
        CurrentWeapon = weaponList[0];
        foreach (Weapon weapon in weaponList)
        {
            if (weapon.Equ)
            {
                equWeapons.Enqueue(weapon);
            }
        }
    }
}
