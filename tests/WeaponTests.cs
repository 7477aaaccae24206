/*
 * Drives the weapon screen and checks buying, equipping and upgrading against the Show text,
 * WeaponManager and the coin total. Equipped lists the names of the equipped weapons in order.
 * Both tests reboot at the end to show that purchases, equipment and upgrade levels persist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    string[] Equipped()
    {
        return WeaponManager.Instance.equWeapons.Select(w => w.WeaponName).ToArray();
    }

    [Fact]
    public void TheWeaponScreenShowsBuysAndEquipsWeaponsAndKeepsThem()
    {
        OpenMenu();
        Run("click MenuPanel.btnWeapon");
        string screen = Show();
        // The M4 is selected by default, with damage level 1 shown as fill 0.30.
        Assert.Contains("WeaponPanel/UIGameObject/txtWeaponName \"M4\"", screen);
        Assert.Contains("imgDamage <imgDamage> fill 0.30", screen);
        Assert.Contains("txtLevelDamage \"Lv.1\"", screen);
        Assert.Contains("selectedWeapon/M4 <M4>", screen);

        Run("click WeaponInfoItem#1.btnClick");
        screen = Show();
        Assert.Contains("selectedWeapon/AK47 <AK47>", screen);
        Assert.DoesNotContain("selectedWeapon/M4", screen);
        Assert.Contains("txtPrice \"1500\"", screen);
        Assert.Contains("imgLocked <imgLocked>", screen);

        Run("click WeaponPanel.btnBuyWeapon");
        screen = Show();
        // The AK47's 1500 price exceeds the 1000 coins, so buying shows the shortage message,
        // opens the shop and leaves the weapon locked.
        Assert.Contains("txtTangKuang \"金币不足\"", screen);
        Assert.Contains("ShopPanel/UIGameObject/btnBack [button]", screen);
        Assert.True(WeaponManager.Instance.weaponList[1].Locked);

        PlayerManager.Instance.AddCoins(9000);
        Run("click MessageWindow.btnTangKuangClose", "click ShopPanel.btnBack", "click WeaponPanel.btnBuyWeapon");
        // With 10000 coins the 1500 purchase leaves 8500, and the weapon can then be equipped.
        Assert.Equal(8500, PlayerManager.Instance.Coins);
        Assert.Contains("WeaponPanel/UIGameObject/btnEqu [button]", Show());
        Run("click WeaponPanel.btnEqu");
        Assert.Contains("imgEqu <imgEqu>", Show());
        Run("click WeaponInfoItem#2.btnClick", "click WeaponPanel.btnBuyWeapon", "click WeaponPanel.btnEqu");
        // Equipping the AK47 and the MP5 fills the two slots and unequips the M4.
        Assert.Equal(new[] { "AK47", "MP5" }, Equipped());
        Assert.False(WeaponManager.Instance.weaponList[0].Equ);

        Boot();
        Assert.Equal(new[] { "AK47", "MP5" }, Equipped());
        Assert.False(WeaponManager.Instance.weaponList[2].Locked);
        // The MP5 cost 3000, since 8500 fell to 5500.
        Assert.Equal(5500, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void UpgradesRaiseAStatToItsMaximumAndBackClosesTheUpgradeViewFirst()
    {
        PlayerPrefs.SetInt("Coins", 20000);
        Boot();
        OpenMenu();
        Run("click MenuPanel.btnWeapon");
        // The upgrade buttons are hidden until the upgrade view opens.
        Assert.Equal("WeaponPanel.btnUpDamage is not on screen", Run("click WeaponPanel.btnUpDamage").Trim());
        Run("click WeaponPanel.btnUpGrade", "click WeaponPanel.btnUpDamage");
        string screen = Show();
        Assert.Contains("txtLevelDamage \"Lv.2\"", screen);
        // The first damage upgrade costs 100 (20000 to 19900) and raises the fill by 0.10, with
        // the next step priced at 200.
        Assert.Contains("imgDamage <imgDamage> fill 0.40", screen);
        Assert.Contains("imgUp/txtUpDamagePrice \"200\"", screen);
        Assert.Equal(19900, PlayerManager.Instance.Coins);
        Run("click WeaponPanel.btnBack");
        Assert.Contains("WeaponPanel/UIGameObject/btnUpGrade [button]", Show());

        Run("click WeaponPanel.btnUpGrade", "click WeaponPanel.btnUpOnceWeapon");
        // Upgrading the whole weapon at once costs 5900 here. The damage label then leaves the Lv.
        // form and the damage button is disabled.
        Assert.Equal(14000, PlayerManager.Instance.Coins);
        screen = Show();
        Assert.Contains("txtLevelDamage \"最高级\"", screen);
        Assert.Contains("imgUp/btnUpDamage [button, disabled]", screen);
        Assert.DoesNotContain("imgClipsize <imgClipsize> fill", screen);

        // The first Back closes only the upgrade view. The second leaves the weapon panel.
        Run("click WeaponPanel.btnBack");
        screen = Show();
        Assert.DoesNotContain("imgUp/", screen);
        Assert.DoesNotContain("btnUpGrade", screen);
        Assert.Contains("selectedWeapon/M4", screen);
        Run("click WeaponPanel.btnBack");
        Assert.Contains("MenuPanel/UIGameObject/btnBack", Show());

        Boot();
        Assert.True(WeaponManager.Instance.weaponList[0].AllMax);
    }
}
