using UnityEngine;

/// <summary>
/// Empty component. This file mainly holds the level and nail enums.
/// </summary>
public class TypeMannager : MonoBehaviour
{

}

/// <summary>
/// Parsed from the third column of the level table as an integer, so the numeric values must stay
/// as they are.
/// </summary>
public enum FigerType {
    /// <summary>
    /// 正常困难比例
    /// </summary>
    正常手 = 0,
    /// <summary>
    /// 手指穿透
    /// </summary>
    穿透手 = 1,
    /// <summary>
    /// 钉子变胖
    /// </summary>
    变胖 = 2,
    /// <summary>
    /// 钉子颜色相反
    /// </summary>
    色反 = 3,
    /// <summary>
    /// 灯光控制
    /// </summary>
    灯光控制 = 4,
    /// <summary>
    /// 尖形指甲（Model/D/D1）
    /// </summary>
    Edge = 5,
    /// <summary>
    /// 方形指甲（Model/C/C1）
    /// </summary>
    Rectangle = 6,
    /// <summary>
    /// 圆形指甲（Model/B/B1）
    /// </summary>
    Circle = 7,
};

/// <summary>
/// Integer values are fixed so stored numbers keep mapping to the same colour.
/// </summary>
public enum NailType {
    /// <summary>
    /// 正常色
    /// </summary>
    正常色 = 0,
    /// <summary>
    /// 橙色
    /// </summary>
    橙色 = 1,
    /// <summary>
    /// 紫色
    /// </summary>
    紫色 = 2,
};

/// <summary>
/// 当前手持的工具
/// </summary>
public enum ToolsType {
    /// <summary>
    /// 卸甲工具（有耐久度）
    /// </summary>
    Remover,
    /// <summary>
    /// 指甲钳，剪掉装饰
    /// </summary>
    ZJQ,
    /// <summary>
    /// 刷子，擦除第一层
    /// </summary>
    Brush,
    /// <summary>
    /// 第二层
    /// </summary>
    Paint,
    /// <summary>
    /// 第三层
    /// </summary>
    Paint2,
};
