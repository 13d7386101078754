/*
 * Lazily loads the "NewData/PayData" table of paid products; the row id is the pay id handed to
 * PayManager. Rows 1 to 6 are currency packs (GetNum of the MoneyType currency), 7 to 11 the gift
 * bundles (GiftType + 6), 12 to 20 one product per character 1001 to 1009 (CharacterId column)
 * and 21 to 23 the holiday prices of bundles 9 to 11. Content is "kind;amount#kind;amount".
 */
using UnityEngine;

public class PayData : NewIData
{
    static PayData instance = null;      // 定义instance
    private PayData()
    {
        InitData("NewData/PayData");
    }

    public static PayData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PayData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Price in yuan; the Price column is parsed with float.Parse.
    /// </summary>
    public float GetPrice(int id)
    {
        return float.Parse(GetProperty("Price", id).ToString());
    }

    public string GetContent(int id)
    {
        return GetProperty("Content", id).ToString();
    }

    /// <summary>
    /// A currency pack: getNum of the currency named by MoneyType (2 Jewel, 3 Daibi) for RMBNum
    /// yuan.
    /// </summary>
    public Commodity GetCommodityData(int id)
    {
        Commodity commodity = new Commodity();
        commodity.getNum = int.Parse(GetProperty("GetNum", id).ToString());
        commodity.RMBNum = GetPrice(id);
        commodity.type = (MoneyType)int.Parse(GetProperty("MoneyType", id).ToString());
        return commodity;
    }

    /// <summary>
    /// Takes the CharacterData row id (cat id - 1000), as CharacterData.GetCharacter passes it,
    /// and returns the price of that cat's product, or 0 when the cat is not sold for money.
    /// </summary>
    public float GetCharacterPrice(int id)
    {
        int payId = GetCharacterPayId(id + 1000);
        if (payId == 0)
        {
            return 0;
        }
        return GetPrice(payId);
    }

    /// <summary>
    /// Takes the full cat id (1001...) and returns the row whose CharacterId matches it, or 0 when
    /// no row does.
    /// </summary>
    public int GetCharacterPayId(int characterId)
    {
        int resultId = 0;
        for (int i = 0; i < GetDataRow(); i++)
        {
            if (int.Parse(GetProperty("CharacterId", i + 1).ToString()) == characterId)
            {
                resultId = i + 1;
            }
        }
        return resultId;
    }
}

/// <summary>
/// One currency pack of the PayData table, filled by GetCommodityData.
/// </summary>
public class Commodity
{
    public int getNum;
    public float RMBNum;
    public MoneyType type;
}
