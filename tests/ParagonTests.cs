/*
 * Exercises the enemy AI and the damage it shares with the player: barrel explosions, hit boxes,
 * and agents that investigate sounds or engage the player. Each test starts a level, waits 2.1
 * seconds for the first wave, and then moves objects or sends damage to set up a case. Blast
 * repeats the falloff the assertions expect, 100 × (1 − distance / 5) from the point (0, 1, 10).
 * For example, a point 2.5 away takes 50.
 */
using ParagonAI;
using UnityEngine;
using Xunit;

public class ParagonTests : GameTest
{
    static BaseScript[] Enemies()
    {
        return Object.FindObjectsOfType<BaseScript>();
    }

    static float Blast(Transform hit)
    {
        return 100 * (1 - Vector3.Distance(hit.position, new Vector3(0, 1, 10)) / 5);
    }

    [Fact]
    public void ABarrelExplodesOnItsSecondHitHurtingThePlayerAndEnemiesInRange()
    {
        StartLevel();
        Run("wait 2.1");
        Find("Player").transform.position = new Vector3(-2, 1, 8);
        // The enemy is placed at the edge of the blast so it is hurt but survives, while the rest
        // of the wave dies.
        GameObject far = Enemies()[0].gameObject;
        far.transform.position = new Vector3(2.8f, 0, 12.8f);
        Rigidbody body = far.transform.GetChild(1).GetComponent<Rigidbody>();
        Run("send Barrel Damage 30");
        // The first 30 damage leaves the barrel standing. The second makes 60 and sets it off.
        Assert.NotNull(Find("Barrel"));

        Run("send Barrel Damage 30");
        Assert.Null(Find("Barrel"));
        GameObject explosion = Find("Explosion(Clone)");
        Assert.True(explosion.activeSelf);
        // The blast's 100 falls off with distance: the player, 2.83 away, loses 43.43, and the far
        // enemy its head's share twice and its body's once.
        Assert.Equal(56.57f, Find("Player").GetComponent<HealthController>().health, 2);
        string screen = Show();
        Assert.Contains("HitDir <HitDir>", screen);
        Assert.Contains("imgHp <imgHp> fill 0.57", screen);
        Assert.Equal(far, Assert.Single(Enemies()).gameObject);
        Assert.Equal(100 - 2 * Blast(far.transform.GetChild(0)) - Blast(body.transform), far.GetComponent<AgentHealth>().health, 2);
        // The blast also pushes the survivor's body rigidbody.
        Assert.NotEqual(Vector3.zero, body.velocity);

        Run("wait 1.1");
        Assert.False(explosion.activeSelf);
        // After about a second the explosion is disabled and parented back under the pool.
        Assert.Equal(PoolManager.Instance.transform, explosion.transform.parent);
    }

    [Fact]
    public void AColliderOnTheWayShieldsThePlayerFromTheBlast()
    {
        StartLevel();
        Run("wait 2.1");
        // At 4.5 units an open blast would take 100 × (1 − 4.5 / 5) = 10, so full health shows
        // that something in between blocked it.
        Find("Player").transform.position = new Vector3(0, 1, 5.5f);
        Run("send Barrel Damage 60");
        Assert.Equal(100, Find("Player").GetComponent<HealthController>().health);
    }

    [Fact]
    public void HitBoxesMultiplyTheHitAndAPlayersHeadHitIsAHeadshot()
    {
        StartLevel();
        Run("wait 2.1");
        GameObject enemy = Enemies()[0].gameObject;
        HitBox head = enemy.transform.GetChild(0).GetComponent<HitBox>();
        HitBox body = enemy.transform.GetChild(1).GetComponent<HitBox>();
        Assert.Contains("sound HeadShoot", Printed(() => head.ApplyDamage(20, Vector3.forward, Vector3.zero, null, true, false)));
        // A head hit doubles damage (20 becomes 40, leaving 60) and counts a headshot.
        Assert.Equal(60, enemy.GetComponent<AgentHealth>().health);
        Assert.Equal(1, GameMgr.Instance.gameControll.headShootNum);
        Assert.Contains("imgHeadShoot <imgHeadShoot>", Show());

        body.ApplyDamage(20, Vector3.forward, Vector3.zero, null, true, false);
        head.ApplyDamage(5, Vector3.forward, Vector3.zero, null, true, true);
        // The body takes 20 at 1x. The head's 5 doubles to 10 with the last flag set, giving 60 −
        // 30 = 30, but it adds no headshot.
        Assert.Equal(30, enemy.GetComponent<AgentHealth>().health);
        Assert.Equal(1, GameMgr.Instance.gameControll.headShootNum);
    }

    [Fact]
    public void AnAgentInvestigatesTheLatestNoiseUntilItIsNearThenSearchesAgain()
    {
        StartLevel();
        Run("wait 2.1");
        GameObject agent = Enemies()[0].gameObject;
        // The agent is placed 20 units along x, away from the barrel, so it must walk toward the
        // noise.
        agent.transform.position = new Vector3(20, 0, 10);
        Run("send Barrel Damage 60", "wait 0.1");
        Assert.NotNull(agent.GetComponent<InvestigateSound>());
        Run("wait 1");
        // Within a second it has moved partway back toward the barrel's x.
        Assert.InRange(agent.transform.position.x, 15, 17.5f);

        ControllerScript.Instance.CreateSound(new Vector3(20, 0, 0), 40, new[] { 1 });
        Run("wait 3");
        // A newer sound replaces the target, so the agent heads toward z = 0 instead.
        Assert.InRange(agent.transform.position.z, 0, 9);
        Run("wait 3");
        // Once near the sound, the agent drops its investigate behaviour and stands still.
        Assert.Null(agent.GetComponent<InvestigateSound>());
        Vector3 stopped = agent.transform.position;
        Run("wait 1");
        Assert.Equal(stopped, agent.transform.position);
    }

    [Fact]
    public void ASearchingAgentHoldsItsPlaceUntilATargetComesNear()
    {
        StartLevel();
        Run("wait 2.1");
        GameObject agent = Enemies()[0].gameObject;
        Vector3 start = agent.transform.position;
        Run("wait 1");
        Assert.Equal(start, agent.transform.position);

        // Putting the player 4 units in front of the idle agent makes it engage and move toward
        // the player.
        Find("Player").transform.position = start + new Vector3(0, 0, -4);
        Run("wait 0.5");
        Assert.True(agent.GetComponent<BaseScript>().engaging);
        Assert.InRange(agent.transform.position.z, start.z - 3, start.z - 0.5f);
    }
}
