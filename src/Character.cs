/*
 * Plain data record for one character's configuration, including stats, upgrade counts, prices and
 * linked ids; it has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character
{
    public int characterId; //角色ID
    public string name; //角色名称
    public List<Vector2> originalAndMax; //原始数据和满数据
    public Vector4 upgrateTimes; //升级次数
    public int coinPrice; //金币价格
    public int gemPrice; //宝石价格
    public float RMBPrice; //RMB价格
    public int BulidID;//建造的银行id
    public int FuHuoNum;//复活次数
    public string fbxList;//角色配件列表
    public int costEachUpgrade;//每一次升级需要的宝石数量
}
