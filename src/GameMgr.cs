/*
 * Holds the level's pause and medikit actions. GamePause and ResumeGame set Time.timeScale and
 * stop or restart the music. PlayerUseMedikit spends one kit to heal the player found through
 * playerCol.
 */
using UnityEngine;

/// <summary>
/// One in each level: the player, the level's flow, pause and medikits.
/// </summary>
public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;

    public Collider playerCol;
    public GameControll gameControll;
    //医疗包回血量
    public float medikitHp = 50;

    void Awake()
    {
        Instance = this;
    }

    public void GamePause()
    {
        Time.timeScale = 0;
        AudioSourceManager.Instance.musicSource.Stop();
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        AudioSourceManager.Instance.PlayBackGroundMusic("BGM");
    }

    public void PlayerUseMedikit()
    {
        if (PlayerManager.Instance.Medikit <= 0)
        {
            return;
        }
        PlayerManager.Instance.AddMedikit(-1);
        // Heal returns only what fits below max health: at 80 of 100, a kit gives 20 and "+20"
        // shows.
        float gain = playerCol.GetComponent<HealthController>().Heal(medikitHp);
        GamePanel.Instance.txtCurrntHp.text = "+" + gain;
        GamePanel.Instance.txtMedikit.text = PlayerManager.Instance.Medikit.ToString();
    }
}
