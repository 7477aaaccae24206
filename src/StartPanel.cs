/*
 * Start panel: Start shows it, or MapPanel when GameRoot asks for that, then resets the time scale
 * and starts the background music. Play hides it and moves on to MenuPanel.
 */
using UnityEngine;
using UnityEngine.UI;
public class StartPanel : PanelBase<StartPanel>
{
    public MessageWindow messageWindow;
    public Button btnPlay;
    public Button btnMore;
    public Button btnExit;
    public GameObject taskWin;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnExit, OnBtnExitClick);
        messageWindow.Init();
    }
    private void Start()
    {
        Show();
        taskWin.SetActive(false);
        // Time.timeScale carries across scene loads, so it is reset to normal speed here.
        Time.timeScale = 1f;
        AudioSourceManager.Instance.PlayBackGroundMusic("BGM");
    }
    public override void Show()
    {
        // When backPanel is MapPanel this panel stays hidden and the map panel opens instead.
        if (GameRoot.Instance.backPanel == BackPanel.MapPanel)
        {
            MapPanel.Instance.Show();
        }
        else
        {
            base.Show();
        }
    }
    void OnBtnPlayClick()
    {
        Hide();
        MenuPanel.Instance.Show();
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        CallAndroid.GetInstance.CallingAndroid("kaishi");
    }
    void OnBtnExitClick()
    {
        // Exit only makes the Android call; nothing in this code quits the application.
        CallAndroid.GetInstance.CallingAndroid("tuichu");
    }
    void OnBtnMoreClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }
    void ShowSharePanel()
    {
        SharePanel.Instance.ShowPanel();
    }
}
