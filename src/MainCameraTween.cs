/*
 * Moves the main camera between the menu view and close-ups of five fingers with DOTween moves and
 * field-of-view tweens, then plays the matching hand animation. IsMove2 is set while a tween chain
 * runs, and FixedUpdate mirrors it onto MaskPanel until the chain's last callback clears it.
 * IsBack makes FixedUpdate widen the view back toward 60 after BackMain. The hand object and its
 * Animator are reached through MainMannager.MainInstance.GameInstance, so that singleton must be
 * set before any camera call.
 */
using UnityEngine;
using DG.Tweening;
using Object = UnityEngine.Object;

public class MainCameraTween : MonoBehaviour
{
    /// <summary>
    /// 摄像机
    /// </summary>
    public Transform MainCamrear;

    /// <summary>
    /// 摄像机坐标
    /// </summary>
    Vector3 camrearPos;
    
    /// <summary>
    /// 是否移动
    /// </summary>
    bool IsMove;

    /// <summary>
    /// 是否归回主界面
    /// </summary>
    public bool IsBack;

    /// <summary>
    /// Holds the finger index last passed to FigerMove.
    /// </summary>
    int num;

    /// <summary>
    /// Active only while IsMove2 is true, that is while a camera tween chain is in progress.
    /// </summary>
    public Transform MaskPanel;
    bool IsMove2;

    private void Start() {
        Inint();
        FindT();
        // Read after FindT, so it holds the position of the object named MainCamera, not any
        // Inspector value.
        camrearPos = MainCamrear.position;
    }

    /// <summary>
    /// Runs at the physics rate, so each 1.5 degree step happens once per fixed step.
    /// </summary>
    private void FixedUpdate() {
        if (IsMove) {
            if (MainCamrear.GetComponent<Camera>().fieldOfView > 20) {
                MainCamrear.GetComponent<Camera>().fieldOfView -= 1.5f;
            }
            else {
                IsMove = false;
            }
        }

        // From 20 the view widens 20, 21.5, and so on up to 59, then 60.5, so it ends 0.5 past 60
        // before IsBack clears.
        if (IsBack) {
            if (MainCamrear.GetComponent<Camera>().fieldOfView < 60) {
                MainCamrear.GetComponent<Camera>().fieldOfView += 1.5f;
            }
            else {
                IsBack = false;
            }
        }

        // The mask is only toggled when its state differs, so SetActive is not called every step.
        if (IsMove2) {
            if (!MaskPanel.gameObject.activeSelf) {
                MaskPanel.gameObject.SetActive(true);
            }
        }
        else {
            if (MaskPanel.gameObject.activeSelf) {
                MaskPanel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Inint() {
        
    }

    /// <summary>
    /// 绑定变量
    /// </summary>
    void FindT() {
        // GameObject.Find returns null when no active object has this name, and reading transform
        // then throws.
        MainCamrear = GameObject.Find("MainCamera").transform;
    }

    /// <summary>
    /// 摄像机动画
    /// </summary>
    public void CameraStart() {
        // Starts the chain from 60 degrees and zero rotation. The zoom to 20 and FigerMove(0)
        // follow the second move's completion.
        IsMove2 = true;
        MainCamrear.GetComponent<Camera>().fieldOfView = 60;
        // Both moves start at once on the same transform; only the 0.3 s one chains the rest.
        MainCamrear.DOMove(new Vector3(0, 1, -10),0.2f);
        MainCamrear.DOMove(new Vector3(-0.06f, 0.99f,-10), 0.3f).OnComplete(() => {
            MainCamrear.GetComponent<Camera>().DOFieldOfView(20, 1).OnComplete(()=> {
                FigerMove(0);
                IsMove2 = false;
            });
        });
        MainCamrear.eulerAngles = Vector3.zero;
        // The same 180 degree Y rotation that BackMain restores.
        MainMannager.MainInstance.GameInstance.handObj.transform.eulerAngles = new Vector3(0, 180, 0);
        
    }

    /// <summary>
    /// 移动
    /// </summary>
    public void CameraMove(int index) {
        IsMove2 = true;
        FigerRest(index);

        float f = 35;
        if (index == 4) {
            f = 17;
        }

        MainCamrear.GetComponent<Camera>().DOFieldOfView(f,1);

        // This centre move and the per-index move below both start now; the per-index one's
        // completion drives the finger step.
        MainCamrear.DOMove(new Vector3(0, 1, -10), 1);

        switch (index) {
            case 0:
                MainCamrear.DOMove(new Vector3(-0.06f, 0.99f, -10), 1).OnComplete(() => {
                    MainCamrear.GetComponent<Camera>().DOFieldOfView(20, 1).OnComplete(()=> {
                        FigerMove(index);
                        IsMove2 = false;
                    });
                });
                break;
            case 1:
                MainCamrear.DOMove(new Vector3(-0.034f, 1.010f, -10f), 1).OnComplete(() => {
                    MainCamrear.GetComponent<Camera>().DOFieldOfView(20, 1).OnComplete(() => {
                        FigerMove(index);
                        IsMove2 = false;
                    });
                });
                break;
            case 2:
                MainCamrear.DOMove(new Vector3(0, 1.04f, -10f), 1).OnComplete(() => {
                    MainCamrear.GetComponent<Camera>().DOFieldOfView(20, 1).OnComplete(() => {
                        FigerMove(index);
                        IsMove2 = false;
                    });
                });
                break;
            case 3:
                MainCamrear.DOMove(new Vector3(0.045f, 1.04f, -10f), 1).OnComplete(() => {
                    MainCamrear.GetComponent<Camera>().DOFieldOfView(20, 1).OnComplete(() => {
                        FigerMove(index);
                        IsMove2 = false;
                    });
                });
                break;
            case 4:
                MainCamrear.DOMove(new Vector3(0.075f, 0.89f, -10f), 1).OnComplete(() => {
                    FigerMove(index);
                    IsMove2 = false;
                });
                break;
        }

       
    }


    /// <summary>
    /// The index is not used; the hand always goes to the Animator state Ide.
    /// </summary>
    public void FigerRest(int index) {
        MainMannager.MainInstance.GameInstance.handObj.
            GetComponent<Animator>().Play("Ide");
    }

    /// <summary>
    /// Indices 0 to 3 each play one Animator state. Index 4 also rotates the hand, hides its fourth
    /// child and, when the rotation ends, calls ChangeLight(false) if handitem.index is 4 or more.
    /// Every index then calls clickgame.
    /// </summary>
    public void FigerMove(int index) {
        num = index;
        switch (index) {
            case 0:
                MainMannager.MainInstance.GameInstance.handObj.GetComponent<Animator>().Play("xiao");
                break;
            case 1:
                MainMannager.MainInstance.GameInstance.handObj.GetComponent<Animator>().Play("wu");
                break;
            case 2:
                MainMannager.MainInstance.GameInstance.handObj.GetComponent<Animator>().Play("zhong");
                break;
            case 3:
                MainMannager.MainInstance.GameInstance.handObj.GetComponent<Animator>().Play("shi");
                break;
            case 4:
                MainMannager.MainInstance.GameInstance.handObj.transform.DORotate(new Vector3(0.001f, 201.084f, 26.339f), 0.3f).OnComplete(() => {
                    if (MainMannager.MainInstance.GameInstance.handitem.index >= 4) {
                        MainMannager.MainInstance.GameInstance.ChangeLight(false);
                    }
                });
                // BackMain turns this fourth child back on.
                MainMannager.MainInstance.GameInstance.handObj.transform.GetChild(3).gameObject.SetActive(false);
                MainMannager.MainInstance.GameInstance.handObj.GetComponent<Animator>().Play("da");
                break;
        }
        MainMannager.MainInstance.GameInstance.handObj.GetComponent<HandItme>().clickgame();
    }

    public void BigReset() {
    }

    /// <summary>
    /// 返回主界面
    /// </summary>
    public void BackMain() {
        IsMove2 = true;
        IsBack = true;
        MainMannager.MainInstance.GameInstance.handObj.transform.DORotate(new Vector3(0, 180, 0), 0.1f).OnComplete(()=> {
            MainCamrear.DOMove(new Vector3(0, 1, -10), 1).OnComplete(() => {
                IsMove2 = false;
            });
        });
        MainMannager.MainInstance.GameInstance.handObj.transform.GetChild(3).gameObject.SetActive(true);
        MainMannager.MainInstance.Showself();
        FigerRest(1);
    }
}
