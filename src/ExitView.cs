/*
 * Shows an exit panel; its exit button calls the ad control's ExitGame, and its close button only
 * hides it.
 */
using AndroidControl;
using UnityEngine;

public class ExitView : MonoBehaviour
{
    public void Inint() {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitClick() {
            ControlsBase<AdControl>.Instance.ExitGame();
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void ShutPanelClick() {
        gameObject.SetActive(false);
    }

}
