/*
 * Drives the painting of one hand's nails in a level, stepping through up to three mask stages per
 * nail taken from the level data. On Start each nail gets its own material holding readable copies
 * of its base texture and first-stage mask. JudgeIsOver decides whether another stage, the next
 * nail or the finish comes next, and ChangeToolsClick then swaps in the texture it prepared. The
 * index field selects both the current nail and the point where tools spawn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HandItme : MonoBehaviour
{    
    public int LevelId;
    public Transform[] Nails;
    ///<summary>
    /// 第几个指甲
    /// </summary>
    public int index;
    public Texture2D Maintexture;
    public Texture2D NewTexture;
    /// <summary>
    /// Count of finished stages on the current nail. JudgeIsOver increments it before checking, so
    /// it indexes the next Figer entry.
    /// </summary>
    public int num;
    /// <summary>
    /// 指甲较少五个的换工具次数
    /// </summary>
    public int NaillNum;
    /// <summary>
    /// Prepared by JudgeIsOver and consumed by ChangeToolsClick, so ChangeToolsClick must run after
    /// it.
    /// </summary>
    private Texture2D nextTexture;
    public int type;
    public Transform[] point;

    public Texture2D s_1;
    public Texture2D s_2;
    public Texture2D s_3;
    /// <summary>
    /// Tool spawn positions, one per nail, so index must stay between 0 and 4.
    /// </summary>
    private Vector3[] points = new Vector3[5] {
        new Vector3(-0.07671531f, 1.013f, -9.677f),
        new Vector3(-0.05314234f,  1.03197f, -9.677f),
        new Vector3(-0.01991845f,  1.061111f, -9.677f),
        new Vector3(0.02572048f,  1.0596f, -9.677f),
        new Vector3(0.07137235f,  0.9122444f, -9.677f)


    };
    // Start is called before the first frame update
    void Start()
    {
        resetNum();
        for (int i = 0; i < Nails.Length; i++)
        {
            Material mat = new Material(Shader.Find("Custom/Shaders"));
            switch (i)
            {
                case 0:
                    mat.SetFloat("_Gloss", 650);
                    break;
                case 1:
                    mat.SetFloat("_Gloss", 256);
                    break;
                case 2:
                    mat.SetFloat("_Gloss", 256);
                    break;
                case 3:
                    mat.SetFloat("_Gloss", 256);
                    break;

                case 4:
                    mat.SetFloat("_Gloss", 256);
                    break;
            }
            Nails[i].transform.GetComponent<MeshRenderer>().sharedMaterial = mat;
            Sprite spr = Resources.Load<Sprite>("Texture2D/texture2d/00" + i);
            Sprite spr2 = Resources.Load<Sprite>("Texture2D/texture2d/" + DataMannager.DataInstance.LevelDataList[LevelId].list[i].Figer[0]);
            // Point-filtered RGBA32 copies give each nail separate textures that the pixel edits
            // in ChangeToolsClick can change without touching the loaded assets. The s_ fields are
            // overwritten on every pass, so after the loop they hold the last nail's textures.
            s_1 = new Texture2D(spr.texture.width, spr.texture.height, TextureFormat.RGBA32, false, true);
            s_2 = new Texture2D(spr2.texture.width, spr2.texture.height, TextureFormat.RGBA32, false, true);
            s_3 = new Texture2D(spr2.texture.width, spr2.texture.height, TextureFormat.RGBA32, false, true);
            s_1.filterMode = FilterMode.Point;
            s_2.filterMode = FilterMode.Point;
            s_3.filterMode = FilterMode.Point;
            s_1.SetPixels(spr.texture.GetPixels());
            s_2.SetPixels(spr2.texture.GetPixels());
            s_3.SetPixels(spr2.texture.GetPixels());
            s_1.Apply();
            s_2.Apply();
            s_3.Apply();
            Nails[i].GetComponent<MeshRenderer>().material.SetTexture("_NewTex", s_1);
            Nails[i].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", s_2);
            Nails[i].GetComponent<MeshRenderer>().material.SetTexture("_NewTex2", s_3);
            Nails[i].GetComponent<MeshRenderer>().material.SetTexture("_NewTex3", s_3);
        }            
        MainMannager.MainInstance.GameInstance.RoundPaoPao();
        MainMannager.MainInstance.GameInstance.ChangePaoPaoSprite(index);
        // The bubbles start from the first nail's stage names.
        MainMannager.MainInstance.GameInstance.ShowPaoPao(DataMannager.DataInstance.LevelDataList[LevelId].list[0].Figer);
    }
    public void resetNum()
    {
        // The prefab instance named D1 allows seven tool passes before the brush returns; any
        // other hand allows six.
        if (this.transform.name == "D1(Clone)")
        {
            NaillNum = 7;
        }
        else
        {
            NaillNum = 6;
        }
    }
    /// <summary>
    /// 点击游戏界面
    /// </summary>
    public void clickgame()
    {
        MainMannager.MainInstance.GameInstance.SpawnTool(points[index]); 
    }
    public void JudgeIsOver()
    {
        num++;
        bool isnext = false;


        // Figer has three entries, and the num <= 2 test runs first so index 3 is never read. An
        // empty name marks a missing stage. Example: Figer {"a","b",""} yields a next texture at
        // num 1 but none at num 2.
        if (num <= 2 && DataMannager.DataInstance.LevelDataList[LevelId].list[index].Figer[num] != string.Empty)
        {
            isnext = true;
            Texture2D tt = Resources.Load<Texture2D>("Texture2D/texture2d/" + DataMannager.DataInstance.LevelDataList[LevelId].list[index].Figer[num]);
            Texture2D tt2 = new Texture2D(tt.width, tt.height, TextureFormat.RGBA32, false, true);
            tt2.filterMode = FilterMode.Point;
            tt2.SetPixels(tt.GetPixels());
            tt2.Apply();
            nextTexture = tt2;
        }
        MainMannager.MainInstance.GameInstance.ve2list.Clear();
        if (isnext)
        {
            MainMannager.MainInstance.GameInstance.ChangeToolBtn.gameObject.SetActive(true);
        }
        else
        {
            // With no further stage, nails 0 to 3 offer the next-nail button. The fifth nail ends
            // the level with the photo button and unlocks it via UnLock(type, LevelId).
            if (index < 4)
            {
                MainMannager.MainInstance.GameInstance.NextFigerBtn.gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("通关！拍照！");
                MainMannager.MainInstance.GameInstance.PsBtn.gameObject.SetActive(true);
                MainMannager.MainInstance.GameInstance.UnLock(type, LevelId);
            }
        }
    }

    /// <summary>
    /// 指甲颜色恢复
    /// </summary>
    public void ResetColor()
    {
        Nails[index].GetComponent<MeshRenderer>().material.SetColor("_Diffuse", new Color(2.55f, 2.4f, 2.44f, 2.55f));
    }
    public void ChangeToolsClick()
    {
        // The current mask moves to _NewTex before the prepared next mask replaces _MainTex.
        Nails[index].GetComponent<MeshRenderer>().material.SetTexture("_NewTex", Nails[index].GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        Nails[index].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", nextTexture);
        Nails[index].GetComponent<MeshRenderer>().material.SetColor("_Diffuse", Color.white);

       
        if (num == 1)
        {
            MainMannager.MainInstance.GameInstance.toolstype = ToolsType.Paint;
        }
        else if (num == 2)
        {
            MainMannager.MainInstance.GameInstance.toolstype = ToolsType.Paint2;
            // On the second stage a copy of the previous mask is kept in _NewTex3. Then every
            // pixel of _NewTex with alpha at most 0.1 is filled in place from _NewTex2. gs2 must
            // be at least as large as gs, and the loop's use of res.height works because res has
            // gs's size.
            Texture2D gs =(Texture2D) Nails[index].GetComponent<MeshRenderer>().material.GetTexture("_NewTex");
            var res = new Texture2D(gs.width, gs.height, TextureFormat.RGBA32, false, true);
            res.filterMode = FilterMode.Point;
            res.SetPixels(gs.GetPixels());
            res.Apply();
            Texture2D gs2 = (Texture2D)Nails[index].GetComponent<MeshRenderer>().material.GetTexture("_NewTex2");
            Nails[index].GetComponent<MeshRenderer>().material.SetTexture("_NewTex3", res);
            for (int x=0;x<gs.width;x++)
            {
                for (int y = 0; y < res.height; y++)
                {
                    if (gs.GetPixel(x, y).a <= 0.1f)
                    {
                        gs.SetPixel(x, y, gs2.GetPixel(x, y));
                    }
                }
            }
            gs.Apply();
        }
        MainMannager.MainInstance.GameInstance.SpawnTool(points[index]);
        MainMannager.MainInstance.GameInstance.index++;
        MainMannager.MainInstance.GameInstance.RoundPaoPao();
        MainMannager.MainInstance.GameInstance.OverFiger = true;
        MainMannager.MainInstance.GameInstance.lTexture = null;
    }

    /// <summary>
    /// 返回上一次的遮罩
    /// </summary>
    /// <returns></returns>
    public Texture ReturnTexture()
    {
       // Gives the current nail's present mask, which ChangeToolsClick replaces after each stage.
       return  Nails[index].GetComponent<MeshRenderer>().material.GetTexture("_MainTex");
    }
    public void ChangeTools2()
    {
        // Each call counts one tool pass. Once the count reaches zero, and on every later call as
        // it keeps falling, the game switches to the brush at this nail's point; resetNum restores
        // the count.
        NaillNum--;
        if (NaillNum <= 0)
        {
            MainMannager.MainInstance.GameInstance.index++;
            MainMannager.MainInstance.GameInstance.RoundPaoPao();
            MainMannager.MainInstance.GameInstance.toolstype = ToolsType.Brush;
            MainMannager.MainInstance.GameInstance.SpawnTool(points[index]);

        }
    }
    void SetFloat()
    {
    }
}
