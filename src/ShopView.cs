/*
 * Runs a level-selection panel with two tabs: casual lists every level in the shared data list,
 * and special first shows a category chooser, then the levels of one Leveltype. Each refresh
 * clears the grid and creates one Item prefab per level, setting its icon, id and lock state,
 * where Lock 1 means unlocked. The special list keeps its type in a field so that the coin unlock
 * can rebuild the same list. The ad-button row is shown only while that list holds a locked level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopView : MonoBehaviour
{
    public Image CasualBtnImage;
    public Image SpeciaBtnIamge;
    public Transform Grid;
    public Transform Special;
    public Text text1;
    public Text text2;
    public Text CoinText;
    public Transform AdBtns;
    void Start()
    {
        // Start calls Inint once; Inint is public and can be called again to reset the panel.
        Inint();
    }
    public void Inint()
    {
        transform.gameObject.SetActive(true);
        // The banner stays hidden while the panel is open, and ShutPanel shows it again.
        ControlsBase<AdControl>.Instance.HideBanner();
        // Highlights the casual tab to match the full list built below.
        ResetBtnUi(true,false);
        Special.gameObject.SetActive(false);
        text1.gameObject.SetActive(false);
        text2.gameObject.SetActive(true);
        RefreshLevelItem(DataMannager.DataInstance.datalist.LevelDataList);
        CoinText.text = DataMannager.DataInstance.ReturnCoin(DataMannager.DataInstance.datalist.Coin);

       
    }
    
    /// <summary>
    /// Builds items in list order; an empty list leaves the grid empty.
    /// </summary>
    public void RefreshLevelItem(List<LevelData> list)
    {
        ResetGrid();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Model/Item"));
            g.transform.SetParent(Grid);
            g.transform.localScale = Vector3.one;
            // Loads the sprite by icon name from Resources; a missing sprite yields null.
            g.GetComponent<LevelItem>().icon.sprite = Resources.Load<Sprite>("Texture2D/level_icon/" + list[i].icon);
            g.GetComponent<LevelItem>().id = list[i].Id;
            // Only the value 1 unlocks; any other value, 0 included, shows the lock overlay.
            if (list[i].Lock==1)
            {
                g.GetComponent<LevelItem>().lock_.gameObject.SetActive(false);
                g.GetComponent<LevelItem>().islock = false;
            }
            else
            {
                g.GetComponent<LevelItem>().lock_.gameObject.SetActive(true);
                g.GetComponent<LevelItem>().islock = true;
            }
        }
        
    }
    /// <summary>
    /// Takes a level type from a category button, hides the chooser and lists only that type.
    /// </summary>
    public void SpecialClick(int ind)
    {
       
        ResetGrid();
        Special.gameObject.SetActive(false);
        RefreshLevelItem2(ind);
      
    }
    /// <summary>
    /// The last special type shown, -1 until a category is picked; AdClickUnLock reads it.
    /// </summary>
    int type = -1;
    public void RefreshLevelItem2(int type)
    {
        ResetGrid();
        bool isChange = false;
        this.type = type;
        // Scans the whole list; for example, with types 1, 2, 1 and type 1, two items are built.
        for (int i = 0; i < DataMannager.DataInstance.datalist.LevelDataList.Count; i++)
        {
            if (DataMannager.DataInstance.datalist.LevelDataList[i].Leveltype==type)
            {
                GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Model/Item"));
                g.transform.SetParent(Grid);
                g.transform.localScale = Vector3.one;
                g.GetComponent<LevelItem>().icon.sprite = Resources.Load<Sprite>("Texture2D/level_icon/" + DataMannager.DataInstance.datalist.LevelDataList[i].icon);
                g.GetComponent<LevelItem>().id = DataMannager.DataInstance.datalist.LevelDataList[i].Id;
                if (DataMannager.DataInstance.datalist.LevelDataList[i].Lock == 1)
                {
                    g.GetComponent<LevelItem>().lock_.gameObject.SetActive(false);
                    g.GetComponent<LevelItem>().islock = false;
                }
                else
                {
                    g.GetComponent<LevelItem>().lock_.gameObject.SetActive(true);
                    g.GetComponent<LevelItem>().islock = true;
                    // One locked match is enough to show the ad buttons below.
                    isChange = true;
                }
            }
        }
        // The buttons are hidden when every match is unlocked or when nothing matches.
        if (isChange)
        {
            if (!AdBtns.gameObject.activeSelf)
            {
                AdBtns.gameObject.SetActive(true);
            }
        }
        else
        {
            if (AdBtns.gameObject.activeSelf)
            {
                AdBtns.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// ind 1 selects casual; any other value selects special, with an empty grid and the chooser
    /// visible.
    /// </summary>
    public void BtnClick(int ind)
    {
        if (ind == 1)
        {
            CasualBtnImage.gameObject.SetActive(true);
            SpeciaBtnIamge.gameObject.SetActive(false);
            Special.gameObject.SetActive(false);
            RefreshLevelItem(DataMannager.DataInstance.datalist.LevelDataList);
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(true);
        }
        else
        {
            CasualBtnImage.gameObject.SetActive(false);
            SpeciaBtnIamge.gameObject.SetActive(true);
            ResetGrid();
            Special.gameObject.SetActive(true);
            text1.gameObject.SetActive(true);
            text2.gameObject.SetActive(false);
        }
        // Every tab switch hides the ad buttons; only RefreshLevelItem2 shows them again.
        AdBtns.gameObject.SetActive(false);
    }
    public void ShutPanel()
    {
        transform.gameObject.SetActive(false);
        MainMannager.MainInstance.Showself();
        AdBtns.gameObject.SetActive(false);
        ControlsBase<AdControl>.Instance.ShowBanner();
    }
    /// <summary>
    /// Destroy waits until the end of the frame, so childCount stays fixed during the loop and
    /// every child is removed.
    /// </summary>
    private void ResetGrid()
    {
        for (int i = 0; i < Grid.childCount; i++)
        {
          
            Destroy(Grid.GetChild(i).gameObject);
        }
    }
    private void ResetBtnUi(bool isok,bool isok2)
    {
        CasualBtnImage.gameObject.SetActive(isok);
        SpeciaBtnIamge.gameObject.SetActive(isok2);
    }
    public void AdClickGetCoin()
    {
        // Coins are added and saved at once; the rewarded-ad call passes three empty callbacks, so
        // its outcome changes nothing here.
        DataMannager.DataInstance.datalist.Coin += 500;
        DataMannager.DataInstance.SetData();
        CoinText.text = DataMannager.DataInstance.ReturnCoin(DataMannager.DataInstance.datalist.Coin);

        ControlsBase<AdControl>.Instance.ShowRwAd("love_video", () =>
        {
        }, () =>
        {
        },  () =>
        {
        });

    }
    public void AdClickUnLock()
    {
        // Needs at least 3000 coins: 2999 logs and returns with no change, while 3000 leaves 0.
        if (DataMannager.DataInstance.datalist.Coin - 3000 < 0)
        {
            Debug.Log("钱不够");
            return;
        }
        DataMannager.DataInstance.datalist.Coin -= 3000;


        CoinText.text = DataMannager.DataInstance.ReturnCoin(DataMannager.DataInstance.datalist.Coin);
        // Unlocks only the first level of the current type with Lock 0, in list order, then stops.
        for (int i = 0; i < DataMannager.DataInstance.datalist.LevelDataList.Count; i++)
        {
            if (DataMannager.DataInstance.datalist.LevelDataList[i].Leveltype==type)
            {
                if (DataMannager.DataInstance.datalist.LevelDataList[i].Lock == 0)
                {
                    MainMannager.MainInstance.GameInstance.UnLock(1, DataMannager.DataInstance.datalist.LevelDataList[i].Id);
                    break;
                }
               
            }
        }
        // Rebuilds the same category to show the new lock and ad-button state, then saves the
        // deduction.
        RefreshLevelItem2(type);
        DataMannager.DataInstance.SetData();
    }
   
}
