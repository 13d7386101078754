/*
 * Picks at random one gift the player can still get, then rolls an event-specific chance to open
 * the gift UI for it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftPopUpManager : MonoBehaviour {

    public static GiftPopUpManager Instance;

    private List<int> propsList1 = new List<int> { 30, 10, 30, 50, 50 };
    private List<int> propsList2 = new List<int> { 30, 10, 30, 50, 50 };
    private List<int> propsList3 = new List<int> { 60, 30, 60, 100, 100 };

    public void Awake () {
        Instance = this;
    }

    public void GiftPopUpAfterRunGuide() {
    }

    public void GiftPopUpAfterGuide() {
    }

    // Event n (PopUpType, 3 = after buying in the shop) uses propsList n: the chance in percent
    // that the gift GetGiftType() picks (entry GiftType - 1) pops up.
    public void GiftPopUpRandomGift(int eventId) {
        // eventId must be 1, 2 or 3; any other value indexes past this list and throws.
        List<int> props = new List<List<int>> { propsList1, propsList2, propsList3 }[eventId - 1];
        GiftType type = GetGiftType();
        // Random.Range with ints excludes 100 and gives 0 to 99, so an entry of 30 opens the gift
        // on 30 of 100 values, and 100 always opens it.
        if (Random.Range(0, 100) < props[(int)type - 1]) {
            GameGiftUI.Instance.Show(type);
        }
    }

    public GiftType GetGiftType() {
        // Coin and jewel are always candidates; the others join only while the player lacks them,
        // and every candidate has the same chance.
        List<int> resList = new List<int>();
        resList.Add((int)GiftType.GiftType_Coin);
        resList.Add((int)GiftType.GiftType_Jewel);
        if (NewPlayerData.Instance.GetNoviceGiftBuy() == 0) {
            resList.Add((int)GiftType.GiftType_Novice);
        }
        if (!NewPlayerData.Instance.HasMofashiRole()) {
            resList.Add((int)GiftType.GiftType_Mofashi);
        }
        if (!NewPlayerData.Instance.HasDegulaRole()) {
            resList.Add((int)GiftType.GiftType_Degula);
        }
        GiftType  resGift = GiftType.GiftType_Coin;
        int rand = Random.Range(0, resList.Count);
        if (rand >= 0 && rand < resList.Count) {
            resGift = (GiftType)resList[rand];
        }
        return resGift;
    }

}
