/*
 * Fills one map tile with its number, image, lock state and earned stars, and reports its id
 * through a callback when clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapInfoItem : MonoBehaviour
{
    System.Action<int> action;

    int id;

    public GameObject locked;

    public Text level;

    public Image mapSprice;

    public   Button clikc;

    public Image[] stars;


    public void Init(Map currentMap, Sprite[] sp,System.Action<int> onSelect)
    {
        action = onSelect;
        id = currentMap.Id;
        // Ids count from 0, the label from 1.
        level.text = (id + 1).ToString();
        if (sp!=null)
        {
            mapSprice.sprite = sp[currentMap.SceneID];
        }
      
        // Locked maps return before the click listener and stars are set, so they never call back
        // and show no stars.
        if(currentMap.Locked)
        {
            locked.gameObject.SetActive(true);
            return;
        }
        else
        {
            locked.gameObject.SetActive(false);
        }
        
        clikc.onClick.AddListener(OnSelected);
        int num = 0;
        if(currentMap.KilledFinish)
        {
            num++;
        }
        if(currentMap.TimeFinish)
        {
            num++;
        }
        if(currentMap.HeadShootFinish)
        {
            num++;
        }
        // One red star per finished goal: kills and headshots done give num 2 and tint stars 0 and
        // 1; stars needs an entry for each.
        for(int i=0;i<num;i++)
        {
            stars[i].color =Color.red;
        }
    }

    void OnSelected()
    {
        action(id);
    }


}
