/*
 * Runs the gameplay screen. Dragging moves a spawned tool object, and every drag step casts a ray
 * forward from the tool's tip to react to what it hits: it knocks loose "Naill" objects, costs
 * durability when the remover touches the hand, or erases a disc of pixels from the hit object's
 * texture. Erased texel positions collect in ve2list, and once they cover at least 28% of the
 * texture, the HandItme on handObj is asked to judge the pattern finished. The level-loading
 * methods instantiate a hand model chosen from DataMannager's level list and set handObj,
 * LevelIndex and handitem, which the other methods then share. ClickChange, NextLevel, Rerver and
 * the AddLevel overloads reset the erase state (ve2list, lTexture, OverFiger) when moving between
 * patterns or levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using Random = UnityEngine.Random;


public class GameManger : MonoBehaviour,IPointerEnterHandler,IDragHandler,IBeginDragHandler
{

    /// <summary>
    /// Brush radius in texels for Draw. The loops cover offsets from -radiu to radiu-1, so a radius
    /// of 0 erases nothing.
    /// </summary>
    public int radiu;
    [Space(10)]
    public Dictionary<Vector2,int> ve2list=new Dictionary<Vector2, int>();
    /// <summary>
    /// Pixel colours copied by SaveTextureColor from the texture HandItme returns, keyed by (x, y).
    /// </summary>
    public Dictionary<Vector2, Color> colorlist=new Dictionary<Vector2, Color>();
    [Space(10)] 
    public Texture2D lTexture;
    [Space(10)] 
    public Texture2D lTexture2;
    [Space(10)] 
    public bool OverFiger = true;
    [Space(10)] 
    public GameObject handObj;

    [Space(10)]
    public int index;
    public Color[] colr = new Color[5];

    public Transform Tools;//橙黄色工具
    [Space(10)]
    public Transform[] PaoPao;//道具圈
    [Space(10)]
    public int LevelIndex;
    [Space(10)]
    public Button BackBtn;
    public Button ChangeToolBtn;
    public Button NextFigerBtn;
    public Button PsBtn;//破解按钮
    [Space(10)]
    public Text LevelNumTxt;
    [Space(10)]
    public Image PaoPaoSprite;
    public GameObject buesh;
    private Vector3 mouseDown;
    public ToolsType toolstype = ToolsType.Remover;
    /// <summary>
    /// Durability lost by remover hits. Starting at 10, ten hits bring it to 0, and the eleventh
    /// resets it to 20 and opens the die view.
    /// </summary>
    private int hp = 10;//耐久度
    private bool IsBrush = false;
    private bool IsPaint = false;
    private bool IsDrag = false;
    public bool IsBack = false;
    private Vector2 pixelUV;
    public Image[] Topimages;
    Vector3 previousPosition = new Vector3(10000,10000,0);

    private void Start()
    {
        
    }

    RaycastHit lHit;
    RaycastHit lHit2;
    public HandItme handitem;
    Vector3 rayPos;
    void Update()
    {

        // Escape opens the exit view and requests an interstitial ad with the "exit_game" label.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainMannager.MainInstance.exiteInstance.Inint();
            ControlsBase<AdControl>.Instance.ShowIntAd("exit_game");
        }
    }





    public void Down()
    {
    }


    



    public void OnPointerEnter(PointerEventData eventData)
    {

    }


    public void OnBeginDrag(PointerEventData eventData)
    {

        // Start point for OnDrag, which turns mouse movement into incremental deltas.
        mouseDown = eventData.position;
    }

    public void OnDrag(PointerEventData data)
    {
        // Frame delta scaled by deltaTime and 0.0035. For example, a 100-pixel move in a 0.016 s
        // frame shifts the tool by 100 × 0.016 × 0.0035 = 0.0056 world units.
        Vector3 lDir = Input.mousePosition - mouseDown;
        buesh.transform.position += (lDir* Time.deltaTime)*0.0035f;
        // Store the current position so the next OnDrag measures only the new movement.
        mouseDown = Input.mousePosition;
        // Aim the tool at the point that HandItme's index currently selects in its point array.
        buesh.transform.LookAt(handObj.GetComponent<HandItme>().point[handObj.GetComponent<HandItme>().index].position);
        UseTool();

    }

    void UseTool()
    {
        IsDrag = true;
        // The ray starts at the tool's first grandchild and runs along world +Z for up to 50
        // units. With no hit, nothing below runs.
        if (Physics.Raycast(buesh.transform.GetChild(0).GetChild(0).position, Vector3.forward,out lHit, 50))
        {
            /*滑动的小球*/
            if (lHit.transform.tag == "Naill")
            {
                MainMannager.MainInstance.PlayAudio();
                // For HandItme index values below 4 the object's local z is set to 0.02. Otherwise
                // it keeps its current z.
                float lfloat = 0;
                if (handitem.index < 4)
                {
                    lfloat = 0.02f;
                }
                else
                {
                    lfloat = lHit.transform.localPosition.z;
                } 
                lHit.transform.localPosition = new Vector3(lHit.transform.localPosition.x,lHit.transform.localPosition.y , lfloat);
                // Turning on physics and clearing the tag stops later drags from matching this
                // object again.
                lHit.transform.GetComponent<Rigidbody>().isKinematic = false;
                lHit.transform.tag = "Untagged";
                handObj.GetComponent<HandItme>().ChangeTools2();
                // Returning here skips the win check below.
                return;
            }
            /*自身耐久减少*/
            else if (lHit.transform.tag == "Hand"&&toolstype==ToolsType.Remover||lHit.transform.tag == "NaillObj"&&toolstype==ToolsType.Remover)
            {
                // && binds tighter than ||, so this branch takes any remover hit on "Hand" or
                // "NaillObj". The erase branch below is therefore reached for "NaillObj" hits only
                // when the tool is not the remover.
                if (hp>0)
                {
                    hp--;
                    // Short dip to y 0.87 and back to 0.88, 0.3 s each way, as hit feedback.
                    handObj.transform.DOMoveY(0.87f, 0.3f).OnComplete(() => { handObj.transform.DOMoveY(0.88f, 0.3f); });
                }
                else
                {
                    // Durability is refilled before the die view is shown.
                    hp = 20;
                    MainMannager.MainInstance.dieviewInstance.Inint();
                }
                return;
            }
            /*除去小球擦除*/
            else if (handObj.GetComponent<HandItme>().NaillNum <= 0 &&lHit.transform.tag == "NaillObj")
            {
                // Erasing also needs HandItme.NaillNum to be zero or less. The texture comes from
                // the shared material's "_NewTex" property.
                if (lTexture==null)
                {
                    lTexture=(Texture2D)lHit.transform.GetComponent<MeshRenderer>().sharedMaterial.GetTexture("_NewTex");
                }
                // Scale the hit UV from the 0 to 1 range to texel units. UV (0.5, 0.25) on a
                // 512×256 texture becomes (256, 64).
                pixelUV = lHit.textureCoord;
                pixelUV.x *= lTexture.width;
                pixelUV.y *= lTexture.height;
                Draw(pixelUV);
            }
            /*判断图案胜利*/
            if (lTexture!=null)
            {
                // Erased share of all texels. A 256×256 texture (65536 texels) needs 18351 erased
                // entries to reach 0.28.
                if ((float) ve2list.Count / (lTexture.width * lTexture.height) >= 0.28f && OverFiger == true)
                {
                    handObj.GetComponent<HandItme>().JudgeIsOver();
                    // Close the latch so later hits do not call JudgeIsOver again.
                    OverFiger = false;
                }
            }
        }
    }


    /// <summary>
    /// Coroutine that fills colorlist once. If any entry exists it stops at once; otherwise it
    /// copies every texel column by column within a single frame and then yields one frame.
    /// </summary>
    public IEnumerator SaveTextureColor()
    {
        lTexture2=(Texture2D)handObj.GetComponent<HandItme>().ReturnTexture();
        if (colorlist.Count>=1)
        {
            yield break;
        }
        for (var j = 0; j < lTexture2.width; j++)
        {
            for (var i = 0; i < lTexture2.height; i++)
            {                    
                if (colorlist.ContainsKey(new Vector2(j,i))==false)
                {
                    colorlist.Add(new Vector2(j,i),lTexture2.GetPixel(j,i));
                }
            }
        }
        yield return null;
    }


    public void PointerExit()
    {

        // IsDraw(false) swaps the brush head's visible children and leaves other tools alone.
        IsDraw(false);
    }


    /*初始化*/
    public void Inint()
    {
        // After BackMainClick has set IsBack, only the camera returns to the current pattern.
        // Otherwise HandItme.clickgame runs and the UI is set up.
        transform.gameObject.SetActive(true);
        if (IsBack==true)
        {
            MainMannager.MainInstance.MainCameraTweenInstance.CameraMove(handObj.GetComponent<HandItme>().index);
            IsBack = false;
        }
        else
        {
            handObj.GetComponent<HandItme>().clickgame();
            SetUi();
        }
    }

    void SetUi()
    {
        // LevelIndex is zero-based and shown one-based, so 0 displays "LEVEL 1".
        LevelNumTxt.text = "LEVEL "+(LevelIndex+1);
        ChangeToolBtn.onClick.AddListener(ChangeToolsClick);
        ChangePaoPaoSprite(handObj.GetComponent<HandItme>().index);
        NextFigerBtn.onClick.AddListener(ClickChange);
    }

    /*切换图案*/
    public void ClickChange()
    {
        // Overwrite every texel of lTexture with transparent and upload it with Apply. lTexture
        // must be set when this runs.
        Color[] colors = new Color[lTexture.GetPixels().Length];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = Color.clear;
        }
        lTexture.SetPixels(colors);
        lTexture.Apply();
        handObj.GetComponent<HandItme>().resetNum();
        // The index is captured before the increment so the ad label below names the pattern just
        // finished.
        int indexnow = handObj.GetComponent<HandItme>().index;
        handObj.GetComponent<HandItme>().index++;
        handObj.GetComponent<HandItme>().num = 0;
        OverFiger = true;
        MainMannager.MainInstance.MainCameraTweenInstance.CameraMove(handObj.GetComponent<HandItme>().index);
        toolstype = ToolsType.ZJQ;
        // The tool is destroyed here, and SpawnTool creates the next one.
        Destroy(buesh);
        ve2list.Clear();
        ChangePaoPaoSprite(handObj.GetComponent<HandItme>().index);
        ResetPaoPao();
        // Show the ring slots for the new pattern's Figer entries.
        ShowPaoPao(DataMannager.DataInstance.LevelDataList[LevelIndex].list[handObj.GetComponent<HandItme>().index].Figer);
        NextFigerBtn.gameObject.SetActive(false);
        ChangeImagesTop(-1);
        // Null forces UseTool to fetch the next pattern's texture on its next hit.
        lTexture = null;
        string str = string.Empty;
        // Indices 0 to 3 map to ad labels; any other value leaves str as string.Empty.
        switch (indexnow)
        {
            case 0:
                str = "level_one";
                break;
            case 1:
                str = "level_two";
                break;
            case 2:
                str = "level_three";
                break;
            case 3:
                str = "level_four";
                break;
            
        }
        ControlsBase<AdControl>.Instance.ShowIntAd(str);
    }
    /*改变图案示例*/
    public void ChangePaoPaoSprite(int index)
    {
        // The sprite name is read from list2 at index and then from that entry's Sample array at
        // the same index.
        PaoPaoSprite.sprite = Resources.Load<Sprite>("Texture2D/SAMPLE/" + DataMannager.DataInstance.LevelDataList[LevelIndex].list2[index].Sample[index]);
    }

    public void ShowPaoPao(string[] pp)
    {
        // pp needs at least three entries. Entries 1 and 2 toggle slots 2 and 3, and slots 0 and 1
        // are not touched.
        if (string.IsNullOrEmpty(pp[1])==true)
        {
            PaoPao[2].gameObject.SetActive(false);
        }
        else
        {
            PaoPao[2].gameObject.SetActive(true);
        }

        if (string.IsNullOrEmpty(pp[2])==true)
        {
            PaoPao[3].gameObject.SetActive(false);

        }
        else
        {
            PaoPao[3].gameObject.SetActive(true);
        }
    }
    public void RoundPaoPao()
    {
        // Each index turns Tools a further -30° and enlarges its own slot to 0.6 while the others
        // shrink to 0.3. Values outside 0 to 3 change nothing.
        if (index==0)
        {
            Tools.DOLocalRotate(Vector3.zero, 0.3f);//改变视觉
            PaoPao[0].localScale = new Vector3(0.6f, 0.6f, 0.6f);
            PaoPao[1].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[2].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[3].localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }
        else if (index==1)
        {
            Tools.DOLocalRotate(new Vector3(0,0,-30), 0.3f);//改变视觉
            PaoPao[0].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[1].localScale = new Vector3(0.6f, 0.6f, 0.6f);
            PaoPao[2].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[3].localScale = new Vector3(0.3f, 0.3f, 0.3f);        
        }
        else if (index==2)
        {
            Tools.DOLocalRotate(new Vector3(0,0,-60), 0.3f);//改变视觉
            PaoPao[0].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[1].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[2].localScale = new Vector3(0.6f, 0.6f, 0.6f);
            PaoPao[3].localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }
        else if (index==3)
        {
            Tools.DOLocalRotate(new Vector3(0,0,-90), 0.3f);//改变视觉
            PaoPao[0].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[1].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[2].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            PaoPao[3].localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
    }

    public void ResetPaoPao()
    {
        // Select the first slot and apply its rotation and scales.
        index = 0;
        RoundPaoPao();
    }

    /*改变工具*/
    public void ChangeToolsClick()
    {
        // The button is hidden through MainMannager's GameInstance reference before the click is
        // passed to HandItme.
        MainMannager.MainInstance.GameInstance.ChangeToolBtn.gameObject.SetActive(false);
        handObj.GetComponent<HandItme>().ChangeToolsClick();
    }

    /*破解关卡*/
    public void PsBtnClick()
    {
        PsBtn.gameObject.SetActive(false);
        // The view is opened for the current LevelIndex after its button is hidden.
        MainMannager.MainInstance.psInstance.Inint(LevelIndex);
    }

    /*下一关*/
    public void NextLevel()
    {
        toolstype = ToolsType.ZJQ;
        OverFiger = true;
        // The old hand is destroyed before AddLevel assigns a new handObj.
        Destroy(handObj);
        ChangeLight(true);
        AddLevel();
        MainMannager.MainInstance.MainCameraTweenInstance.CameraStart();
        LevelNumTxt.text = "LEVEL "+(LevelIndex+1);
        index = 0;
        if (NextFigerBtn.gameObject.activeSelf==true)
        {
            NextFigerBtn.gameObject.SetActive(false);
        }

        // State 0 shows only the first top image.
        ChangeImagesTop(0);
        lTexture = null;
    }

    public void Draw(Vector2 pos)
    {
        // Offsets run from -radiu to radiu-1 and are kept when x²+y² ≤ radiu². With radiu 2, 16
        // offsets are tested and 11 are kept.
        for(int x = 0-radiu; x <radiu; x++)
        {
            for(int y = 0-radiu; y < radiu; y++)
            {
                float num=x*x+y*y;
                int iPosXtemp = (int)pos.x-y;
                int iPosYtemp = (int)pos.y-x;
                if (num<=radiu*radiu)
                {
                    // Texels that are already transparent are skipped, and the dictionary check
                    // stops repeat entries, so scrubbing the same spot does not inflate progress.
                    if (lTexture.GetPixel(iPosXtemp,iPosYtemp).a!=0)
                    {
                        lTexture.SetPixel(iPosXtemp,iPosYtemp,Color.clear);
                        if (ve2list.ContainsKey(new Vector2(iPosXtemp,iPosYtemp))==false)
                        {
                            ve2list.Add(new Vector2(iPosXtemp,iPosYtemp),1);
                        }
                    }
                }
            }
        }
        // One Apply after the loop uploads all changed texels at once.
        lTexture.Apply();
    }

    /*添加关卡*/
    public void AddLevel()
    {
        lTexture = null;//取消被破坏颜色
        MainMannager.MainInstance.GameInstance.ve2list.Clear();
        if (NextFigerBtn.gameObject.activeSelf==true)
        {
            NextFigerBtn.gameObject.SetActive(false);
        }
        if (ChangeToolBtn.gameObject.activeSelf==true)
        {
            ChangeToolBtn.gameObject.SetActive(false);
        }
        /*判断解锁*/
        bool isAllUnlocked = true;
        // Pick the first level in list order whose Lock is 0. Its FigerType chooses the hand
        // prefab, which is placed at a fixed position.
        for (int j = 0; j < DataMannager.DataInstance.datalist.LevelDataList.Count; j++)
        {
            if (DataMannager.DataInstance.datalist.LevelDataList[j].Lock==0)
            {
                string str = string.Empty;
                if (DataMannager.DataInstance.datalist.LevelDataList[j].type==FigerType.Edge)
                {
                    str = "Model/D/D1";
                }
                if (DataMannager.DataInstance.datalist.LevelDataList[j].type==FigerType.Rectangle)
                {
                    str = "Model/C/C1";
                }
                if (DataMannager.DataInstance.datalist.LevelDataList[j].type==FigerType.Circle)
                {
                    str = "Model/B/B1";
                }

                // A match clears the flag so the random fallback is skipped.
                isAllUnlocked = false;
                GameObject temp = Instantiate(Resources.Load<GameObject>(str));
                temp.transform.position=new Vector3(0.02f,0.88f,-9.63f);
                temp.transform.localScale = Vector3.one;
                temp.GetComponent<HandItme>().LevelId = DataMannager.DataInstance.datalist.LevelDataList[j].Id;
                temp.GetComponent<HandItme>().type = DataMannager.DataInstance.datalist.LevelDataList[j].Leveltype;
                this.handObj = temp;
                LevelIndex = DataMannager.DataInstance.datalist.LevelDataList[j].Id;
                handitem = temp.GetComponent<HandItme>();
                break;
            }
        }

        /*没有关卡出现随机关*/
        if (isAllUnlocked==true)
        {
            // Integer Random.Range excludes its upper bound, so Ids run from 0 to Count-1. If no
            // level has the drawn Id, handObj stays unchanged.
            int randomId = Random.Range(0, DataMannager.DataInstance.datalist.LevelDataList.Count);
            for (int j = 0; j < DataMannager.DataInstance.datalist.LevelDataList.Count; j++)
            {
                if (DataMannager.DataInstance.datalist.LevelDataList[j].Id == randomId)
                {
                    string str = string.Empty;
                    if (DataMannager.DataInstance.datalist.LevelDataList[j].type==FigerType.Edge)
                    {
                        str = "Model/D/D1";
                    }
                    if (DataMannager.DataInstance.datalist.LevelDataList[j].type==FigerType.Rectangle)
                    {
                        str = "Model/C/C1";
                    }
                    if (DataMannager.DataInstance.datalist.LevelDataList[j].type==FigerType.Circle)
                    {
                        str = "Model/B/B1";
                    }
                    GameObject temp = Instantiate(Resources.Load<GameObject>(str));
                    temp.transform.position=new Vector3(0.02f,0.88f,-9.63f);
                    temp.transform.localScale = Vector3.one;
                    temp.GetComponent<HandItme>().LevelId = DataMannager.DataInstance.datalist.LevelDataList[j].Id;
                    temp.GetComponent<HandItme>().type = DataMannager.DataInstance.datalist.LevelDataList[j].Leveltype;
                    this.handObj = temp;
                    LevelIndex = DataMannager.DataInstance.datalist.LevelDataList[j].Id;
                    handitem = temp.GetComponent<HandItme>();
                    break;
                }
            }
        }

        // Refresh the label and tint the new hand. Both read the LevelIndex and handObj chosen
        // above.
        LevelNumTxt.text = "LEVEL "+(LevelIndex+1);
        ChangeHandColor();
    }

    public void AddLevel(int id)
    {
        // Tear down the current hand and erase state before loading the requested level.
        Destroy(handObj);
        ChangeImagesTop(0);
        MainMannager.MainInstance.GameInstance.ve2list.Clear();
        lTexture = null;//取消被破坏颜色
        OverFiger = true;
        if (NextFigerBtn.gameObject.activeSelf==true)
        {
            NextFigerBtn.gameObject.SetActive(false);
        }
        if (ChangeToolBtn.gameObject.activeSelf==true)
        {
            ChangeToolBtn.gameObject.SetActive(false);
        }

        if (PsBtn.gameObject.activeSelf==true)
        {
            PsBtn.gameObject.SetActive(false);
        }
        for (int i = 0; i < DataMannager.DataInstance.datalist.LevelDataList.Count; i++)
        {
            // A level is loaded here only when its Id equals id and its Lock is 1. If none
            // matches, no hand is created and LevelIndex keeps its value.
            if (DataMannager.DataInstance.datalist.LevelDataList[i].Id==id&&DataMannager.DataInstance.datalist.LevelDataList[i].Lock==1)
            {

                string str = string.Empty;
                if (DataMannager.DataInstance.datalist.LevelDataList[i].type==FigerType.Edge)
                {
                    str = "Model/D/D1";
                }
                if (DataMannager.DataInstance.datalist.LevelDataList[i].type==FigerType.Rectangle)
                {
                    str = "Model/C/C1";
                }
                if (DataMannager.DataInstance.datalist.LevelDataList[i].type==FigerType.Circle)
                {
                    str = "Model/B/B1";
                }
                GameObject temp = Instantiate(Resources.Load<GameObject>(str));
                temp.transform.position=new Vector3(0.02f,0.88f,-9.63f);
                temp.transform.localScale = Vector3.one;
                temp.GetComponent<HandItme>().LevelId = DataMannager.DataInstance.datalist.LevelDataList[i].Id;
      
                temp.GetComponent<HandItme>().type = DataMannager.DataInstance.datalist.LevelDataList[i].Leveltype;

                this.handObj = temp;
                LevelIndex = DataMannager.DataInstance.datalist.LevelDataList[i].Id;
                handitem = temp.GetComponent<HandItme>();
                break;
            }
        }
        
        LevelNumTxt.text = "LEVEL "+(LevelIndex+1);
        // Hide the shop and start play through MainMannager.
        LevelPanelToGame();
        ChangeHandColor();
    }
    public void LevelPanelToGame()
    {
        toolstype = ToolsType.ZJQ;
        MainMannager.MainInstance.shopViewInstance.gameObject.SetActive(false);
        MainMannager.MainInstance.ClickStartGame();
    }
    
    public void UnLock(int type,int id)
    {
        // Set Lock to 1 on the first level with a matching Id. SetData runs afterwards whether or
        // not one matched. The type parameter is not read.
        for (int i = 0; i < DataMannager.DataInstance.datalist.LevelDataList.Count; i++)
        {
            if (id==DataMannager.DataInstance.datalist.LevelDataList[i].Id)
            {
                DataMannager.DataInstance.datalist.LevelDataList[i].Lock = 1;
                break;
            }
        }
        DataMannager.DataInstance.SetData();
    }

    public void SpawnTool(Vector3 pos)
    {

        // Any previous tool is destroyed before a new one is made for the current toolstype.
        Destroy(buesh);
        if (toolstype==ToolsType.ZJQ)
        {
            buesh=Instantiate(Resources.Load<GameObject>("Model/ZJQ"));
            // The ZJQ tool is tilted 70° around X.
            buesh.transform.eulerAngles = new Vector3(70,0,0);
        }
        else if (toolstype==ToolsType.Brush)
        {
            buesh=Instantiate(Resources.Load<GameObject>("Model/Brush"));
            // Assigning through sharedMaterial changes the material asset, so every renderer that
            // uses it shows the pattern texture.
            buesh.transform.GetChild(0).GetChild(2).GetComponent<MeshRenderer>().sharedMaterial.mainTexture =
                handObj.GetComponent<HandItme>().ReturnTexture();
            buesh.transform.GetChild(0).GetChild(3).GetComponent<MeshRenderer>().sharedMaterial.mainTexture =
                handObj.GetComponent<HandItme>().ReturnTexture();
        }
        else if (toolstype==ToolsType.Paint)
        {
            buesh=Instantiate(Resources.Load<GameObject>("Model/Paint"));
            buesh.transform.GetChild(0).GetChild(2).GetComponent<MeshRenderer>().sharedMaterial.mainTexture =
                handObj.GetComponent<HandItme>().ReturnTexture();
        }else if (toolstype==ToolsType.Paint2)
        {
            buesh=Instantiate(Resources.Load<GameObject>("Model/Paint"));
            buesh.transform.GetChild(0).GetChild(2).GetComponent<MeshRenderer>().sharedMaterial.mainTexture =
                handObj.GetComponent<HandItme>().ReturnTexture();
        }
        // Place whichever tool was created at the given position.
        buesh.transform.position=pos;
    }

    public void ShowToolHead(bool OK)
    {
        // Children 2 and 3 under the tool's first child are always shown opposite to each other.
        buesh.transform.GetChild(0).GetChild(2).gameObject.SetActive(OK);
        buesh.transform.GetChild(0).GetChild(3).gameObject.SetActive(!OK);
    }

    public void  BackMainClick()
    {
        // IsBack makes the next Inint move the camera back instead of rerunning clickgame and
        // SetUi.
        IsBack = true;
        this.transform.gameObject.SetActive(false);
        MainMannager.MainInstance.MainCameraTweenInstance.BackMain();
        Destroy(buesh);
        ChangeLight(true);
        ControlsBase<AdControl>.Instance.ShowIntAd("level_home");
    }


    public void IsDraw(bool ok)
    {
        // This only has an effect when the current tool is the brush.
        if (toolstype==ToolsType.Brush)
        {
            buesh.transform.GetChild(0).GetChild(2).gameObject.SetActive(ok);
            buesh.transform.GetChild(0).GetChild(3).gameObject.SetActive(!ok);
        }
    }

    public void AdUnLock()
    {
        // The level is unlocked before NextLevel, so the Lock==0 scan in AddLevel passes over it.
        // Its coin reward is added and saved.
        UnLock(1,LevelIndex);
        for (int i = 0; i < DataMannager.DataInstance.datalist.LevelDataList.Count; i++)
        {
            if (DataMannager.DataInstance.datalist.LevelDataList[i].Id==LevelIndex)
            {
                DataMannager.DataInstance.datalist.Coin += DataMannager.DataInstance.datalist.LevelDataList[i].coin;
                DataMannager.DataInstance.SetData();
                break;
            }
        }
        NextLevel();
        // Request a rewarded ad with empty callbacks.
        ControlsBase<AdControl>.Instance.ShowRwAd("jump_video", () => { }, () => { }, () => { });
    }

    void ChangeHandColor()
    {
        // Through sharedMaterial, the colour from MainMannager applies to every renderer that
        // shares the hand's material.
        handObj.transform.Find("hand").GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.color =
            MainMannager.MainInstance.color;
    }

    public void Rerver()
    {
        // Rebuild the level from scratch. AddLevel again loads the first level whose Lock is 0,
        // and the camera and ring follow the new hand's index.
        Destroy(buesh);
        Destroy(handObj);
        toolstype = ToolsType.ZJQ;
        AddLevel();
        MainMannager.MainInstance.MainCameraTweenInstance.CameraMove(handObj.GetComponent<HandItme>().index);
        index = 0;
        RoundPaoPao();
        ChangeLight(true);
        ChangePaoPaoSprite(handObj.GetComponent<HandItme>().index);
    }

    public void Aging()
    {
        // Close the die view.
        MainMannager.MainInstance.dieviewInstance.ShutPanel();
    }

    public void ChangeImagesTop(int state)
    {
        // 0 shows the first image only. Any other value shows the image matching HandItme's index,
        // for example after ClickChange passes -1.
        if (state==0)
        {
            for (int i = 0; i < Topimages.Length; i++)
            {
                if (i==0)
                {
                    Topimages[i].gameObject.SetActive(true);
                }
                else
                {
                    Topimages[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < Topimages.Length; i++)
            {
                if (handObj.GetComponent<HandItme>().index==i)
                {
                    Topimages[i].gameObject.SetActive(true);
                }
                else
                {
                    Topimages[i].gameObject.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// ChangeLight(true) shows light1 and hides light2 and light3; false does the reverse.
    /// </summary>
    public Transform light1;
    public Transform light2;
    public Transform light3;
    
    public void ChangeLight(bool isshow)
    {
        light1.gameObject.SetActive(isshow);
        light2.gameObject.SetActive(!isshow);
        light3.gameObject.SetActive(!isshow);
    }
}
