using AndroidControl;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Win screen. It shows the level icon and reward and then moves to the next level.
/// </summary>
public class PsView : MonoBehaviour
{
    public Image image;

    public int coin;

    public Button backBtn;
    public Text cointext;

    bool isVideo;

    public Image images;
    bool isok;
    private void Start() {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Inint(int id) {
        // The result is that the screen shows while the overlay image fades out from full scale.
        PhotoFlash();
        // Looks the level up by Id, not by index. If no Id matches, coin keeps its previous value.
        for (int i = 0; i < DataMannager.DataInstance.datalist.LevelDataList.Count; i++) {
            if (DataMannager.DataInstance.datalist.LevelDataList[i].Id == id) {
                image.sprite = Resources.Load<Sprite>("Texture2D/level_icon/" + DataMannager.DataInstance.datalist.LevelDataList[i].icon);
                coin = DataMannager.DataInstance.datalist.LevelDataList[i].coin;
                break;
            }
        }
        backBtn.gameObject.SetActive(true);
        cointext.text = coin.ToString();

        // Saves here even though the coins are not yet added, and Click saves again before any
        // reward is added.
        DataMannager.DataInstance.SetData();
    }

    public void AdCoin() {
        // The coins are added after the save, so they persist only on a later SetData call.
        DataMannager.DataInstance.datalist.Coin += coin;
        Click();
        // isok is set by AdCoinClick, so a win that came through the video path skips one
        // interstitial and then the flag resets.
        if (!isok) {
            ControlsBase<AdControl>.Instance.ShowIntAd("level_win");
        }
        else {
            isok = false;
        }
        
    }

    public void PhotoFlash() {
        gameObject.SetActive(true);
        images.gameObject.SetActive(true);
        Color color = images.color;
       // A 0.01 s scale tween acts as a short delay before the 1 s alpha fade. Afterwards it is
       // hidden with scale 0 and its colour back, ready for the next call.
       images.transform.DOScale(Vector3.one, 0.01f).OnComplete(()=> {
            images.DOColor(Color.clear,1).OnComplete(()=> { 
                images.gameObject.SetActive(false);
                images.transform.localScale = Vector3.zero;
                images.color = color;
            });
        });
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void Click() {
        gameObject.SetActive(false);
        DataMannager.DataInstance.SetData();
        MainMannager.MainInstance.GameInstance.NextLevel();
    }

    public void AdCoinClick() {
        Click();
        isVideo = false;
        isok = true;
        // Triple reward, e.g. coin 50 gives 150. It is added and saved once the video is watched.
        ControlsBase<AdControl>.Instance.ShowRwAd("three_video",
            () => { DataMannager.DataInstance.datalist.Coin +=coin * 3; DataMannager.DataInstance.SetData(); },
            () => {  },
            () => {  });
    }
}
