using UnityEngine;

/// <summary>
/// Takes back the level's spent effects.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void HideObject(GameObject go)
    {
        go.SetActive(false);
        go.transform.SetParent(transform);
    }
}
