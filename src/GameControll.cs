/*
 * Runs a level. Start resumes time, reads the chosen map and starts wave 1, whose enemies appear
 * when PlayingSpawn is called. Update counts destroyed enemies as kills and starts the next wave
 * once a spawned wave is cleared. It ends the level with a win at the kill target or a loss at
 * zero health. GameOver builds the OverArgs shown by the result panel, and GetGameReward later
 * pays from that same OverArgs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's flow: waves of enemies until the map's kill target, the clock, and the result.
/// </summary>
public class GameControll : MonoBehaviour
{
    public GameObject enemy;
    public Transform[] spawnPoints;
    public int headShootNum;

    private Map map;
    private int killedNum;
    private int wave;
    private float time;
    private bool waveSpawned;
    private bool over;
    private OverArgs overArgs;
    private List<GameObject> enemies = new List<GameObject>();

    void Start()
    {
        // A replay from the pause panel loads the level while time is stopped.
        GameMgr.Instance.ResumeGame();
        map = MapManager.Instance.currentMap;
        GamePanel.Instance.OtherInit(map.KillTarget);
        GamePanel.Instance.txtMedikit.text = PlayerManager.Instance.Medikit.ToString();
        NextWave();
    }

    void NextWave()
    {
        wave++;
        // waveSpawned stays false until PlayingSpawn runs, so the empty list during the banner
        // can't start another wave.
        waveSpawned = false;
        GamePanel.Instance.MoveTextWave(wave);
    }

    /// <summary>
    /// Called when the wave banner has passed: no more enemies than the kills still needed.
    /// </summary>
    public void PlayingSpawn()
    {
        // Map 2 needs 12 kills: four spawn points bring waves of 4, 4 and 4. With 10 killed, the
        // next wave brings 2.
        int num = Mathf.Min(spawnPoints.Length, map.KillTarget - killedNum);
        for (int i = 0; i < num; i++)
        {
            enemies.Add(Instantiate(enemy, spawnPoints[i].position, spawnPoints[i].rotation));
        }
        waveSpawned = true;
    }

    void Update()
    {
        if (over)
        {
            return;
        }
        time += Time.deltaTime;
        // Whole seconds as mm:ss: 125 s shows "02:05".
        GamePanel.Instance.txtTime.text = ((int)time / 60).ToString("00") + ":" + ((int)time % 60).ToString("00");
        // Destroyed Unity objects compare equal to null, so each one removed counts as a kill.
        killedNum += enemies.RemoveAll(e => !e);
        GamePanel.Instance.txtKilled.text = killedNum + "/" + map.KillTarget;
        // The kill target is checked before health, so a last kill and a death in the same frame
        // make a win.
        if (killedNum >= map.KillTarget)
        {
            GameOver(true);
        }
        else if (GameMgr.Instance.playerCol.GetComponent<HealthController>().health <= 0)
        {
            GameOver(false);
        }
        else if (waveSpawned && enemies.Count == 0)
        {
            NextWave();
        }
    }

    void GameOver(bool win)
    {
        over = true;
        overArgs = new OverArgs();
        overArgs.isWin = win;
        overArgs.killedNum = killedNum;
        overArgs.killedTarget = map.KillTarget;
        overArgs.headShootNum = headShootNum;
        overArgs.headTarget = map.HeadShootTarget;
        overArgs.time = (int)time;
        overArgs.timeTarget = map.TimeTarget;
        overArgs.killedFinish = killedNum >= map.KillTarget;
        overArgs.headShootFinish = headShootNum >= map.HeadShootTarget;
        overArgs.timeFinish = overArgs.time <= map.TimeTarget;
        // Integer Random.Range excludes its upper bound, hence the +1: map 0 pays 200 to 400
        // inclusive.
        overArgs.RewardCoins = win ? Random.Range(map.Reward[0], map.Reward[1] + 1) : 0;
        OverPanel.Instance.ShowOverPanel(overArgs);
    }

    /// <summary>
    /// Pays the reward, records the goals met and opens the next map.
    /// </summary>
    public void GetGameReward()
    {
        // Reads the OverArgs built by GameOver, so it must follow it. Goals are only ever set,
        // never cleared.
        PlayerManager.Instance.AddCoins(overArgs.RewardCoins);
        if (overArgs.killedFinish)
        {
            map.KilledFinish = true;
        }
        if (overArgs.headShootFinish)
        {
            map.HeadShootFinish = true;
        }
        if (overArgs.timeFinish)
        {
            map.TimeFinish = true;
        }
        if (map.Id + 1 < MapManager.Instance.mapList.Count)
        {
            MapManager.Instance.mapList[map.Id + 1].Locked = false;
        }
    }
}
