/*
 * Runs a seven-day sign-in panel: the number of days claimed and the last claim time are stored
 * field by field in PlayerPrefs. Init loads them and decides whether a claim is open, ShowSign
 * lays out the panel and its claim button, and GetAwardAndUpdateLastSign pays the day's reward and
 * saves the new state. Init must run before ShowSign, since it registers the button listeners and
 * loads lastSign. When the button is hidden after a recent claim, a polling coroutine shows it
 * again once the calendar day changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/*签到界面*/
public class Sign : MonoBehaviour
{
    //已签到天数
    private int signNum;
    //上次签到时间
    public DateTime lastSign;
    public Button btnSign;
    public Button btnClose;
    //已领取标记
    public Image[] Geteds;
    public GameObject selected;
    public bool canSign;

    /// <summary>
    /// PlayerPrefs keys; the claim time is stored as six separate ints.
    /// </summary>
    private string SIGNNUM = "SIGNNUM";
    private string Year = "Year_STR";
    private string Month = "Month_STR";
    private string Day = "Day_STR";
    private string Hour = "Hour_STR";
    private string Minute = "Minute_STR";
    private string Second = "Second_STR";

    /// <summary>
    /// 初始化签到
    /// </summary>
    public void Init()
    {
        // Missing keys fall back to fixed default parts; together the six values must form a valid
        // DateTime or the constructor throws.
        lastSign = new DateTime(PlayerPrefs.GetInt(Year, 2018), PlayerPrefs.GetInt(Month, 9), PlayerPrefs.GetInt(Day, 10),
            PlayerPrefs.GetInt(Hour, 10), PlayerPrefs.GetInt(Minute, 30), PlayerPrefs.GetInt(Second, 5));
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);
        btnSign.onClick.AddListener(OnBtnSignClick);
        btnClose.onClick.AddListener(OnBtnCloseClick);
        gameObject.SetActive(false);
        if (signNum < 7)
        {
            // Open when more than a full day has passed or the day or month differs: a claim at
            // 23:00 and a check at 01:00 next day give Days 0 but a new Day, so a claim is
            // allowed. The year is not compared, but a year later Days is already above 1.
            if ((DateTime.Now - lastSign).Days > 1 || DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)
            {
                canSign = true;
            }
            else
            {
                canSign = false;
            }
        }
        else
        {
            canSign = false;
            // After all seven claims the menu's sign button is hidden.
            MenuPanel.Instance.btnSign.gameObject.SetActive(false);
        }
        selected.gameObject.SetActive(false);
    }

    //签到按钮
    void OnBtnSignClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        GetAwardAndUpdateLastSign();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }

    //关闭按钮
    void OnBtnCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        StopCoroutine("UpdateTime");
        MenuPanel.Instance.UpdateTop();
        gameObject.SetActive(false);
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }

    /// <summary>
    /// 显示签到界面
    /// </summary>
    public void ShowSign()
    {
        gameObject.SetActive(true);
        // Started by name, so the string form of StopCoroutine can end it here and in
        // OnBtnCloseClick.
        StopCoroutine("UpdateTime");
        btnSign.gameObject.SetActive(false);
        UpdateGeteds();
        if (signNum < 7)
        {
            btnSign.gameObject.SetActive(true);
            // Stricter than Init's rule, needing a full 24 hours: a claim at 23:00 and an open at
            // 01:00 next day go to the else branch, where UpdateTime checks at once and shows the
            // button because the day differs.
            if ((DateTime.Now - lastSign).Days >= 1)
            {
                btnSign.gameObject.SetActive(true);
                selected.gameObject.SetActive(true);
                // Moves the highlight onto today's slot; Geteds needs at least seven entries,
                // since signNum can reach 6 here.
                selected.transform.position = Geteds[signNum].transform.parent.position;
            }
            else
            {
                btnSign.gameObject.SetActive(false);
                StartCoroutine("UpdateTime");
            }
        }
    }

    //等待可以签到
    IEnumerator UpdateTime()
    {
        WaitForSeconds one = new WaitForSeconds(1);
        while (true)
        {
            TimeSpan ts = DateTime.Now - lastSign;
            // Same calendar rule as Init, checked at once and then each second of real time, since
            // DateTime.Now ignores timeScale.
            if (ts.Days > 1 || DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)
            {
                btnSign.gameObject.SetActive(true);
                yield break;
            }
            yield return one;
        }
    }

    //领取奖励并更新签到时间
    void GetAwardAndUpdateLastSign()
    {
        // signNum picks the reward for the day being claimed, 0 to 6; the seventh day pays the
        // combined pack.
        switch (signNum)
        {
            case 0:
                PlayerManager.Instance.AddCoins(500);
                MessageWindow.Instance.ShowMessageTusi("金币+ 500");
                break;
            case 1:
                PlayerManager.Instance.AddGrenade(2);
                MessageWindow.Instance.ShowMessageTusi("手雷+ 2");
                break;
            case 2:
                PlayerManager.Instance.AddCoins(800);
                MessageWindow.Instance.ShowMessageTusi("金币+ 800");
                break;
            case 3:
                PlayerManager.Instance.AddMedikit(5);
                MessageWindow.Instance.ShowMessageTusi("医疗包+ 5");
                break;
            case 4:
                PlayerManager.Instance.AddCoins(5000);
                MessageWindow.Instance.ShowMessageTusi("金币+ 5000");
                break;
            case 5:
                PlayerManager.Instance.AddCoins(10000);
                MessageWindow.Instance.ShowMessageTusi("金币+ 10000");
                break;
            case 6:
                PlayerManager.Instance.AddCoins(15000);
                PlayerManager.Instance.AddMedikit(10);
                PlayerManager.Instance.AddGrenade(10);
                MessageWindow.Instance.ShowMessageTusi("获得超级大礼包！");
                break;
        }
        // Each part of the time is saved separately; Init rebuilds lastSign from them.
        lastSign = DateTime.Now;
        signNum++;
        PlayerPrefs.SetInt(SIGNNUM, signNum);
        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);
        PlayerPrefs.SetInt(Day, lastSign.Day);
        PlayerPrefs.SetInt(Hour, lastSign.Hour);
        PlayerPrefs.SetInt(Minute, lastSign.Minute);
        PlayerPrefs.SetInt(Second, lastSign.Second);
        if (signNum < 7)
        {
            // lastSign was just set to now, so this test normally fails, canSign becomes false and
            // the highlight is hidden.
            if ((DateTime.Now - lastSign).Days > 1 || DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)
            {
                canSign = true;
            }
            else
            {
                canSign = false;
                selected.gameObject.SetActive(false);
            }
        }
        else
        {
            canSign = false;
        }
        UpdateGeteds();
        btnSign.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    //刷新已领取标记
    void UpdateGeteds()
    {
        for (int i = 0; i < Geteds.Length; i++)
        {
            // With signNum 3, slots 0, 1 and 2 are marked as claimed.
            Geteds[i].gameObject.SetActive(i < signNum);
        }
    }
}
