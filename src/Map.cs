using UnityEngine;

/// <summary>
/// A level: its scene, goals and reward range. Locked and the three finished goals are kept in
/// PlayerPrefs; only the first map is open on a first run.
/// </summary>
public class Map
{
    public int Id;
    public int SceneID;
    public int KillTarget;
    public int[] Reward;
    public int HeadShootTarget;
    public int TimeTarget;

    public Map(int id, int sceneID, int killTarget, int minReward, int maxReward, int headShootTarget, int timeTarget)
    {
        Id = id;
        SceneID = sceneID;
        KillTarget = killTarget;
        Reward = new int[] { minReward, maxReward };
        HeadShootTarget = headShootTarget;
        TimeTarget = timeTarget;
    }

    public bool Locked
    {
        get { return GetFlag("Locked", Id != 0); }
        set { SetFlag("Locked", value); }
    }
    public bool KilledFinish
    {
        get { return GetFlag("KilledFinish", false); }
        set { SetFlag("KilledFinish", value); }
    }
    public bool HeadShootFinish
    {
        get { return GetFlag("HeadShootFinish", false); }
        set { SetFlag("HeadShootFinish", value); }
    }
    public bool TimeFinish
    {
        get { return GetFlag("TimeFinish", false); }
        set { SetFlag("TimeFinish", value); }
    }

    bool GetFlag(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt("Map" + Id + key, defaultValue ? 1 : 0) == 1;
    }
    void SetFlag(string key, bool value)
    {
        PlayerPrefs.SetInt("Map" + Id + key, value ? 1 : 0);
    }
}
