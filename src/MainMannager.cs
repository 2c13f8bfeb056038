/*
 * Acts as the scene's singleton entry point: Awake stores the instance and caps the frame rate at
 * 60, and Start shows splash and banner ads, loads levels through GameInstance.AddLevel, shows
 * saved coins and applies the sound setting. Its button handlers hide the menu to start the game
 * or open the shop and settings panels. It also recolours the hand material, plays the cut sound
 * and sets volume on two audio sources.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MainMannager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static MainMannager MainInstance;

    /// <summary>
    /// 主游戏管理实例
    /// </summary>
    public GameManger GameInstance;

    /// <summary>
    ///  摄像机动画实例
    /// </summary>
    [Space(10)]
    public MainCameraTween MainCameraTweenInstance;

    /// <summary>
    ///  商店界面实例
    /// </summary>
    public ShopView shopViewInstance;

    public PsView psInstance;
    public DieView dieviewInstance;
    public ExitView exiteInstance;
    public SetView setviewInstance;

    public int Coin;

    public Text coinTxt;

    /// <summary>
    /// One image per hand colour; ChangeHandColor shows only the one at the chosen index.
    /// </summary>
    public Image[] iamges;

    public AudioSource Source;

    public AudioSource Source2;

    /// <summary>
    /// Mirrors the colour last applied to the hand material, starting white.
    /// </summary>
    public Color color;

    private void Awake() {
        // Set in Awake so other components can use MainInstance from their own Start methods.
        MainInstance = this;

        Application.targetFrameRate = 60;
    }

    private void Start() {
        color = Color.white;
        ControlsBase<AdControl>.Instance.ShowSplash();
        ControlsBase<AdControl>.Instance.ShowBanner();
        Inint();
        // ReadSet calls back into ShutMusic, so volumes follow the saved IsSound flag from the
        // start.
        setviewInstance.ReadSet();
    }

    private void Update() {
        // On Android the back button arrives as Escape, so it also opens the exit panel and an
        // interstitial.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            exiteInstance.Inint();
            ControlsBase<AdControl>.Instance.ShowIntAd("exit_game");
        }
    }

    public void Inint() {
        GameInstance.AddLevel();

        coinTxt.text = DataMannager.DataInstance.ReturnCoin(DataMannager.DataInstance.datalist.Coin);
    }

    public void ClickStartGame() {
        gameObject.SetActive(false);

        // The intro camera tween runs only when the game is not in its returned state;
        // GameInstance.Inint runs either way.
        if (!GameInstance.IsBack) {
            MainCameraTweenInstance.CameraStart();
        }
       
        GameInstance.Inint();
    }

    public void Showself() {
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
       

        coinTxt.text = DataMannager.DataInstance.ReturnCoin(DataMannager.DataInstance.datalist.Coin);
    }

    public void ShowLevelPanel() {
        shopViewInstance.Inint();
    }

    public void ShowSetPanel() {
        setviewInstance.Inint();
    }

    /// <summary>
    /// An index outside 0 to 2 hides every image and leaves the hand colour unchanged.
    /// </summary>
    public void ChangeHandColor(int index) {
        for (int i = 0; i < iamges.Length; i++) {
            if (i == index) {
                iamges[i].gameObject.SetActive(true);
            }else {
                iamges[i].gameObject.SetActive(false);
            }
        }

        switch (index) {
            case 0:
                // sharedMaterial is edited, so every renderer using that material changes; case 1
                // gives red 253/255, about 0.992.
                GameInstance.handObj.transform.Find("hand").GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.color = Color.white;
                color = Color.white;
                break;
            case 1:
                GameInstance.handObj.transform.Find("hand").GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.color = new Color(253 / 255f, 250 / 255f, 216 / 255f);
                color = new Color(253 / 255f, 250 / 255f, 216 / 255f);
                break;
            case 2:
                GameInstance.handObj.transform.Find("hand").GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.color = new Color(181 / 255f, 168 / 255f, 168 / 255f);
                color = new Color(181 / 255f, 168 / 255f, 168 / 255f);
                break;
        }
    }

    public void PlayAudio() {
        // Stopping first cuts the earlier clip so rapid cuts do not stack.
        if (Source.isPlaying) {
            Source.Stop();
        }

        AudioClip audioClip =Resources.Load<AudioClip>("Audio/cut_02");
        Source.PlayOneShot(audioClip);
    }

    /// <summary>
    /// isopen == true means sound ON (volume 1); false mutes both sources.
    /// </summary>
    public void ShutMusic(bool isopen) {
        if (isopen) {
            Source.volume = 1;
            Source2.volume = 1;
        }
        else {
            Source.volume = 0;
            Source2.volume = 0;
        }
        
    }
}
