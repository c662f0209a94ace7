using UnityEngine;

/// <summary>
/// 小怪数据
/// </summary>
public class EnemyData : MonoBehaviour
{
    //小怪数据存储
    public float health;//血量
    /// <summary>
    /// Coin reward value. This class holds data only and has no behaviour.
    /// </summary>
    public int reward;//奖励
}
