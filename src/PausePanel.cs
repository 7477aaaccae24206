/*
 * In-game pause panel with sound and music toggles, a sensitivity slider, and buttons to resume,
 * replay or go to the menu. The slider edits a local sensitivity copy, and every exit path
 * (resume, replay, menu and Hide) writes that copy back to SetManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanel : PanelBase<PausePanel>
{
    public Button btnSound;
    public Button btnMusic;
    public Button btnMenu;
    public Button btnReplay;
    public Button btnResume;

    public Image imgSound;
    public Image imgMusic;
    public Text txtSound;
    public Text txtMusic;
    public Slider SensitivitySlider;
    /// <summary>
    /// Slider value times 0.2; Show loads it from SetManager.
    /// </summary>
    float sensitivity;
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnMusic, OnBtnMusicClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnReplay, OnBtnReplayClick);
        RegisterBtn(btnResume, OnBtnResumeClick);
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }
    void OnBtnMenuClick()
    {
        LoadMenuScene();

    }
    void OnBtnReplayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // Saved before the reload, because the scene change does not go through Hide.
        SetManager.Instance.Sensitivity = sensitivity;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    void OnBtnResumeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        SetManager.Instance.Sensitivity = sensitivity;
        // Order: sensitivity is saved, SetF runs, the panel hides (which saves again), then
        // GameMgr resumes the game.
        TouchRotate.Instance.SetF();
        Hide();
        GameMgr.Instance.ResumeGame();
    }
    void OnBtnSoundClick()
    {
        // The icon is shown while sound is not muted, and the click plays only after
        // SetButtonSound has applied the new state.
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
        // BGM is requested again after the new music mute state has been applied.
        AudioSourceManager.Instance.PlayBackGroundMusic("BGM");
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }
    void OnSensitivitySliderChange(float s)
    {
        // Example: slider 0.5 gives sensitivity 0.1.
        sensitivity = s * 0.2f;
    }
    public override void Show()
    {
        base.Show();
        sensitivity = SetManager.Instance.Sensitivity;
        // Inverse of the listener: a stored 0.1 puts the slider at 0.5. Setting value fires
        // onValueChanged when it changes, and Unity clamps it to the slider's range, so
        // sensitivity can be rewritten as the clamped value times 0.2.
        SensitivitySlider.value = sensitivity / 0.2f;

        imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetManager.Instance.MusicMute);

    }
    public override void Hide()
    {
        base.Hide();
        SetManager.Instance.Sensitivity = sensitivity;
    }
    void LoadMenuScene()
    {
        SetManager.Instance.Sensitivity = sensitivity;
        SceneManager.LoadScene("Menu");
    }


}
