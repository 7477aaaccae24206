using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the loading object that the map and result panels turn on: loads the chosen map's level, and
/// the menu comes back at the map screen.
/// </summary>
public class Loading : MonoBehaviour
{
    void OnEnable()
    {
        GameRoot.Instance.backPanel = BackPanel.MapPanel;
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.SceneID);
    }
}
