/*
 * Runs every frame to refresh the score label and two hint objects. One hint shows when one of the
 * next three buildings can be upgraded with current coins and jewels. The other, TiShi, shows when
 * the current cat has enough of some material to raise a stat that is still below its cap. Both
 * checks stop at the first affordable case, so the order of the checks decides which one turns a
 * hint on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text ScoreT;
    public GameObject TiShi; 
    private float timer;
    private void Start()
    {
    }
    /// <summary>
    /// Id of the cat selected in the suit changer; GetCharacters compares the owned cats against
    /// it.
    /// </summary>
    int currentId
    {
        get { return SLGController.Instance.catSuitChange.currentId; }
    }

    // Update is called once per frame
    void Update()
    {
        GetCharacters();
        timer += Time.deltaTime;
        ScoreT.text = NewPlayerData.Instance.GetScore().ToString();

        #region 位置2
        int unlockSubject = TaskController.Instance.GetUnlockSubject();
        // Only the unlocked subject and the two after it are checked: unlockSubject 2 checks
        // subjects 2, 3 and 4.
        int endSubject = unlockSubject + 3;
        for (int subjectId = unlockSubject; subjectId < endSubject; subjectId++)
        {
            // Task rows come four per subject, starting at subjectId*4+1, offset by the build's
            // level. Subject 2 at level 1 gives row 10. Building ids are subjectId+1.
            int taskID = subjectId * 4 + 1;
            int corenLevel = NewPlayerData.Instance.GetBuildLevelById(subjectId + 1);
            taskID = taskID + corenLevel;
            // Once the score factor reaches 49, the building hint is hidden and no further subject
            // is checked.
            if (NewPlayerData.Instance.GetScoreFactor() >= 49)
            {
                TaskController.Instance.XianShi.SetActive(false);
                return;
            }

            int buildLevel = NewPlayerData.Instance.GetBuildLevelById(subjectId + 1);
            int maxLevel = buildLevel == 9 ? 4 : 4;
            if (buildLevel >= maxLevel) continue;

            int needCoin = TaskData.Instance.GetCoinNum(taskID);
            int needJewel = TaskData.Instance.GetJewelNum(taskID);
            // The first subject whose coin and jewel costs are both covered shows the hint and
            // ends this frame's check. Otherwise the hint is hidden and the loop goes on.
            if (NewPlayerData.Instance.GetCoinNum() >= needCoin &&
                NewPlayerData.Instance.GetJewelNum() >= needJewel &&
                NewPlayerData.Instance.GetScoreFactor() <= 48)
            {
                TaskController.Instance.XianShi.SetActive(true);
                return;
            }

            TaskController.Instance.XianShi.SetActive(false);
        }
        #endregion
   }

    Character GetCharacters()
    {
        // Only an owned cat matching the current id is examined. If none matches, TiShi is left as
        // it was and null is returned.
        List<Character> hadCharacters = NewPlayerData.Instance.GetHadCharacters();
        foreach(Character c in hadCharacters)
        {
            if (c.characterId == currentId)
            {
                Character character = CharacterData.Instance.GetCharacter(currentId);
                Character character2 = ChooseCharcterController.Instance.GetCharacter();
                character.upgrateTimes = c.upgrateTimes;

                if (character.upgrateTimes == c.upgrateTimes)
                {
                    int mate1need = ChooseCharcterController.Instance.GetMaterial1Need(character2);
                    int mate2need = ChooseCharcterController.Instance.GetMaterial2Need(character2);
                    int mate3need = ChooseCharcterController.Instance.GetMaterial3Need(character2);
                    int mate4need = ChooseCharcterController.Instance.GetMaterial4Need(character2);
                    int BroleNaild = NewPlayerData.Instance.GetMat_BroleNum();
                    int DoubleNaild = NewPlayerData.Instance.GetMat_DoubleNum();
                    int MagNaild = NewPlayerData.Instance.GetMat_MagNum();
                    int PlaneNaild = NewPlayerData.Instance.GetMat_PlaneNum();

                    if(BroleNaild >= mate1need)
                    {
                        // A stat can still rise while its upgrades plus its original value stay
                        // below max minus one. With 2 upgrades, original 1 and max 5, 3 < 4, so
                        // the hint shows. Materials are checked in the order brole, double,
                        // magnet, plane.
                        if ((int)character2.upgrateTimes.x + (int)character2.originalAndMax[0].x < (int)(character2.originalAndMax[0].y - 1))
                        {
                            TiShi.SetActive(true);
                            return character;
                        }
                    }
                    if(DoubleNaild >= mate2need)
                    {
                        if ((int)character2.upgrateTimes.y + (int)character2.originalAndMax[1].x < (int)(character2.originalAndMax[1].y - 1))
                        {
                            TiShi.SetActive(true);
                            return character;
                        }
                    }
                    if(MagNaild >= mate3need)
                    {
                        if ((int)character2.upgrateTimes.z + (int)character2.originalAndMax[2].x < (int)(character2.originalAndMax[2].y - 1))
                        {
                            TiShi.SetActive(true);
                            return  character;
                        }
                    }
                    if(PlaneNaild >=  mate4need)
                    {
                        if ((int)character2.upgrateTimes.w + (int)character2.originalAndMax[3].x < (int)(character2.originalAndMax[3].y - 1))
                        {
                            TiShi.SetActive(true);
                            return character;
                        }
                    }

                    TiShi.SetActive(false);

                    return character;
                }
            }
        }
        return null;
    }

    
}
