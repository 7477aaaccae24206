using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's start, alone in scene 0: makes the managers, keeps them across scenes and loads the
/// menu.
/// </summary>
public class GameRoot : MonoBehaviour
{
    public static GameRoot Instance;

    public BackPanel backPanel = BackPanel.No;
    public bool firstShowSign = true;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        PlayerManager.Instance = new PlayerManager();
        SetManager.Instance = new SetManager();
        WeaponManager.Instance = new WeaponManager();
        MapManager.Instance = new MapManager();
        GameObject audio = new GameObject("AudioSourceManager");
        audio.transform.parent = transform;
        audio.AddComponent<AudioSourceManager>();
        SceneManager.LoadScene("Menu");
    }
}
