using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the canvas above every panel: short toasts and the popup notice.
/// </summary>
public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;

    //提示模板
    public MessageAni messageAni;
    //弹框
    public GameObject tangKuang;
    public Text txtTangKuang;
    public Button btnTangKuangClose;

    public void Init()
    {
        Instance = this;
        tangKuang.SetActive(false);
        btnTangKuangClose.onClick.AddListener(delegate { tangKuang.SetActive(false); });
    }

    /// <summary>
    /// A toast that rises, fades and destroys itself.
    /// </summary>
    public void ShowMessageTusi(string text)
    {
        MessageAni ani = Instantiate(messageAni, transform);
        ani.SetText(text);
    }

    public void ShowMessageTangKuang(string msg = null)
    {
        txtTangKuang.text = msg ?? "金币不足";
        tangKuang.SetActive(true);
    }
}
