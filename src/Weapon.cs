/*
 * Holds one weapon's fixed base values and per-level steps, and reads its changing state from
 * PlayerPrefs on every access, so nothing is cached and a stored change shows at once. The Current
 * stats combine a base with the stored level, the Next prices and RestPrice grow linearly with
 * level, and the Max flags compare each level with MaxLevel. Each key is the weapon name followed
 * by the property name, such as M4DamageLevel.
 */
using UnityEngine;

/// <summary>
/// A weapon and its four stats; each stat is a base plus a step a level. Locked, Equ and the levels
/// are kept in PlayerPrefs under the weapon's name, and a weapon that costs nothing is owned and
/// equipped from the start.
/// </summary>
public class Weapon
{
    public string WeaponName;
    public int Price;
    /// <summary>
    /// Levels count from 0 up to MaxLevel; the Max flags and RestPrice stop there, but the level
    /// setters store whatever value they are given.
    /// </summary>
    public int MaxLevel = 5;
    //一级升级价格，每升一级多一份
    public int UpPrice;

    /// <summary>
    /// Values at level 0 and the change per level; the fire-rate step is subtracted and the other
    /// steps are added.
    /// </summary>
    private float accuracy, accuracyStep, damage, damageStep, fireRate, fireRateStep;
    private int magazineSize, magazineSizeStep;

    public Weapon(string weaponName, int price, int upPrice, float accuracy, float accuracyStep, float damage, float damageStep,
        float fireRate, float fireRateStep, int magazineSize, int magazineSizeStep)
    {
        WeaponName = weaponName;
        Price = price;
        UpPrice = upPrice;
        this.accuracy = accuracy;
        this.accuracyStep = accuracyStep;
        this.damage = damage;
        this.damageStep = damageStep;
        this.fireRate = fireRate;
        this.fireRateStep = fireRateStep;
        this.magazineSize = magazineSize;
        this.magazineSizeStep = magazineSizeStep;
    }

    public bool Locked
    {
        // When nothing is stored, a priced weapon reads as locked and a free one (Price 0) as
        // unlocked.
        get { return GetInt("Locked", Price > 0 ? 1 : 0) == 1; }
        set { SetInt("Locked", value ? 1 : 0); }
    }
    public bool Equ
    {
        // When nothing is stored, only a free weapon reads as equipped; once a value is stored it
        // wins whatever the price.
        get { return GetInt("Equ", Price > 0 ? 0 : 1) == 1; }
        set { SetInt("Equ", value ? 1 : 0); }
    }
    public int AccuracyLevel
    {
        get { return GetInt("AccuracyLevel", 0); }
        set { SetInt("AccuracyLevel", value); }
    }
    public int DamageLevel
    {
        get { return GetInt("DamageLevel", 0); }
        set { SetInt("DamageLevel", value); }
    }
    public int FireRateLevel
    {
        get { return GetInt("FireRateLevel", 0); }
        set { SetInt("FireRateLevel", value); }
    }
    public int MagazineSizeLevel
    {
        get { return GetInt("MagazineSizeLevel", 0); }
        set { SetInt("MagazineSizeLevel", value); }
    }

    /// <summary>
    /// For the M4 (accuracy 5, step 1) at AccuracyLevel 3 this gives 5 + 1 * 3 = 8.
    /// </summary>
    public float CurrentAccuracy { get { return accuracy + accuracyStep * AccuracyLevel; } }
    public float CurrentDamage { get { return damage + damageStep * DamageLevel; } }
    //射击间隔，越升级越短
    public float CurrentFireRate { get { return fireRate - fireRateStep * FireRateLevel; } }
    /// <summary>
    /// For the AWP (10 rounds, step 2) at level 2 this gives 10 + 2 * 2 = 14.
    /// </summary>
    public int CurrentMagazineSize { get { return magazineSize + magazineSizeStep * MagazineSizeLevel; } }

    /// <summary>
    /// Each price is UpPrice * (level + 1), so an UpPrice of 100 at level 2 costs 300. The Max
    /// flags are not checked, so a stat at level 5 still gets a price of 600.
    /// </summary>
    public int NextAccuracyPrice { get { return NextPrice(AccuracyLevel); } }
    public int NextDamagePrice { get { return NextPrice(DamageLevel); } }
    public int NextFireRatePrice { get { return NextPrice(FireRateLevel); } }
    public int NextMagazineSizePrice { get { return NextPrice(MagazineSizeLevel); } }

    public bool AccuracyMax { get { return AccuracyLevel >= MaxLevel; } }
    public bool DamageMax { get { return DamageLevel >= MaxLevel; } }
    public bool FireRateMax { get { return FireRateLevel >= MaxLevel; } }
    public bool MagazineSizeMax { get { return MagazineSizeLevel >= MaxLevel; } }
    /// <summary>
    /// True only when all four stats have reached MaxLevel.
    /// </summary>
    public bool AllMax { get { return AccuracyMax && DamageMax && FireRateMax && MagazineSizeMax; } }

    /// <summary>
    /// The sum of the prices of every level still to buy.
    /// </summary>
    public int UpMaxPrice
    {
        // With UpPrice 100, a stat at level 3 adds 400 + 500 = 900, and a stat at or above
        // MaxLevel adds 0 because the loop in RestPrice never runs.
        get { return RestPrice(AccuracyLevel) + RestPrice(DamageLevel) + RestPrice(FireRateLevel) + RestPrice(MagazineSizeLevel); }
    }

    public void UpToMax()
    {
        // Sets all four stored levels to MaxLevel and touches no coins.
        AccuracyLevel = DamageLevel = FireRateLevel = MagazineSizeLevel = MaxLevel;
    }

    int NextPrice(int level)
    {
        return UpPrice * (level + 1);
    }
    int RestPrice(int level)
    {
        int sum = 0;
        for (int i = level; i < MaxLevel; i++)
        {
            sum += NextPrice(i);
        }
        return sum;
    }
    int GetInt(string key, int defaultValue)
    {
        // Prefixing the weapon name keeps each weapon's values apart under one shared PlayerPrefs
        // store.
        return PlayerPrefs.GetInt(WeaponName + key, defaultValue);
    }
    void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(WeaponName + key, value);
    }
}
