/// <summary>
/// A level's result, as the result panel shows it.
/// </summary>
public class OverArgs
{
    public bool isWin;
    public int killedNum;
    public int killedTarget;
    public int headShootNum;
    public int headTarget;
    //用时（秒）
    public int time;
    public int timeTarget;
    public int RewardCoins;
    public bool killedFinish;
    public bool headShootFinish;
    public bool timeFinish;
}
