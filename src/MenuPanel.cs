/*
 * Main menu panel. Awake picks the canvas scaling axis from the screen's aspect ratio, initialises
 * the sign component and wires the buttons; Show refreshes the coin, medikit and grenade counters
 * and opens the sign once per GameRoot flag. Play, Back and Weapon hide this panel before showing
 * another. Set and the shop-related buttons open their panel on top and leave the menu visible,
 * which is why ShopPanel refreshes this panel's counters when it closes. All handlers play the
 * click sound, and most end with the same Android call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class MenuPanel : PanelBase<MenuPanel>
{
    public BlurOptimized CamerBlurOptimized;
    public Sign sign;

    public Button btnSet;
    public Button btnBack;
    public Button btnPlay;
    public Button btnRate;
    public Button btnShare;
    public Button btnGetFreeCoins;
    public Button btnGetMedikit;
    public Button btnGetGrenade;
    public Button btnWeapon;
    public Button btnShop;
    public Button btnSign;

    public Text txtPlayerCoins;
    public Text txtPlayerMedikit;
    public Text txtPlayerGrenade;

    bool firstShow = true;

    public override void Awake()
    {
        base.Awake();
        float designWidth = 854;
        float designHeight = 480;
        float realWidth = Screen.width;
        float realHeight = Screen.height;
        // Stays 0 when the screen is at least as wide as the 854x480 design ratio (about 1.779);
        // otherwise it holds how much narrower the screen is.
        float enlarge = 0;

        float designRate = designWidth / designHeight;
        float realRate = realWidth / realHeight;

        // Example: 1024x768 gives 1.333 < 1.779, so enlarge is about 1.33 and the scaler matches
        // width; 2340x1080 gives 2.167, so enlarge stays 0 and it matches height.
        if (realRate < designRate)
            enlarge = designRate / realRate;

        // Expects the panel's direct parent to carry the CanvasScaler. A value of 0 matches width
        // and 1 matches height, so narrower screens keep the full design width visible.
        CanvasScaler c = transform.parent.GetComponent<CanvasScaler>();
        if (enlarge == 0)
            c.matchWidthOrHeight = 1;
        else
            c.matchWidthOrHeight = 0;
        // Runs before btnSign is registered, because that delegate is bound to sign.ShowSign.
        sign.Init();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnRate, OnBtnRateClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnWeapon, OnBtnWeaponClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnShop, OnBtnShopClick);
        RegisterBtn(btnGetMedikit, OnBtnGetMedikitClick);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenadeClick);
        RegisterBtn(btnSign, sign.ShowSign);
    }
    void OnBtnPlayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        Hide();
        MapPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        Hide();
        StartPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnSetClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        SetPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnRateClick()
    {
        Debug.Log("Rate");
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }
    void OnBtnGetMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnGetGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnShareClick()
    {
        Debug.Log("Share");
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }
    void OnBtnGetFreeCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        Hide();
        WeaponPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnShopClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    public override void Show()
    {
        base.Show();
        CamerBlurOptimized.enabled = true;
        // Counters are reread from PlayerManager on every Show, so changes made in other panels
        // appear when the menu is shown again.
        UpdateTop();
        // The flag lives on GameRoot rather than on this panel and is cleared before the sign
        // opens, so the sign appears automatically only while that flag is still true.
        if (GameRoot.Instance.firstShowSign)
        {
            GameRoot.Instance.firstShowSign = false;
            sign.ShowSign();
        }
    }
    public override void Hide()
    {
        base.Hide();
    }
    public void UpdateTop()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerManager.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerManager.Instance.Grenade.ToString();
    }
}
