using AndroidControl;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fail screen. Leaving it returns to the game and shows an interstitial.
/// </summary>
public class DieView : MonoBehaviour
{

    void Start()
    {
        
    }

    /// <summary>
    /// 调出界面
    /// </summary>
    public void Inint() {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    public void ReverClick() {
        gameObject.SetActive(false);
        MainMannager.MainInstance.GameInstance.Rerver();
        ControlsBase<AdControl>.Instance.ShowIntAd("level_fail");

    }

    /// <summary>
    /// 看视频
    /// </summary>
    public void ShutPanel() {
        gameObject.SetActive(false);
        // A watched video restarts the level through Rerver, as the revive button does.
        ControlsBase<AdControl>.Instance.ShowRwAd("level_fail_video",
            () => { gameObject.SetActive(false); MainMannager.MainInstance.GameInstance.Rerver(); },
            () => {  },
            () => { gameObject.SetActive(false);}
        );

    }
}
