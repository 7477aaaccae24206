/*
 * Shop panel that spends coins on medikits and grenades and shows the player's coin, medikit and
 * grenade counts. Each purchase asks PlayerManager.GetCoins for the price and adds items only when
 * it returns true; otherwise it calls ShowMessageTangKuang(null).
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : PanelBase<ShopPanel>
{
    public Button btnGetMedikit;
    public Button btnGetGrenade;
    public Button btnGetGrenadeAndMedikit;
    public Button btnBack;

    public Text txtPlayerCoins;
    public Text txtPlayerGrenade;
    public Text txtPlayerMedikit;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnGetMedikit, OnBtnGetMedikit);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenade);
        RegisterBtn(btnGetGrenadeAndMedikit, OnBtnGetGrenadeAndMedikit);
        RegisterBtn(btnBack, OnBtnBackClick);
    }
    void OnBtnGetMedikit()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // 500 coins buy 2 medikits.
        if (PlayerManager.Instance.GetCoins(500))
        {
            PlayerManager.Instance.AddMedikit(2);
            UpdateTop();
        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang(null);
        }
    }
    void OnBtnGetGrenade()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // 200 coins buy 2 grenades.
        if (PlayerManager.Instance.GetCoins(200))
        {
            PlayerManager.Instance.AddGrenade(2);
            UpdateTop();
        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang(null);
        }
    }
    void OnBtnGetGrenadeAndMedikit()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // 2500 coins buy 5 grenades and 5 medikits together.
        if (PlayerManager.Instance.GetCoins(2500))
        {
            PlayerManager.Instance.AddGrenade(5);
            PlayerManager.Instance.AddMedikit(5);
            UpdateTop();
        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang(null);
        }
    }
    void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // The menu opens the shop without hiding itself, so the menu's counters are refreshed here
        // before the shop closes.
        MenuPanel.Instance.UpdateTop();
        Hide();
    }
    public override void Show()
    {
        base.Show();
        UpdateTop();
    }
    void UpdateTop()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerManager.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerManager.Instance.Grenade.ToString();
    }
}
