/*
 * End-of-level results panel. Awake hides the three objective marks and shrinks them to zero
 * scale. ShowOverPanel turns them on at full scale, fills the killed, headshot and time counters
 * as "value/target", and picks the finish or field sprite for each objective and for the title. On
 * a win it also grants the reward. Each button stops the panel's coroutines before leaving for
 * another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OverPanel : PanelBase<OverPanel>
{
    public Sprite finish;
    public Sprite field;

    public Button btnReplay;
    public Button btnMenu;
    public Button btnNext;
    public Text txtKilled;
    public Text txtHeadShoots;
    public Text txtTime;
    public Text txtReward;
    public Image imgOver;
    public Image imgTitleFinish;
    public Image imgTitleField;
    public Image imgKilledFinish;
    public Image imgHeadFinish;
    public Image imgTimeFinish;
    public GameObject load;
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnReplay, OnBtnReplayClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        imgKilledFinish.gameObject.SetActive(false);
        imgHeadFinish.gameObject.SetActive(false);
        imgTimeFinish.gameObject.SetActive(false);
        imgKilledFinish.transform.localScale = Vector3.zero;
        imgHeadFinish.transform.localScale = Vector3.zero;
        imgTimeFinish.transform.localScale = Vector3.zero;
    }
    void OnBtnReplayClick()
    {
        StopAllCoroutines();
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // Builds the scene name from the current map, e.g. SceneID 3 loads "Play3".
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.SceneID.ToString());
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnMenuClick()
    {
        StopAllCoroutines();
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
		// Loads by build index 1, not by scene name.
		SceneManager.LoadScene(1);
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnNextClick()
    {
        StopAllCoroutines();
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // When NextMap returns true the load object is activated instead of loading a scene here;
        // when it returns false this falls back to build index 1.
        if (MapManager.Instance.NextMap())
            load.gameObject.SetActive(true);
        else
		    SceneManager.LoadScene(1);
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    public void ShowOverPanel(OverArgs oa)
    {
        // Activates the panel root directly.
        UIGameObject.SetActive(true);
        imgOver.gameObject.SetActive(true);
        imgKilledFinish.gameObject.SetActive(true);
        imgHeadFinish.gameObject.SetActive(true);
        imgTimeFinish.gameObject.SetActive(true);
        imgKilledFinish.transform.localScale = Vector3.one;
        imgHeadFinish.transform.localScale = Vector3.one;
        imgTimeFinish.transform.localScale = Vector3.one;
        // Next is enabled only on a win; the isWin branch below sets it again.
        btnNext.interactable = oa.isWin;

        // Example: 12 kills against a target of 15 shows "12/15".
        txtKilled.text = oa.killedNum.ToString() + "/" + oa.killedTarget;
        txtHeadShoots.text = oa.headShootNum.ToString() + "/" + oa.headTarget;
        txtTime.text = oa.time.ToString() + "/" + oa.timeTarget;
        txtReward.text = oa.RewardCoins.ToString();

        // Each objective independently gets the finish sprite when met and the field sprite when
        // not.
        if (oa.killedFinish)
            imgKilledFinish.sprite = finish;
        else
            imgKilledFinish.sprite = field;
        if (oa.headShootFinish)
            imgHeadFinish.sprite = finish;
        else
            imgHeadFinish.sprite = field;
        if (oa.timeFinish)
            imgTimeFinish.sprite = finish;
        else
            imgTimeFinish.sprite = field;
        if (oa.isWin)
        {
            imgTitleFinish.gameObject.SetActive(true);
            imgTitleField.gameObject.SetActive(false);

            // The reward is granted through GameMgr every time this runs with a win.
            GameMgr.Instance.gameControll.GetGameReward();
            btnNext.interactable = true;
        }
        else
        {
            imgTitleField.gameObject.SetActive(true);
            imgTitleFinish.gameObject.SetActive(false);
            btnNext.interactable = false;
        }

    }

}
