/*
 * Lazily loads the "NewData/CharacterData" table and turns a cat's row into a Character with
 * prices, revive count, model list, upgrade cost and four stat ranges. Cat ids map to table rows
 * by subtracting 1000.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterData : NewIData
{
    static CharacterData instance = null;      // 定义instance
    CharacterData()
    {
        InitData("NewData/CharacterData");
    }

    public static CharacterData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CharacterData();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        InitData("NewData/CharacterData");
    }

    public Character GetCharacter(int characterId)   // 获取猫咪数据信息
    {
        // Cat 1003 reads row 3. Every numeric cell is parsed with int.Parse, which throws on empty
        // or non-numeric text.
        int id = characterId - 1000;
        Character c = new Character();
        c.characterId = int.Parse(GetProperty("CharacterId", id).ToString());
        c.coinPrice = int.Parse(GetProperty("CoinPrice", id).ToString());
        c.gemPrice = int.Parse(GetProperty("GemPrice", id).ToString());
        c.FuHuoNum = int.Parse(GetProperty("Resurrection", id).ToString());
        // The real-money price is looked up by row id, not by cat id.
        c.RMBPrice = PayData.Instance.GetCharacterPrice(id);
        c.BulidID = int.Parse(GetProperty("BulidPrice", id).ToString());
        c.fbxList = GetProperty("ShowFbx", id).ToString();
        c.name = GetProperty("Name", id).ToString();
        c.costEachUpgrade = int.Parse(GetProperty("Cost", id).ToString());
        Vector2 brole = new Vector2(int.Parse(GetProperty("BroleOriginal", id)), int.Parse(GetProperty("BroleMax", id)));
        Vector2 doubleCoin = new Vector2(int.Parse(GetProperty("DoubleCoinOriginal", id)), int.Parse(GetProperty("DoubleCoinMax", id)));
        Vector2 plane = new Vector2(int.Parse(GetProperty("PlaneOriginal", id)), int.Parse(GetProperty("PlaneMax", id)));
        Vector2 magnet = new Vector2(int.Parse(GetProperty("MagnetOrigianl", id)), int.Parse(GetProperty("MagnetMax", id)));
        // Each Vector2 holds the original value in x and the max in y, in the order brole, double
        // coin, plane, magnet.
        List<Vector2> originalAndMax = new List<Vector2>();
        originalAndMax.Add(brole);
        originalAndMax.Add(doubleCoin);
        originalAndMax.Add(plane);
        originalAndMax.Add(magnet);
        c.originalAndMax = originalAndMax;
        return c;
    }

    /// <summary>
    /// Unlike GetCharacter and GetResurrectionNum, this method and GetCharacterId take the row id
    /// directly.
    /// </summary>
    public string GetFbxList(int id)   // 根据id获取猫咪动画
    {
        return GetProperty("ShowFbx", id).ToString();
    }

    public int GetCharacterId(int id)  // 根据id获取猫咪id
    {
        return int.Parse(GetProperty("CharacterId", id).ToString());
    }

    public int GetResurrectionNum(int cid)
    {
        int id = cid - 1000;
        return int.Parse(GetProperty("Resurrection", id).ToString());
    }
}
