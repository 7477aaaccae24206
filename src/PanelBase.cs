/*
 * Base for singleton UI panels: Awake publishes the component as the static Instance, Show and
 * Hide toggle UIGameObject, and RegisterBtn overloads attach button callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBase<T> : MonoBehaviour
{
    public GameObject UIGameObject;

    public static T Instance;

    public virtual void Awake()
    {
        // Each closed type such as PanelBase<GamePanel> has its own static; subclasses that
        // override Awake must call base or Instance stays unset.
        Instance = GetComponent<T>();
    }

    public virtual void Show()
    {
        UIGameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        UIGameObject.SetActive(false);
    }

    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        btn.onClick.AddListener(delegate
        {
            register(go);
        });
    }
    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(delegate
        {
            register();
        });
    }

    public void RegisterBtn(Button btn, RegisterName register)
    {
        btn.onClick.AddListener(delegate
        {
            // Reads btn.name at click time, while the other overloads pass values captured at
            // registration.
            register( btn.name);
        });
    }

    public void RegisterBtn(Button btn, RegisterNum register, int num)
    {
        btn.onClick.AddListener(delegate
        {
            register(num);
        });
    }

    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {

        btn.onClick.AddListener(delegate
        {
            register(b);
        });

    }
}
