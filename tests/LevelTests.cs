/*
 * Drives whole levels through the GameTest helpers. Each test boots or starts a level and acts
 * through Run commands (click, send, wait, slide, drag) or direct calls on game objects. It then
 * checks the text that Show and Run return, along with state on the game's singletons. Health and
 * Shoot reach into the scene directly: the first gets the player's HealthController, and the
 * second deals a killing hit through an enemy's body hit box. Because tests share the menu, map
 * and coin state, each one sets what it needs, such as PlayerPrefs, before Boot or StartLevel.
 */
using System.Linq;
using ParagonAI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests : GameTest
{
    static HealthController Health()
    {
        return Find("Player").GetComponent<HealthController>();
    }

    static void Shoot(GameObject enemy)
    {
        // Child 1 is the body hit box, which ParagonTests shows takes damage at 1x, so 100 empties
        // an enemy's full 100 health.
        enemy.transform.GetChild(1).GetComponent<HitBox>().ApplyDamage(100, Vector3.forward, Vector3.zero, null, true, false);
    }

    [Fact]
    public void TheMapScreenListsTheMapsAndPlayLoadsTheChosenOne()
    {
        // Clearing Map1Locked before Boot opens the second map, so two of the four map entries
        // stay locked.
        PlayerPrefs.SetInt("Map1Locked", 0);
        Boot();
        OpenMenu();
        Run("click MenuPanel.btnPlay");
        string screen = Show();
        for (int i = 1; i <= 4; i++)
        {
            Assert.Contains("/level \"" + i + "\"", screen);
        }
        // Splitting on a marker and subtracting one counts how many times the marker appears in
        // the screen text.
        Assert.Equal(2, screen.Split("/locked <locked>").Length - 1);
        // The first map is selected by default: 4 kills and a 200 ~ 400 reward. Choosing item #1
        // switches the panel to 8 kills and 400 ~ 800.
        Assert.Contains("txtCurrentMapDes \"消灭 4 个恐怖分子\"", screen);
        Assert.Contains("txtCurrentReward \"200 ~ 400\"", screen);

        Run("click MapInfoItem#1.clikc");
        screen = Show();
        Assert.Contains("txtCurrentMapDes \"消灭 8 个恐怖分子\"", screen);
        Assert.Contains("txtCurrentReward \"400 ~ 800\"", screen);
        // The selection frame moves by being reparented under the chosen item.
        Assert.Equal(Object.FindObjectsOfType<MapInfoItem>()[1].transform, Find("imgSelected").transform.parent);

        // The grenade button sends the player to the shop. Back returns to the map panel, and Play
        // there loads Play1 because item #1 is still chosen.
        Run("click MapPanel.btnGetGrenade");
        Assert.Contains("ShopPanel/UIGameObject/btnBack [button]", Show());
        Run("click ShopPanel.btnBack");
        string played = Run("click MapPanel.btnPlay");
        Assert.Contains("android JniInit", played);
        Assert.Contains("scene Play1", played);
    }

    [Fact]
    public void ALevelCountsKillsAndTimeWaveAfterWaveUntilTheTarget()
    {
        PlayerPrefs.SetInt("Map1Locked", 0);
        Boot();
        OpenMenu();
        Run("click MenuPanel.btnPlay", "click MapInfoItem#1.clikc", "click MapPanel.btnPlay");
        string screen = Show();
        Assert.Contains("txtKilled \"0/8\"", screen);
        Assert.Contains("txtTime \"00:00\"", screen);
        Assert.Contains("imgWave/txtWave \"波数 1\"", screen);
        // Enemies only exist once the first wave spawns, which takes about two seconds.
        Assert.Empty(Object.FindObjectsOfType<BaseScript>());

        Run("wait 2.1");
        BaseScript[] enemies = Object.FindObjectsOfType<BaseScript>();
        // Each wave brings 4 enemies, so the 8-kill target of this map needs two waves.
        Assert.Equal(4, enemies.Length);
        Assert.DoesNotContain("imgWave", Show());
        Shoot(enemies[0].gameObject);
        Shoot(enemies[1].gameObject);
        // The short wait lets the kills register before the counter is read.
        Run("wait 0.1");
        Assert.Contains("txtKilled \"2/8\"", Show());
        Shoot(enemies[2].gameObject);
        Shoot(enemies[3].gameObject);
        Run("wait 0.1");
        Assert.Contains("txtWave \"波数 2\"", Show());
        // Clearing the wave brings the wave banner back with its x position inside 0..100.
        Assert.InRange(Find("imgWave").transform.position.x, 0, 100);
        Run("wait 2.1");
        screen = Show();
        // Waits of 2.1 + 0.1 + 0.1 + 2.1 make about 4.4 seconds of play, which reads 00:04.
        Assert.Contains("txtTime \"00:04\"", screen);
        Assert.Equal(4, Object.FindObjectsOfType<BaseScript>().Length);
        foreach (BaseScript enemy in Object.FindObjectsOfType<BaseScript>())
        {
            Shoot(enemy.gameObject);
        }
        Run("wait 0.1");
        // The eighth kill reaches the target, so the level ends on the over panel.
        Assert.Contains("OverPanel/UIGameObject/txtKilled \"8/8\"", Show());
    }

    [Fact]
    public void TheHudShowsWhatItIsSent()
    {
        StartLevel();
        // Each send passes its argument straight to the panel. The progress values 45 and 60 show
        // up both as fill fractions and as percentages.
        Run("send GamePanel ShowDamage 25", "send GamePanel Hit 1,0,0", "send GamePanel UpdateBombProgress 45",
            "send GamePanel UpdateTeamProgress 60", "send GamePanel HeadShoot");
        string screen = Show();
        Assert.Contains("txtDamages0 \"-25\"", screen);
        Assert.Contains("HitDir <HitDir>", screen);
        Assert.Contains("imgBombProgress <imgBombProgress> fill 0.45", screen);
        Assert.Contains("txtBombProgress \"45%\"", screen);
        Assert.Contains("imgTeamProgress <imgTeamProgress> fill 0.60", screen);
        Assert.Contains("txtTeamProgress \"60%\"", screen);
        Assert.Contains("imgHeadShoot <imgHeadShoot>", screen);

        // A later headshot banner stays its full second too.
        Run("wait 1.1");
        // The banner from the first headshot is gone after 1.1 seconds, while a new one is still
        // shown after 0.5 seconds.
        Assert.DoesNotContain("imgHeadShoot", Show());
        Run("send GamePanel HeadShoot", "wait 0.5");
        Assert.Contains("imgHeadShoot <imgHeadShoot>", Show());

        // Once the level's flow has stopped counting, LifeInit's count stays.
        Health().ExplosionDamage(100, 1, Vector3.forward);
        Run("wait 0.1", "send GamePanel LifeInit");
        Assert.Contains("GamePanel/UIGameObject/txtKilled \"0\"", Show());
    }

    [Fact]
    public void AMedikitHealsAndCountsDownAndNoneDoesNothing()
    {
        StartLevel();
        // 80 off a full 100 leaves 20, hence fill 0.20, and the HP change animation is flagged as
        // running.
        Health().ExplosionDamage(80, 1, Vector3.forward);
        Assert.Contains("imgHp <imgHp> fill 0.20", Show());
        Assert.True(GamePanel.Instance.startChange);
        // A kit adds 50 (20 to 70, fill 0.70), lowers the kit count from 2 to 1 and stops the
        // change animation.
        Run("click GamePanel.btnMedikit");
        string screen = Show();
        Assert.Contains("txtCurrntHp \"+50\"", screen);
        Assert.Contains("txtMedikit \"1\"", screen);
        Assert.Contains("imgHp <imgHp> fill 0.70", screen);
        Assert.False(GamePanel.Instance.startChange);

        // From 70, the second kit would give 120. The 50 left after the next 50 damage shows it
        // stopped at 100. This kit also brings the count to 0.
        Run("click GamePanel.btnMedikit");
        Health().ExplosionDamage(50, 1, Vector3.forward);
        // With no kits left, this click leaves health and the count unchanged.
        Run("click GamePanel.btnMedikit");
        Assert.Equal(50, Health().health);
        Assert.Equal(0, PlayerManager.Instance.Medikit);
        Assert.Contains("txtMedikit \"0\"", Show());
    }

    [Fact]
    public void PauseStopsTimeAndResumeReplayAndMenuLeaveIt()
    {
        StartLevel();
        // A press held while pausing checks that pausing resets touch rotation.
        TouchRotate.Instance.OnPointerDown(new PointerEventData());
        string paused = Run("click GamePanel.btnPause");
        Assert.Contains("android zanting", paused);
        Assert.Contains("music stop", paused);
        Assert.Equal(0, Time.timeScale);
        // Time is frozen while paused, so 1.5 seconds of waiting leave the clock at 00:00. The
        // sound toggle and slider still take effect.
        Run("wait 1.5", "click PausePanel.btnSound", "slide PausePanel.SensitivitySlider 10");
        Assert.Contains("txtTime \"00:00\"", Show());
        Assert.True(SetManager.Instance.SoundMute);

        Assert.Contains("music BGM", Run("click PausePanel.btnResume"));
        Assert.Equal(1, Time.timeScale);
        // A slider value of 10 becomes sensitivity 2 only when the pause panel closes.
        Assert.Equal(2, SetManager.Instance.Sensitivity);
        TouchRotate.Instance.OnDrag(new PointerEventData { position = new Vector2(30, 0) });
        // The drag that follows the pre-pause press must not turn the player.
        Assert.Equal(0, Find("Player").transform.eulerAngles.y, 3);

        // Replay and Menu both restore timeScale 1 before leaving. Menu lands on the map panel
        // rather than the start screen.
        Assert.Contains("scene Play0", Run("click GamePanel.btnPause", "click PausePanel.btnReplay"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene Menu", Run("click GamePanel.btnPause", "click PausePanel.btnMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("MapPanel/UIGameObject/btnPlay [button]", Show());
    }

    [Fact]
    public void AWinPaysTheRewardOnceRecordsTheGoalsAndNextPlaysTheNextMap()
    {
        StartLevel();
        string[] icons = { "imgKilledFinish", "imgHeadFinish", "imgTimeFinish" };
        // The goal icons start hidden at scale zero and are scaled to one when the over panel
        // shows.
        Assert.All(icons, icon => Assert.Equal(Vector3.zero, Find(icon).transform.localScale));
        // Once the first wave is in, the barrel's 60 damage kills all four enemies at once, which
        // meets this map's 4-kill target in about 2 seconds of a 120-second limit.
        Run("wait 2.1", "send Barrel Damage 60", "wait 0.1");
        Assert.All(icons, icon => Assert.Equal(Vector3.one, Find(icon).transform.localScale));
        string screen = Show();
        Assert.Contains("imgTitleFinish <imgTitleFinish>", screen);
        Assert.Contains("OverPanel/UIGameObject/txtKilled \"4/4\"", screen);
        Assert.Contains("txtHeadShoots \"0/1\"", screen);
        Assert.Contains("txtTime \"2/120\"", screen);
        Assert.Contains("imgKilledFinish <finish>", screen);
        // With 0 of 1 headshots, the headshot goal shows the failed sprite while the other two
        // show finished.
        Assert.Contains("imgHeadFinish <field>", screen);
        Assert.Contains("imgTimeFinish <finish>", screen);
        // The reward is read from the text between the quotes after txtReward.
        int reward = int.Parse(screen.Split("txtReward \"")[1].Split('"')[0]);
        Assert.InRange(reward, 200, 400);
        Run("wait 1");
        // The reward is added to the starting 1000 coins after about a second.
        Assert.Equal(1000 + reward, PlayerManager.Instance.Coins);

        Assert.Contains("scene Play1", Run("click OverPanel.btnNext"));
        // Rebooting checks what was saved: map 2 is now open, so two entries are drawn in pure red
        // and two remain locked.
        Boot();
        OpenMenu();
        Run("click MenuPanel.btnPlay");
        screen = Show();
        Assert.Equal(2, screen.Split("RGBA(1.000, 0.000, 0.000, 1.000)").Length - 1);
        Assert.Equal(2, screen.Split("/locked <locked>").Length - 1);
    }

    [Fact]
    public void ALossPaysNothingAndDisablesNext()
    {
        StartLevel();
        // Replaying first shows that a restarted level still ends and scores normally.
        Assert.Contains("scene Play0", Run("click GamePanel.btnPause", "click PausePanel.btnReplay"));
        Health().ExplosionDamage(100, 1, Vector3.forward);
        Run("wait 0.1");
        string screen = Show();
        Assert.Contains("imgTitleField <imgTitleField>", screen);
        Assert.Contains("txtReward \"0\"", screen);
        Assert.Contains("btnNext [button, disabled]", screen);
        // A loss leaves the coins at the starting 1000.
        Assert.Equal(1000, PlayerManager.Instance.Coins);

        Assert.Contains("scene Play0", Run("click OverPanel.btnReplay"));
        Health().ExplosionDamage(100, 1, Vector3.forward);
        Assert.Contains("scene Menu", Run("wait 0.1", "click OverPanel.btnMenu"));
        Assert.Contains("MapPanel/UIGameObject/btnPlay [button]", Show());
        // Losing twice never unlocks map 2, so NextMap reports false.
        Assert.True(MapManager.Instance.mapList[1].Locked);
        Assert.False(MapManager.Instance.NextMap());
    }

    [Fact]
    public void DraggingTheViewTurnsThePlayerBySensitivity()
    {
        StartLevel();
        SetManager.Instance.Sensitivity = 0.5f;
        // A 30-unit drag at sensitivity 0.5 turns the player 30 × 0.5 = 15 degrees.
        Run("drag TouchRotate 30");
        Assert.Equal(15, Find("Player").transform.eulerAngles.y, 3);
    }
}
