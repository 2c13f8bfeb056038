using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills DataMannager.DataInstance.LevelDataList from the tab-separated Resources/Data/LevelData
/// table during Awake.
/// </summary>
public class ReadDataMannager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static ReadDataMannager ReadDataInstance;

    private void Awake() {
        ReadDataInstance = this;
        Inint();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Inint() {
        StartCoroutine(ReadLevelDataTxt());
    }

    /// <summary>
    /// 读取关卡表
    /// </summary>
    IEnumerator ReadLevelDataTxt() {
        // Each line must hold 4 + 15 + 5 + 2 = 26 tab-separated fields. Blank lines, such as a
        // trailing newline, are skipped; a short line makes int.Parse or the index throw.
        string[] lines = Resources.Load<TextAsset>("Data/LevelData").text.Split('\n');

        foreach (string line in lines) {
            if (line.Trim().Length == 0) continue;
            string[] fields = line.Split('\t');
            LevelData data = new LevelData();
            int fieldIndex = 0;

            data.Id = int.Parse(fields[fieldIndex++]);
            data.Lock = int.Parse(fields[fieldIndex++]);
            // The third column is cast to FigerType with no range check: 5 to 7 are the hand
            // shapes (Edge, Rectangle, Circle) that GameManger.AddLevel loads.
            data.type = (FigerType)int.Parse(fields[fieldIndex++]);
            data.Leveltype = int.Parse(fields[fieldIndex++]);

            // Five groups of three fields, one per finger, numbered 0 to 4.
            for (int i = 0; i < 5; i++) {
                LevelFigerList levelFigerList = new LevelFigerList();
                levelFigerList.id = i;
                levelFigerList.Figer[0] = fields[fieldIndex++];
                levelFigerList.Figer[1] = fields[fieldIndex++];
                levelFigerList.Figer[2] = fields[fieldIndex++];
                data.list.Add(levelFigerList);
            }

            for (int i = 0; i < 5; i++) {
                LevelFigerSampleList levelFigerSampleList = new LevelFigerSampleList();
                levelFigerSampleList.id = i;
                // Only slot i of each Sample array is filled, so group 2 keeps its value in
                // Sample[2].
                levelFigerSampleList.Sample[i] = fields[fieldIndex++];
                data.list2.Add(levelFigerSampleList);
            }

            data.icon = int.Parse(fields[fieldIndex++]);
            data.coin = int.Parse(fields[fieldIndex++]);


            DataMannager.DataInstance.LevelDataList.Add(data);
        }

        Debug.Log("关卡数量:" + DataMannager.DataInstance.LevelDataList.Count);
        // The whole table is parsed before the first yield, so the data is complete within the
        // same frame Awake runs.
        yield return null;
    }
}
