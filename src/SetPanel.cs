/*
 * Menu settings panel with the same sound, music and sensitivity controls as the pause panel,
 * wired directly with onClick.AddListener instead of RegisterBtn. Sensitivity is held locally
 * while the panel is open and written to SetManager only by the close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPanel : PanelBase<SetPanel>
{
    public Button btnSound;
    public Button btnMusic;
    public Button btnSetClose;
    public Image imgSound;
    public Image imgMusic;
    public Text txtSound;
    public Text txtMusic;
    public Slider SensitivitySlider;
    public Sprite off;
    public Sprite on;
    /// <summary>
    /// Slider value times 0.2; e.g. slider 1 gives 0.2.
    /// </summary>
    float sensitivity;
    public override void Awake()
    {
        base.Awake();
        btnSound.onClick.AddListener(OnBtnSoundClick);
        btnMusic.onClick.AddListener(OnBtnMusicClick);
        btnSetClose.onClick.AddListener(OnBtnSetCloseClick);
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }
    void OnBtnSoundClick()
    {
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        SetManager.Instance.SetButtonSound();
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }
    void OnBtnMusicClick()
    {
        SetManager.Instance.MusicMute = !SetManager.Instance.MusicMute;
        imgMusic.gameObject.SetActive(!SetManager.Instance.MusicMute);
        SetManager.Instance.SetBackGroundMusic();

        AudioSourceManager.Instance.PlayBackGroundMusic("BGM");
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }
    public void OnBtnSetCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // Saved before hiding, since Hide itself does not store it.
        SetManager.Instance.Sensitivity = sensitivity;
        Hide();
    }
    void OnSensitivitySliderChange(float s)
    {
        sensitivity = s * 0.2f;
    }
    public override void Show()
    {
        base.Show();
        sensitivity = SetManager.Instance.Sensitivity;
        // Setting the slider can fire OnSensitivitySliderChange, which recomputes the same
        // sensitivity unless the slider clamps the value.
        SensitivitySlider.value = sensitivity / 0.2f;

        imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetManager.Instance.MusicMute);

    }
    public override void Hide()
    {
        base.Hide();
        if (MenuPanel.Instance.UIGameObject.activeSelf)
        {

        }
    }
}
