/*
 * Drives the weapon shop screen: a row of WeaponInfoItem entries selects the weapon that
 * WeaponManager holds as current, and the panel then shows its price, lock and equip state and
 * four stat bars. Every action reads and changes WeaponManager.Instance.CurrentWeapon, so a weapon
 * must be selected before buying, equipping or upgrading. Purchases and upgrades go through
 * PlayerManager.GetCoins: on success the weapon changes, the stats are redrawn and the coin label
 * is refreshed; on failure a message window opens, and for buying or full upgrade the shop panel
 * opens too. The upgrade view (imgUp) replaces the weapon carousel until Back restores it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanel : PanelBase<WeaponPanel>
{
    public Button btnGetFreeCoins;
    public Button btnGetMedikit;
    public Button btnGetGrenade;
    public Button btnBack;
    public Button btnBuyWeapon;
    public Button btnEqu;
    public Button btnUpOnceWeapon;
    public Button btnUpAccuracy;
    public Button btnUpDamage;
    public Button btnUpFireRate;
    public Button btnUpClipSize;
    public Button btnUpGrade;
    public Text txtWeaponName;
    public Text txtPrice;
    public Text txtPlayerCoins;
    public Text txtPlayerMedikit;
    public Text txtPlayerGrenade;
    public Text txtUpMaxPrice;
    public Text txtLevelAccuracy;
    public Text txtUpAccuracyPrice;
    public Text txtLevelDamage;
    public Text txtUpDamagePrice;
    public Text txtLevelFireRate;
    public Text txtUpFireRatePrice;
    public Text txtLevelClipSize;
    public Text txtUpClipSizePrice;
    public Image imgUp;
    public Image imgAccuracy;
    public Image imgDamage;
    public Image imgRateoffire;
    public Image imgClipsize;
    public Image imgLocked;
    public Image imgEqu;
    public Image imgPrice;
    public Image imgUpMaxPrice;

    public RectTransform weaponItemContiner;
    public SelectedWeapon selectedWeapon;
    public List<WeaponInfoItem> itemTransformList;
    public List<GameObject> weaponObjs;

    /// <summary>
    /// Hooks every button to its handler after the base setup; the handlers all act on
    /// WeaponManager's current weapon.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnBuyWeapon, OnBtnBuyWeaponClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnEqu, OnBtnEquWeaponClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnGetMedikit, OnBtnGetMedikitClick);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenadeClick);

        RegisterBtn(btnUpOnceWeapon, OnBtnUpWeaponToMax);
        RegisterBtn(btnUpGrade, ShowUp);
        RegisterBtn(btnUpAccuracy, UpAccuracy);
        RegisterBtn(btnUpDamage, UpDamage);
        RegisterBtn(btnUpFireRate, UpFireRate);
        RegisterBtn(btnUpClipSize, UpClipSize);


    }
    /// <summary>
    /// Runs after Awake. Item i is paired with weaponList[i], so weaponList needs at least as many
    /// entries as itemTransformList; each item gets the shared model list and SelectedCurrentWeapon
    /// as its click callback. The final call shows whichever weapon is already current.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < itemTransformList.Count; i++)
        {
            itemTransformList[i].Init(WeaponManager.Instance.weaponList[i],weaponObjs, SelectedCurrentWeapon);
        }
        SelectedCurrentWeapon(WeaponManager.Instance.CurrentWeapon);
    }
    /// <summary>
    /// Raises the current weapon's accuracy by one level when it is not maxed and GetCoins accepts
    /// NextAccuracyPrice; the redraw then shows the next level and price, or the max state. A
    /// failed charge opens the message window; an already maxed stat does nothing, and
    /// UpdateWeaponInfo has made its button non-interactive then.
    /// </summary>
    private void UpAccuracy()
    {
        if (!WeaponManager.Instance.CurrentWeapon.AccuracyMax)
        {
            if (PlayerManager.Instance.GetCoins(WeaponManager.Instance.CurrentWeapon.NextAccuracyPrice))
            {
                WeaponManager.Instance.CurrentWeapon.AccuracyLevel++;
                UpdateWeaponInfo(WeaponManager.Instance.CurrentWeapon);
                txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
                AudioSourceManager.Instance.PlayButtonSound("WeaponUpMax");
                MessageWindow.Instance.ShowMessageTusi("升级成功！");
            }
            else
            {
                MessageWindow.Instance.ShowMessageTangKuang();
            }
        }

    }
    /// <summary>
    /// Same flow as UpAccuracy, for damage with NextDamagePrice and DamageLevel.
    /// </summary>
    private void UpDamage()
    {
        if (!WeaponManager.Instance.CurrentWeapon.DamageMax)
        {
            if (PlayerManager.Instance.GetCoins(WeaponManager.Instance.CurrentWeapon.NextDamagePrice))
            {
                WeaponManager.Instance.CurrentWeapon.DamageLevel++;
                UpdateWeaponInfo(WeaponManager.Instance.CurrentWeapon);
                AudioSourceManager.Instance.PlayButtonSound("WeaponUpMax");
                MessageWindow.Instance.ShowMessageTusi("升级成功！");
                txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();

            }
            else
            {
                MessageWindow.Instance.ShowMessageTangKuang();
            }
        }
    }
    /// <summary>
    /// Same flow for fire rate, charging NextFireRatePrice.
    /// </summary>
    private void UpFireRate()
    {
        if (!WeaponManager.Instance.CurrentWeapon.FireRateMax)
        {
            if (PlayerManager.Instance.GetCoins(WeaponManager.Instance.CurrentWeapon.NextFireRatePrice))
            {
                WeaponManager.Instance.CurrentWeapon.FireRateLevel++;
                UpdateWeaponInfo(WeaponManager.Instance.CurrentWeapon);
                AudioSourceManager.Instance.PlayButtonSound("WeaponUpMax");
                MessageWindow.Instance.ShowMessageTusi("升级成功！");
                txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();

            }
            else
            {
                MessageWindow.Instance.ShowMessageTangKuang();
            }
        }
    }
    /// <summary>
    /// Same flow for magazine size, charging NextMagazineSizePrice.
    /// </summary>
    private void UpClipSize()
    {
        if (!WeaponManager.Instance.CurrentWeapon.MagazineSizeMax)
        {
            if (PlayerManager.Instance.GetCoins(WeaponManager.Instance.CurrentWeapon.NextMagazineSizePrice))
            {
                WeaponManager.Instance.CurrentWeapon.MagazineSizeLevel++;
                UpdateWeaponInfo(WeaponManager.Instance.CurrentWeapon);
                txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
                AudioSourceManager.Instance.PlayButtonSound("WeaponUpMax");
                MessageWindow.Instance.ShowMessageTusi("升级成功！");
            }
            else
            {
                MessageWindow.Instance.ShowMessageTangKuang();
            }
        }
    }

    /// <summary>
    /// Opens the per-stat upgrade view: the view and the carousel swap visibility, and
    /// OnBtnBackClick undoes this swap.
    /// </summary>
    private void ShowUp()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");

        btnUpGrade.gameObject.SetActive(false);
        imgUp.gameObject.SetActive(true);
        selectedWeapon.gameObject.SetActive(false);
    }
    /// <summary>
    /// Equipping keeps at most two weapons in the equWeapons queue, dropping the oldest. Example:
    /// with queue [A, B], equipping C clears A's Equ flag and leaves [B, C]. A locked weapon is not
    /// equipped, but the info is still redrawn.
    /// </summary>
    private void OnBtnEquWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");

        if (!WeaponManager.Instance.CurrentWeapon.Locked)
        {
            if (WeaponManager.Instance.equWeapons.Count >= 2)
            {
                Weapon weapon = WeaponManager.Instance.equWeapons.Dequeue();
                weapon.Equ = false;
                WeaponManager.Instance.equWeapons.Enqueue(WeaponManager.Instance.CurrentWeapon);
                WeaponManager.Instance.CurrentWeapon.Equ = true;
            }
            else
            {
                WeaponManager.Instance.equWeapons.Enqueue(WeaponManager.Instance.CurrentWeapon);
                WeaponManager.Instance.CurrentWeapon.Equ = true;
            }
            // The upgrade button set here is reset by ShowWeaponInfo below, which shows it again
            // only for an equipped weapon that is not fully upgraded.
            if (!WeaponManager.Instance.CurrentWeapon.AllMax)
            {
                btnUpGrade.gameObject.SetActive(true);

            }
            else
            {
                btnUpGrade.gameObject.SetActive(false);
            }
        }

        ShowWeaponInfo(WeaponManager.Instance.CurrentWeapon);
    }

    /// <summary>
    /// Buys every remaining upgrade at UpMaxPrice in one step via UpToMax; when the charge fails it
    /// shows the message window and the shop and returns with the weapon unchanged.
    /// </summary>
    private void OnBtnUpWeaponToMax()
    {
        if (!PlayerManager.Instance.GetCoins(WeaponManager.Instance.CurrentWeapon.UpMaxPrice))
        {
            MessageWindow.Instance.ShowMessageTangKuang();
            ShopPanel.Instance.Show();
            return;

        }
        WeaponManager.Instance.CurrentWeapon.UpToMax();
        AudioSourceManager.Instance.PlayButtonSound("WeaponUpMax");
        MessageWindow.Instance.ShowMessageTusi("升级成功！");
        UpdateWeaponInfo(WeaponManager.Instance.CurrentWeapon);
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();


    }

    /// <summary>
    /// The free coins, medikit and grenade buttons all just open the shop panel.
    /// </summary>
    private void OnBtnGetFreeCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");

        ShopPanel.Instance.Show();
    }
    private void OnBtnGetMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
    }
    private void OnBtnGetGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
    }

    /// <summary>
    /// Back works in two levels: from the upgrade view it restores the carousel and shows the
    /// upgrade button unless the weapon is fully upgraded; otherwise it closes this panel and shows
    /// the menu.
    /// </summary>
    private void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");

        if (imgUp.gameObject.activeSelf)
        {
            selectedWeapon.gameObject.SetActive(true);
            imgUp.gameObject.SetActive(false);
            btnUpGrade.gameObject.SetActive(!WeaponManager.Instance.CurrentWeapon.AllMax);
        }
        else
        {
            Hide();
            MenuPanel.Instance.Show();

        }
    }
    /// <summary>
    /// Clears Locked only after GetCoins accepts Price; the redraw then shows the equip button
    /// instead of the buy button.
    /// </summary>
    private void OnBtnBuyWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");

        if (PlayerManager.Instance.GetCoins(WeaponManager.Instance.CurrentWeapon.Price))
        {
            WeaponManager.Instance.CurrentWeapon.Locked = false;
            ShowWeaponInfo(WeaponManager.Instance.CurrentWeapon);
            txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang();
            ShopPanel.Instance.Show();
        }
    }

    /// <summary>
    /// Refreshes the current weapon's details and the coin, medikit and grenade counts every time
    /// the panel is shown.
    /// </summary>
    public override void Show()
    {
        base.Show();
        ShowWeaponInfo(WeaponManager.Instance.CurrentWeapon);
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerManager.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerManager.Instance.Grenade.ToString();
    }

    /// <summary>
    /// Callback for WeaponInfoItem clicks, also used by Start: makes info current, redraws it, then
    /// moves the carousel to the page stored in the matching item's thevalue and shows that item's
    /// model.
    /// </summary>
    public void SelectedCurrentWeapon(Weapon info)
    {
        WeaponManager.Instance.CurrentWeapon = info;
        ShowWeaponInfo(WeaponManager.Instance.CurrentWeapon);

        for (int i = 0; i < itemTransformList.Count; i++)
        {
            // With no match, the page and model stay unchanged.
            if (itemTransformList[i].weapon == info)
            {
                selectedWeapon.SetPageIndex(itemTransformList[i].thevalue);
                itemTransformList[i].obj.SetActive(true);
                break;
            }
        }

    }
    /// <summary>
    /// Resets the upgrade view and button first, so each redraw closes the upgrade view. Locked
    /// weapons show the lock and buy button; unlocked ones show either the equip button or the
    /// equipped marker. The full-upgrade and upgrade buttons appear only for an equipped weapon
    /// that is not AllMax.
    /// </summary>
    private void ShowWeaponInfo(Weapon info)
    {
        btnUpGrade.gameObject.SetActive(false);
        imgUp.gameObject.SetActive(false);
        imgUpMaxPrice.sprite = imgPrice.sprite;

        txtWeaponName.text = info.WeaponName;
        txtPrice.text = info.Price.ToString();
        txtUpMaxPrice.text = info.UpMaxPrice.ToString();
        UpdateWeaponInfo(info);

        if (info.Locked)
        {
            imgLocked.gameObject.SetActive(true);
            btnBuyWeapon.gameObject.SetActive(true);
            imgEqu.gameObject.SetActive(false);
            btnEqu.gameObject.SetActive(false);
        }
        else
        {
            imgLocked.gameObject.SetActive(false);
            btnBuyWeapon.gameObject.SetActive(false);
            btnEqu.gameObject.SetActive(!info.Equ);
            imgEqu.gameObject.SetActive(info.Equ);
        }

        if (info.Equ)
        {
            if (!info.AllMax)
            {
                btnUpOnceWeapon.gameObject.SetActive(true);
                btnUpGrade.gameObject.SetActive(true);
            }
            else
            {
                btnUpOnceWeapon.gameObject.SetActive(false);
            }

        }
        else
        {
            btnUpOnceWeapon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the four stat bars. For each stat it shows either the next level with its price and an
    /// active button, or the fixed max text with the price hidden and the button disabled.
    /// </summary>
    private void UpdateWeaponInfo(Weapon info)
    {
        // Each bar divides by a fixed scale: damage 50 fills half the bar (50/100);
        // Image.fillAmount clamps to 0..1, so larger values show a full bar.
        imgDamage.fillAmount = info.CurrentDamage / 100f;

        imgAccuracy.fillAmount = info.CurrentAccuracy / 10f;

        // The lower the fire rate value, the fuller the bar: a value of 0.1 gives 1/0.1/20 = 0.5,
        // and a value of 0.05 gives 1.0.
        imgRateoffire.fillAmount = 1f / info.CurrentFireRate / 20f;

        // Magazine size 25 gives 0.5 (25/50).
        imgClipsize.fillAmount = info.CurrentMagazineSize / 50f;

        if (info.AccuracyMax)
        {
            txtLevelAccuracy.text = "最高级";
            txtUpAccuracyPrice.gameObject.SetActive(false);
            btnUpAccuracy.interactable = false;
        }
        else
        {
            txtUpAccuracyPrice.gameObject.SetActive(true);
            // The label shows the stored level plus one, so AccuracyLevel 0 reads Lv.1; the same
            // holds for the other three stats.
            txtLevelAccuracy.text = "Lv." + (info.AccuracyLevel + 1);
            txtUpAccuracyPrice.text = info.NextAccuracyPrice.ToString();
            btnUpAccuracy.interactable = true;
        }
        if (info.DamageMax)
        {
            txtLevelDamage.text = "最高级";
            txtUpDamagePrice.gameObject.SetActive(false);
            btnUpDamage.interactable = false;
        }
        else
        {
            txtUpDamagePrice.gameObject.SetActive(true);
            txtLevelDamage.text = "Lv." + (info.DamageLevel + 1);
            txtUpDamagePrice.text = info.NextDamagePrice.ToString();
            btnUpDamage.interactable = true;
        }
        if (info.FireRateMax)
        {
            txtLevelFireRate.text = "最高级";
            txtUpFireRatePrice.gameObject.SetActive(false);
            btnUpFireRate.interactable = false;
        }
        else
        {
            txtUpFireRatePrice.gameObject.SetActive(true);
            txtLevelFireRate.text = "Lv." + (info.FireRateLevel + 1);
            txtUpFireRatePrice.text = info.NextFireRatePrice.ToString();
            btnUpFireRate.interactable = true;
        }
        if (info.MagazineSizeMax)
        {
            txtLevelClipSize.text = "最高级";
            txtUpClipSizePrice.gameObject.SetActive(false);
            btnUpClipSize.interactable = false;
        }

        else
        {
            txtUpClipSizePrice.gameObject.SetActive(true);
            txtLevelClipSize.text = "Lv." + (info.MagazineSizeLevel + 1);
            txtUpClipSizePrice.text = info.NextMagazineSizePrice.ToString();
            btnUpClipSize.interactable = true;
        }
    }

}
