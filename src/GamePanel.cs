/*
 * Drives the in-game HUD: counters, percentage bars, a pulsing HP bar, a hit-direction arrow with
 * a red screen flash, a headshot flash, a sliding wave banner and floating damage numbers. Each
 * effect runs as its own coroutine, started by a public method that game code calls. Most
 * coroutines advance with Time.deltaTime, so they freeze while the pause button holds
 * Time.timeScale at 0. The wave banner also steps game flow, since its coroutine asks GameMgr to
 * start spawning only after the slide ends. Damage texts come from a fixed array that is reused in
 * turn when every text is busy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/*游戏界面*/
public class GamePanel : PanelBase<GamePanel>
{
    //伤害方向
    public GameObject HitDir;
    //暂停按钮
    public Button btnPause;
    //医疗包按钮
    public Button btnMedikit;
    //HP
    public Image imgHp;
    //时间
    public Image imgTime;
    //击杀数
    public Image imgKilled;
    //血斑
    public Image imgHit;
    //爆头
    public Image imgHeadShoot;
    //波数
    public Image imgWave;
    //炸弹影响进度条
    public Image imgBombProgress;
    //T/CT进度条
    public Image imgTeamProgress;
    //血量改变HP条
    private Vector3 tempBig = Vector3.one * 1.02f;
    /// <summary>
    /// tempBig and tempSmall are the two scales the HP bar pulses between; target and current start
    /// at these values.
    /// </summary>
    private Vector3 tempSmall = Vector3.one * .95f;
    /// <summary>
    /// HPBarChange swaps target between the two sizes at each wrap and refreshes current from the
    /// live scale, so these hold the ends of the swing in progress.
    /// </summary>
    private Vector3 target = Vector3.one * 1.02f;
    private Vector3 current = Vector3.one * .95f;
    //游戏时间文字
    public Text txtTime;
    //击杀数文字
    public Text txtKilled;
    //医疗包数量
    public Text txtMedikit;
    //炸弹影响数
    public Text txtBombProgress;
    //团队影响数
    public Text txtTeamProgress;
    //获得血量
    public Text txtCurrntHp;
    //波数
    public Text txtWave;
    //子弹伤害数组
    public Text[] txtDamages;
    //子弹伤害协程
    private Coroutine[] damageRoutines;
    //子弹伤害显示起始坐标
    private Vector3 txtDamageFromPos;
    //子弹伤害结束时大小
    private Vector3 txtDamageToScale;
    //爆头显示时间
    private float showHeadtime;
    //改变hp时间
    private float time;
    
    //血量改变条
    public bool startChange;

    //血量改变引擎
    private bool engine;

    //子弹伤害数组下标
    int index = 0;
    public override void Awake()
    {
        // Sets the static Instance in PanelBase; without this call GamePanel.Instance would stay
        // unset.
        base.Awake();
        //暂停按钮
        btnPause.onClick.AddListener(OnBtnPauseClick);
        //医疗包按钮
        btnMedikit.onClick.AddListener(OnBtnMedikitClick);
    }

    void Start()
    {
        // All damage texts start from the first text's local position, so they share one spawn
        // point whatever their own layout; txtDamages must hold at least one entry.
        txtDamageFromPos = txtDamages[0].rectTransform.localPosition;
        txtDamageToScale = Vector3.one * 2;
        // One coroutine slot per text, so ShowDamage can stop the run of a slot it reuses.
        damageRoutines = new Coroutine[txtDamages.Length];
    }
    /// <summary>
    /// 初始化助死模式HUD
    /// </summary>
    public void LifeInit()
    {
        imgKilled.gameObject.SetActive(true);
        // Open-ended count: only the kill number, starting at 0, with the clock at 00:00.
        txtKilled.text = 0.ToString();
        txtTime.text = 0.ToString("00") + ":" + 0.ToString("00");
    }
    /// <summary>
    /// 初始化其他模式HUD
    /// </summary>
    /// <param name="targetNum"></param>
    public void OtherInit(int targetNum)
    {
        imgKilled.gameObject.SetActive(true);
        // Kills against a goal, e.g. targetNum 20 gives "0/20".
        txtKilled.text = 0 + "/" + targetNum;
        txtTime.text = 0.ToString("00") + ":" + 0.ToString("00");
    }
    /// <summary>
    /// 更新炸弹影响进度
    /// </summary>
    /// <param name="pro"></param>
    public void UpdateBombProgress(float pro)
    {
        // pro is a percentage: 37.6 fills 0.376 of the bar, and the "0" format rounds the label to
        // "38%".
        imgBombProgress.fillAmount = pro * .01f;
        txtBombProgress.text = pro.ToString("0") + "%";
    }
    /// <summary>
    /// 更新团队影响进度
    /// </summary>
    /// <param name="pro"></param>
    public void UpdateTeamProgress(float pro)
    {
        // Team progress is a percentage too, 0 to 100, like bomb progress.
        imgTeamProgress.fillAmount = pro * .01f;
        txtTeamProgress.text = pro.ToString("0") + "%";
    }

    /// <summary>
    /// 血量协程
    /// </summary>
    /// <param name="b"></param>
    public void HPBar(bool b)
    {
        // The running loop reads this flag each frame, so passing false ends the pulse on the next
        // frame and leaves the bar at whatever scale it had reached.
        startChange = b;
        // engine is true while HPBarChange runs, so repeated true calls never stack a second
        // coroutine.
        if (!engine && startChange)         
            StartCoroutine(HPBarChange()); 
    }
    IEnumerator HPBarChange()
    {
        engine = true;
        while (startChange)
        {
            // time gains 2 per second, so each swing lasts half a second; the field keeps its
            // value between runs, so a restarted pulse resumes mid-swing.
            time += Time.deltaTime * 2;
            if (time >= 1)
            {
                time = 0;
                // Alternates the goal: from the initial 1.02 the first wrap sets 0.95, the next
                // 1.02, and so on.
                if (target != tempBig)
                {
                    target = tempBig;
                }
                else
                {
                    target = tempSmall;
                }
                // The live scale sits just short of the old target because the last lerp ran with
                // time below 1; starting from it avoids a jump.
                current = imgHp.transform.parent.localScale;
            }

            imgHp.transform.parent.localScale = Vector3.Lerp(current, target, time);
            // Waits one frame; in Unity any value that is not a yield instruction does this.
            yield return 1;
        }
        // Cleared on exit so a later HPBar(true) can start a fresh loop.
        engine = false;
    }

    //暂停按钮
    void OnBtnPauseClick()
    {
        ShowPausePanel();
        GameMgr.Instance.GamePause();
        CallAndroid.GetInstance.CallingAndroid("zanting");
        
    }

    //显示暂停界面
    void ShowPausePanel()
    {
        PausePanel.Instance.Show();
        // Time.timeScale 0 also freezes this panel's deltaTime-driven coroutines.
        Time.timeScale = 0;
    }
    //医疗包按钮
    void OnBtnMedikitClick()
    {
        GameMgr.Instance.PlayerUseMedikit();
    }


    //被攻击的方向
    public void Hit(Vector3 dir)
    {
        // Turns the incoming direction by the player's rotation, then keeps only its x and z as a
        // 2D vector for the arrow's up axis.
        dir = GameMgr.Instance.playerCol.transform.rotation * dir;
        Vector2 pos = new Vector2(dir.x, dir.z);
        HitDir.transform.up = pos.normalized;
        // While the arrow is showing, a new hit only re-aims it; the running OnHit keeps its
        // 2-second timer.
        if (!HitDir.gameObject.activeSelf)
        {
            StartCoroutine(OnHit());
        }
    }
    //爆头界面
    public void HeadShoot()
    {
        if (!imgHeadShoot.gameObject.activeSelf)
        {
            StartCoroutine(ShowHeadShoot());
        }
        else
        {
            // A headshot during a running flash resets its clock, so the flash lasts one second
            // after the latest headshot.
            showHeadtime = 0;
        }
    }

    IEnumerator OnHit()
    {

        Color c = Color.red;
        imgHit.color = c;
        // The blood image snaps to opaque red, then eases toward the same red at 40% alpha, where
        // it stays after the loop.
        c.a = .4f;
        // This local shadows the time field of the HP pulse, keeping the two timers apart.
        float time = 0;
        HitDir.gameObject.SetActive(true);
        while (time < 2)
        {
            time += Time.deltaTime;
            // The factor time * 0.5 reaches 1 at 2 seconds, when the arrow is hidden.
            imgHit.color = Color.Lerp(imgHit.color, c, time * .5f);
            yield return 1;
        }
        HitDir.gameObject.SetActive(false);
    }

    //爆头
    IEnumerator ShowHeadShoot()
    {
        Color c = Color.white;
        imgHit.color = c;
        c.r = c.g = c.b = 1;
        // Same pattern as OnHit but white: opaque white easing to 40% alpha over one second.
        c.a = .4f;
        showHeadtime = 0;
        imgHeadShoot.gameObject.SetActive(true);
        while (showHeadtime < 1)
        {
            showHeadtime += Time.deltaTime;
            imgHit.color = Color.Lerp(Color.white, c, showHeadtime);
            yield return 1;
        }
        imgHeadShoot.gameObject.SetActive(false);
    }
    /// <summary>
    /// 移动波数
    /// </summary>
    /// <param name="index"></param>
    public void MoveTextWave(int index)
    {
        imgWave.gameObject.SetActive(true);
        txtWave.text = "波数 " + index;
        StartCoroutine(MoveTextWave());
    }
    IEnumerator MoveTextWave()
    {
        Vector3 fromPos = imgWave.rectTransform.position;
        // The banner slides 854 units right in world space; t grows by 0.5 per second, so the move
        // takes two seconds.
        Vector3 toPos = new Vector3(fromPos.x + 854, fromPos.y, fromPos.z);
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * .5f;
            imgWave.rectTransform.position = Vector3.Lerp(fromPos, toPos, t);
            yield return 1;
        }
        // Position is restored before hiding so the next banner starts from the same place.
        imgWave.rectTransform.position = fromPos;
        imgWave.gameObject.SetActive(false);
        // Spawning for the wave begins only once the banner has finished.
        GameMgr.Instance.gameControll.PlayingSpawn();
    }

    /// <summary>
    /// 射击效果
    /// </summary>
    /// <param name="damage"></param>
    public void ShowDamage(float damage)
    {
        // Prefers a free damage text; when all are busy, index cycles through the array and reuses
        // the oldest slot, stopping its running coroutine before restarting it.
        for (int i = 0; i < txtDamages.Length; i++)
        {
            if (!txtDamages[i].gameObject.activeSelf)
            {
                txtDamages[i].text = "-" + damage;
                damageRoutines[i] = StartCoroutine(ShowItemDamage(txtDamages[i].rectTransform, txtDamages[i]));
                return;
            }
        }

        // Every text is active: reuse slot index, which only advances here; with three texts busy,
        // successive hits take slots 0, 1, 2, then 0 again.
        txtDamages[index].text = "-" + damage;
        // The slot's old run must stop first, or two coroutines would move the same text.
        StopCoroutine(damageRoutines[index]);
        damageRoutines[index] = StartCoroutine(ShowItemDamage(txtDamages[index].rectTransform, txtDamages[index]));
        index++;
        if (index >= txtDamages.Length)
        {
            index = 0;
        }
    }
    IEnumerator ShowItemDamage(RectTransform item, Text txt)
    {
        item.gameObject.SetActive(true);
        Color c = txt.color;
        // Alpha is reset because an earlier run ends at alpha 0 or was stopped part-way through
        // fading.
        c.a = 1;
        txt.color = c;
        float t = 0;
        Vector3 toPos;
        // Picks a side at random; the second phase keeps that side by turning ±20 into ±40.
        toPos.x = UnityEngine.Random.value > 0.5f ? 20 : -20;
        toPos.y = 50;
        toPos.z = 0;

        while (t < 1)
        {
            // Each phase lasts 0.2 seconds: first rise to y 50 while scaling to 2, then drop to y
            // 0 while shrinking to 1 and fading out.
            t += Time.deltaTime * 5;
            item.localPosition = Vector3.Lerp(txtDamageFromPos, toPos, t);
            item.localScale = Vector3.Lerp(Vector3.one, txtDamageToScale, t);
            yield return 1;
        }
        t = 0;
        Vector3 fromPos = item.localPosition;
        toPos.x = toPos.x > 0 ? 40 : -40;
        toPos.y = 0;
        Color toCol = c;
        toCol.a = 0;
        while (t < 1)
        {
            t += Time.deltaTime * 5;
            item.localPosition = Vector3.Lerp(fromPos, toPos, t);
            item.localScale = Vector3.Lerp(txtDamageToScale, Vector3.one, t);
            txt.color = Color.Lerp(c, toCol, t);
            yield return 1;
        }
        // Inactive again, so ShowDamage treats this text as free.
        item.gameObject.SetActive(false);
    }
}
