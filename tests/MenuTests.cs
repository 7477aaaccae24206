/*
 * Covers the start screen, the main menu and its sub-panels by clicking through them and reading
 * the Show text, the Run output and singleton state. booted holds the output of the boot done
 * before each test. Lines in the output starting with scene, music, sound, animator and android
 * show what the game loaded, played or sent to the phone. Several tests call Boot again to prove
 * that coins, sign-in dates, mutes and sensitivity survive a restart.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void BootShowsTheStartScreenAndPlayOpensTheMenu()
    {
        // Carriage returns are removed so the expected start of the boot log matches on any
        // platform.
        Assert.StartsWith("scene Root\nscene Menu\nmusic BGM\n", booted.Replace("\r", ""));
        string start = Show();
        Assert.Contains("StartPanel/UIGameObject/btnPlay [button]", start);
        Assert.Contains("StartPanel/UIGameObject/btnMore [button]", start);
        Assert.Contains("StartPanel/UIGameObject/btnExit [button]", start);
        Assert.Equal(1, Time.timeScale);

        Assert.Contains("android kaishi", Run("click StartPanel.btnPlay"));
        string menu = Show();
        Assert.DoesNotContain("StartPanel/UIGameObject/btnPlay", menu);
        // A fresh profile starts with 1000 coins, 2 medikits and 2 grenades.
        Assert.Contains("txtPlayerCoins \"1000\"", menu);
        Assert.Contains("txtPlayerMedikit \"2\"", menu);
        Assert.Contains("txtPlayerGrenade \"2\"", menu);
    }

    [Fact]
    public void MoreOnlyClicksAndExitAsksThePhoneWhoseAnswerOpensTheExitDialog()
    {
        Assert.Equal("sound ButtonClick", Run("click StartPanel.btnMore").Trim());
        // Exit only sends a message to the phone. Sending ShowSharePanel plays the phone's reply,
        // which opens the exit dialog.
        Assert.Equal("android tuichu", Run("click StartPanel.btnExit").Trim());
        Run("send StartPanel ShowSharePanel");
        Assert.Contains("SharePanel/UIGameObject/btnYes", Show());
        Run("click SharePanel.btnNo");
        Assert.DoesNotContain("SharePanel", Show());
        Run("send StartPanel ShowSharePanel", "click SharePanel.btnYes");
        // Yes on the dialog quits the runner.
        Assert.True(runner.Quit);
    }

    [Fact]
    public void TheCanvasMatchesHeightOnWideScreensAndWidthOnNarrowOnes()
    {
        // At the default screen size the canvas matches height (1). Rebooting at 1024×768 makes it
        // match width (0).
        Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<CanvasScaler>()[0].matchWidthOrHeight);
        Boot(1024, 768);
        Assert.Equal(0, UnityEngine.Object.FindObjectsOfType<CanvasScaler>()[0].matchWidthOrHeight);
    }

    [Fact]
    public void EachMenuButtonOpensItsPanelAndBackReturnsToTheStart()
    {
        OpenMenu();
        Assert.Contains("Rate", Run("click MenuPanel.btnRate"));
        Assert.Contains("Share", Run("click MenuPanel.btnShare"));
        // Each row gives the menu button, the button that closes its panel, and the panel's path
        // in the Show output.
        string[,] panels = { { "btnSet", "SetPanel.btnSetClose", "SetPanel/UIGameObject/btnSetClose" },
            { "btnShop", "ShopPanel.btnBack", "ShopPanel/UIGameObject/btnBack" }, { "btnSign", "Sign.btnClose", "sign/btnClose" },
            { "btnWeapon", "WeaponPanel.btnBack", "WeaponPanel/UIGameObject/btnBack" }, { "btnPlay", "MapPanel.btnBack", "MapPanel/UIGameObject/btnBack" } };
        for (int i = 0; i < panels.GetLength(0); i++)
        {
            Run("click MenuPanel." + panels[i, 0]);
            Assert.Contains(panels[i, 2] + " [button]", Show());
            Run("click " + panels[i, 1]);
            // After closing, the panel must be gone and the menu's own Back button visible again.
            Assert.DoesNotContain(panels[i, 2], Show());
            Assert.Contains("MenuPanel/UIGameObject/btnBack [button]", Show());
        }
        Run("click MenuPanel.btnBack");
        Assert.Contains("StartPanel/UIGameObject/btnPlay [button]", Show());
    }

    [Fact]
    public void TheDailySignInGivesThatDaysRewardOncePerCalendarDayAndIsKept()
    {
        Run("click StartPanel.btnPlay");
        Assert.Contains("sign/btnSign [button]", Show());
        Run("click Sign.btnSign");
        // The first day's reward is 500 coins, taking 1000 to 1500, and the sign panel closes.
        Assert.Equal(1500, PlayerManager.Instance.Coins);
        string after = Show();
        Assert.Contains("txt \"金币+ 500\"", after);
        Assert.DoesNotContain("sign/", after);

        Boot();
        Run("click StartPanel.btnPlay");
        // Rebooting on the same day shows only the close button, so the reward cannot be claimed
        // twice.
        Assert.Contains("sign/btnClose", Show());
        Assert.DoesNotContain("sign/btnSign", Show());

        DateTime yesterday = DateTime.Now.AddDays(-1);
        // Moving the saved sign-in date back one day allows a new sign-in, and the second day's
        // reward adds 2 grenades (2 to 4).
        PlayerPrefs.SetInt("Day_STR", yesterday.Day);
        PlayerPrefs.SetInt("Month_STR", yesterday.Month);
        PlayerPrefs.SetInt("Year_STR", yesterday.Year);
        Boot();
        Run("click StartPanel.btnPlay", "click Sign.btnSign");
        Assert.Equal(4, PlayerManager.Instance.Grenade);
    }

    [Fact]
    public void AfterSevenSignInsTheMenuHasNoSignButton()
    {
        // A count of 7 saved sign-ins is enough to remove the menu's sign button.
        PlayerPrefs.SetInt("SIGNNUM", 7);
        Boot();
        Run("click StartPanel.btnPlay");
        Assert.DoesNotContain("MenuPanel/UIGameObject/btnSign", Show());
    }

    [Fact]
    public void TheShopTradesCoinsAndRefusesWhenShort()
    {
        OpenMenu();
        Run("click MenuPanel.btnShop", "click ShopPanel.btnGetMedikit", "click ShopPanel.btnGetGrenade");
        string shop = Show();
        // Buying a medikit and a grenade costs 700 together (1000 to 300) and raises each count
        // from 2 to 4. The menu behind the shop still shows 1000 until the shop closes.
        Assert.Contains("ShopPanel/UIGameObject/txtPlayerCoins \"300\"", shop);
        Assert.Contains("ShopPanel/UIGameObject/txtPlayerMedikit \"4\"", shop);
        Assert.Contains("ShopPanel/UIGameObject/txtPlayerGrenade \"4\"", shop);
        Assert.Contains("MenuPanel/UIGameObject/txtPlayerCoins \"1000\"", shop);

        Run("click ShopPanel.btnGetGrenadeAndMedikit");
        // The bundle costs more than the 300 left, so a message window appears and nothing
        // changes.
        Assert.Contains("tangKuang/txtTangKuang \"金币不足\"", Show());
        Assert.Equal(300, PlayerManager.Instance.Coins);
        Assert.Equal(4, PlayerManager.Instance.Medikit);
        Run("click MessageWindow.btnTangKuangClose", "click ShopPanel.btnBack");
        shop = Show();
        Assert.DoesNotContain("tangKuang", shop);
        Assert.Contains("MenuPanel/UIGameObject/txtPlayerCoins \"300\"", shop);
    }

    [Fact]
    public void SettingsMuteSoundAndMusicAndSaveTheSensitivityOnClose()
    {
        OpenMenu();
        Run("click MenuPanel.btnSet", "click SetPanel.btnSound");
        // With sound muted, clicks print no sound lines.
        Assert.DoesNotContain("sound", Run("click MenuPanel.btnShop"));
        Assert.Contains("music stop", Run("click SetPanel.btnMusic"));
        Assert.Contains("music BGM", Run("click SetPanel.btnMusic"));
        // The third music click mutes music again. The slider value 10 stays unsaved (sensitivity
        // 1) until the panel closes, when it becomes 2.
        Run("click SetPanel.btnMusic", "slide SetPanel.SensitivitySlider 10");
        Assert.Equal(1, SetManager.Instance.Sensitivity);
        Run("click SetPanel.btnSetClose");
        Assert.Equal(2, SetManager.Instance.Sensitivity);

        Boot();
        // After a reboot, both mutes and the sensitivity persist: no music at boot and no click
        // sound.
        Assert.DoesNotContain("music", booted);
        Assert.Equal("", Run("click StartPanel.btnMore").Trim());
        Assert.Equal(2, SetManager.Instance.Sensitivity);
    }

    [Fact]
    public void TheMenuFigureSwitchesAnimationsAndTurnsWhenDragged()
    {
        // The text before the first animator line is the first piece, so Length - 1 counts the
        // animations played over boot plus 6 seconds.
        string[] played = (booted + Run("wait 6")).Split("animator ", StringSplitOptions.RemoveEmptyEntries);
        Assert.InRange(played.Length - 1, 3, 4);
        for (int i = 2; i < played.Length; i++)
        {
            // Each animation differs from the one before it.
            Assert.NotEqual(played[i - 1].Trim(), played[i].Trim());
        }
        Run("drag TouchMenu 30");
        // Dragging the menu figure 30 units turns it the opposite way, to a yaw of 330.
        Assert.Equal(330, Find("go").transform.eulerAngles.y, 3);
    }
}
