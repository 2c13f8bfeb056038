/*
 * Keeps the player's save data (coin count, per-level records and a sound flag) as one Data
 * object, serialized with LitJson into a single PlayerPrefs string. It reads that string back when
 * the scene starts and formats coin totals for display. A static instance set in Awake lets other
 * scripts reach it.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/// <summary>
/// 数据管理类
/// </summary>
public class DataMannager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so other components' Start methods can
    /// read the level list through it.
    /// </summary>
    public static DataMannager DataInstance;
    public Data datalist = new Data();
    public const string Data = "data";
    const string LevelData_ = "leveldata";
    public List<LevelData> LevelDataList = new List<LevelData>();
    private void Awake()
    {
        DataInstance = this;
       
    }
    // Start is called before the first frame update
    void Start()
    {
        Inint();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Inint()
    {
        ReadData();
    }
    /// <summary>
    /// 保存数据
    /// </summary>
    public void SetData()
    {
        PlayerPrefs.SetString(Data, JsonMapper.ToJson(datalist));
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    void ReadData()
    {
        // A missing key reads as an empty string. On a first run this builds fresh data with zero
        // coins, whose level list is the same list object as this component's LevelDataList.
        if (PlayerPrefs.GetString(Data).Length < 1)
        {
            Data data = new Data();
            data.Coin = 0;
            data.LevelDataList = LevelDataList;
            datalist = data;
            return;
        }
        datalist = JsonMapper.ToObject<Data>(PlayerPrefs.GetString(Data));
        MainMannager.MainInstance.Coin = datalist.Coin;
    }

    /// <summary>
    /// coin转换显示
    /// </summary>
    /// <param name="coin"></param>
    /// <returns></returns>
    public string ReturnCoin(int coin)
    {
        string coin_ = string.Empty;
        // Example: 999 stays "999", 1500 becomes "1.50k" and 2500000 becomes "2.5M". Negative
        // values also fall into this first branch.
        if (coin < 1000)
        {
            coin_ = coin + "";
        }
        else if (coin < 1000000)
        {
            coin_ = string.Format("{0:f2}", coin / 1000f) + "k";
        }
        else if (coin < 1000000000)
        {
            coin_ = string.Format("{0:f1}", coin / 1000000f) + "M";
        }
        else if (coin >= 1000000000)
        {
            coin_ = string.Format("{0:f1}", coin / 1000000000f) + "B";
        }
        return coin_;
    }
}


/// <summary>
/// 关卡数据列表
/// </summary>
public class LevelData
{
    public int Id;
    public int Lock;
    public FigerType type;
    public int Leveltype;
    public int icon;
    public int coin;
    public List<LevelFigerList> list = new List<LevelFigerList>();
    public List<LevelFigerSampleList> list2 = new List<LevelFigerSampleList>();
}
/// <summary>
/// 指甲关卡数据列表
/// </summary>
public class LevelFigerList
{
    public int id;
    public string[] Figer = new string[3];
}
/// <summary>
/// 示范图片
/// </summary>
public class LevelFigerSampleList
{
    public int id;
    public string[] Sample = new string[5];
}
public class Data
{
    public int Coin;
    public List<LevelData> LevelDataList = new List<LevelData>();
    public bool IsSound = true;
}
