/*
 * Builds the map selection screen: Start creates one MapInfoItem per map in MapManager's list and
 * routes their clicks to SelectedMap. SelectedMap stores the choice as MapManager's current map
 * and refreshes the details through ShowMap. ShowMap moves the selection highlight under the
 * chosen tile and, the first time, scrolls the tile container so that tile lines up with the
 * panel. Tiles are looked up by map Id, so ids must match list positions, and Start must have run
 * before Show can display a map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapPanel : PanelBase<MapPanel>
{
    #region 变量
    [Header("Reference of Prefab")]
    public RectTransform mapContatiner;
    public MapInfoItem mapInfoItem;
    [Space]
    public Sprite[] sceneSprite;

    [Header("Reference of UI Object")]
    public Button btnBack;
    public Button btnPlay;
    public Button btnGetFreeCoins;
    public Button btnGetGrenade;
    public Button btnGetMedikit;

    private List<MapInfoItem> mapinfoitems = new List<MapInfoItem>();

    public Image imgCurrentMap;

    public Image imgSelected;

    public Text txtCurrentMapDes;
    public Text txtCurrentReward;

    public Text txtPlayerCoins;
    public Text txtPlayerGrenade;
    public Text txtPlayerMedikit;
    public GameObject load;

    #endregion
    #region 私有函数
    bool isFirstSet = true; 

    void OnBtnGetFreeCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
    }

    void OnBtnGetMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
    }
    void OnBtnGetGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        ShopPanel.Instance.Show();
    }
    
    void OnBtnPlayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // Only shows the loading object and calls the Android bridge; this method loads no scene.
        load.SetActive(true);
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }

    void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        Hide();
        MenuPanel.Instance.Show();
    }
    /// <summary>
    /// 初始化地图
    /// </summary>
    void Start()
    {
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenadeClick);
        RegisterBtn(btnGetMedikit, OnBtnGetMedikitClick);
        float width = 0;
        float height = 121;
        // Both branches compute count / 2 + 1 with integer division, so 7 maps give 4 and 8 give
        // 5; times 121 that is a width of 484 or 605.
        if (MapManager.Instance.mapList.Count % 2 == 0)
        {
            width = MapManager.Instance.mapList.Count / 2 + 1;
        }
        else
        {
            width = MapManager.Instance.mapList.Count / 2 + 1;
        }
        width = width * height;

        mapContatiner.sizeDelta = new Vector2(width, mapContatiner.sizeDelta.y);
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            MapInfoItem map = Instantiate(mapInfoItem, mapContatiner);
            mapinfoitems.Add(map);
            // Passing null for sprites leaves each tile's prefab image unchanged.
            map.Init(MapManager.Instance.mapList[i],null, SelectedMap);
        }
    }

    public override void Show()
    {
        base.Show();
        ShowMap(MapManager.Instance.currentMap);
        GameRoot.Instance.backPanel = BackPanel.No;
        UpdateTop();
    }
    /// <summary>
    /// 选中地图
    /// </summary>
    /// <param name="i"></param>
    void SelectedMap(int i)
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
        if (MapManager.Instance.mapList[i].Locked)
        {
            btnPlay.interactable = false;
        }
        else
        {
            btnPlay.interactable = true;
        }
        ShowMap(MapManager.Instance.currentMap);
    }
    /// <summary>
    /// 显示地图
    /// </summary>
    /// <param name="currentMap"></param>
    void ShowMap(Map currentMap)
    {
        // An empty sprite array skips the preview; otherwise SceneID must be a valid index.
        if (sceneSprite.Length != 0)
        {
            imgCurrentMap.sprite = sceneSprite[currentMap.SceneID];
        }
        txtCurrentMapDes.text = string.Format("消灭 {0} 个恐怖分子", currentMap.KillTarget);
        // Reward needs at least two entries, shown as a min to max range.
        txtCurrentReward.text = string.Format("{0} ~ {1}", currentMap.Reward[0], currentMap.Reward[1]);
        // Reparents the highlight to the selected tile and centres it there; mapinfoitems[Id]
        // relies on tile order matching map ids.
        imgSelected.gameObject.transform.parent = mapinfoitems[currentMap.Id].transform;
        imgSelected.gameObject.transform.localPosition = Vector3.zero;
       
        if(isFirstSet)
        {
            StartCoroutine(SetMapContainerPos());
        }
    }
    IEnumerator SetMapContainerPos()
    {
        // Waits one frame so the newly created tiles have their layout positions before measuring.
        yield return 1;
        // Horizontal gap between the panel root and the selected tile; shifting the container by
        // it brings the tile to the panel's x.
        float dis = UIGameObject.transform.position.x - imgSelected.gameObject.transform.parent.transform.position.x;
        mapContatiner.transform.position += new Vector3(dis, 0, 0);
        // Later selections leave the scroll position alone.
        isFirstSet = false;
    }

    void UpdateTop()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerManager.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerManager.Instance.Grenade.ToString();
    }
    #endregion
}
