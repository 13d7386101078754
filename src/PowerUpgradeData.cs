/*
 * The four power-ups' durations in seconds for the chosen character: its original value from
 * CharacterData plus the upgrades the player has bought, in CharacterData's order brole, double
 * coin, plane, magnet.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpgradeData
{
    static PowerUpgradeData instance = null;
    public static PowerUpgradeData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PowerUpgradeData();
            }
            return instance;
        }
    }

    public float GetBroleTime()
    {
        return GetTime(0);
    }

    public float GetDoubleCoinTime()
    {
        return GetTime(1);
    }

    public float GetPlaneTime()
    {
        return GetTime(2);
    }

    public float GetMagTime()
    {
        return GetTime(3);
    }

    float GetTime(int index)
    {
        int chosen = NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter();
        float time = CharacterData.Instance.GetCharacter(chosen).originalAndMax[index].x;
        foreach (Character had in NewSingletonBase<NewPlayerData>.Instance.GetHadCharacters())
        {
            if (had.characterId == chosen)
            {
                time += had.upgrateTimes[index];
            }
        }
        return time;
    }
}
