/*
 * Holds game-wide static state that other scripts share: the chosen level directory and stage
 * number, three flags for props picked before a level, the detected interface language and the
 * power cap Data uses. Two tables map between the names Unity gives instantiated prefabs and
 * integer element codes. Two helpers move a GameObject one step toward a target per call and
 * report whether distance is left, so callers call them once per frame until they return false.
 * Start resets the level and prop state and sets the language.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicElim : MonoBehaviour
{
    public enum eLanguage
    {
        CN,
        EN
    }

    // Use this for initialization
    void Start()
    {
        // These statics are reset whenever a MagicElim component starts, which replaces the
        // initial stage number of 999 with 0.
        curLevelDir = string.Empty;
        curStageNumber = 0;

        bStartProp_Cross = false;
        bStartProp_Color = false;
        bStartProp_Add5 = false;

        getlan();
    }

    public static string curLevelDir = "";
    public static int curStageNumber = 999;
    public static bool bStartProp_Cross;

    public static bool bStartProp_Color;

    public static bool bStartProp_Add5;

    /// <summary>
    /// Keys carry the "(Clone)" suffix that Unity appends to instantiated prefab names, so lookups
    /// must use the object's runtime name. Colored elements share one color order, and the last
    /// digit of each code follows the plain jelly code for the same color, green 1 through red 8:
    /// jellyBomb_green is 41 and jelly_green is 1. Colorless elements have negative codes, rainbow
    /// is 0, and every code appears once.
    /// </summary>
    public static Dictionary<string, int> jellyName2Index = new Dictionary<string, int>()
    {
        {"ele_block(Clone)",-2},
        {"ele_pass(Clone)",-3},
        {"jelly_rainbow(Clone)",0},
        {"jelly_green(Clone)",1},
        {"jelly_blue(Clone)",2},
        {"jelly_yellow(Clone)",3},
        {"jelly_pink(Clone)",4},
        {"jelly_cyan(Clone)",5},
        {"jelly_orange(Clone)",6},
        {"jelly_purred(Clone)",7},
        {"jelly_red(Clone)",8},
        {"jellyChain_green(Clone)",201},
        {"jellyChain_blue(Clone)",202},
        {"jellyChain_yellow(Clone)",203},
        {"jellyChain_pink(Clone)",204},
        {"jellyChain_cyan(Clone)",205},
        {"jellyChain_orange(Clone)",206},
        {"jellyChain_purred(Clone)",207},
        {"jellyChain_red(Clone)",208},
        {"jellyChain_tight_green(Clone)",221},
        {"jellyChain_tight_blue(Clone)",222},
        {"jellyChain_tight_yellow(Clone)",223},
        {"jellyChain_tight_pink(Clone)",224},
        {"jellyChain_tight_cyan(Clone)",225},
        {"jellyChain_tight_orange(Clone)",226},
        {"jellyChain_tight_purred(Clone)",227},
        {"jellyChain_tight_red(Clone)",228},
        {"jellyChain_tightER_green(Clone)",241},
        {"jellyChain_tightER_blue(Clone)",242},
        {"jellyChain_tightER_yellow(Clone)",243},
        {"jellyChain_tightER_pink(Clone)",244},
        {"jellyChain_tightER_cyan(Clone)",245},
        {"jellyChain_tightER_orange(Clone)",246},
        {"jellyChain_tightER_purred(Clone)",247},
        {"jellyChain_tightER_red(Clone)",248},
        {"jellyLineHor_green(Clone)",101},
        {"jellyLineHor_blue(Clone)",102},
        {"jellyLineHor_yellow(Clone)",103},
        {"jellyLineHor_pink(Clone)",104},
        {"jellyLineHor_cyan(Clone)",105},
        {"jellyLineHor_orange(Clone)",106},
        {"jellyLineHor_purred(Clone)",107},
        {"jellyLineHor_red(Clone)",108},
        {"jellyLineVer_green(Clone)",121},
        {"jellyLineVer_blue(Clone)",122},
        {"jellyLineVer_yellow(Clone)",123},
        {"jellyLineVer_pink(Clone)",124},
        {"jellyLineVer_cyan(Clone)",125},
        {"jellyLineVer_orange(Clone)",126},
        {"jellyLineVer_purred(Clone)",127},
        {"jellyLineVer_red(Clone)",128},
        {"jellyCross_green(Clone)",81},
        {"jellyCross_blue(Clone)",82},
        {"jellyCross_yellow(Clone)",83},
        {"jellyCross_pink(Clone)",84},
        {"jellyCross_cyan(Clone)",85},
        {"jellyCross_orange(Clone)",86},
        {"jellyCross_purred(Clone)",87},
        {"jellyCross_red(Clone)",88},
        {"jellyCracker_green(Clone)",21},
        {"jellyCracker_blue(Clone)",22},
        {"jellyCracker_yellow(Clone)",23},
        {"jellyCracker_pink(Clone)",24},
        {"jellyCracker_cyan(Clone)",25},
        {"jellyCracker_orange(Clone)",26},
        {"jellyCracker_purred(Clone)",27},
        {"jellyCracker_red(Clone)",28},
        {"jellyBomb_green(Clone)",41},
        {"jellyBomb_blue(Clone)",42},
        {"jellyBomb_yellow(Clone)",43},
        {"jellyBomb_pink(Clone)",44},
        {"jellyBomb_cyan(Clone)",45},
        {"jellyBomb_orange(Clone)",46},
        {"jellyBomb_purred(Clone)",47},
        {"jellyBomb_red(Clone)",48},
        {"jellyAtomic_green(Clone)",61},
        {"jellyAtomic_blue(Clone)",62},
        {"jellyAtomic_yellow(Clone)",63},
        {"jellyAtomic_pink(Clone)",64},
        {"jellyAtomic_cyan(Clone)",65},
        {"jellyAtomic_orange(Clone)",66},
        {"jellyAtomic_purred(Clone)",67},
        {"jellyAtomic_red(Clone)",68},
        {"ele_stone(Clone)",-4},
        {"ele_stone_middle(Clone)",-5},
        {"ele_stone_large(Clone)",-6},
        {"baseEle1(Clone)",-21},
        {"baseEle2(Clone)",-22},
        {"baseEle3(Clone)",-23},
        {"ele_grass(Clone)",-31},
        {"ele_leaf(Clone)",-32},
        {"ele_flower(Clone)",-33},
        {"ele_rainbowIce(Clone)",-41},
        {"ele_stickSweet1(Clone)",-51},
        {"ele_stickSweet2(Clone)",-52},
        {"ele_stickSweet3(Clone)",-53},
        {"ele_can_green(Clone)",301},
        {"ele_can_blue(Clone)",302},
        {"ele_can_yellow(Clone)",303},
        {"ele_can_pink(Clone)",304},
        {"ele_can_cyan(Clone)",305},
        {"ele_can_orange(Clone)",306},
        {"ele_can_purred(Clone)",307},
        {"ele_can_red(Clone)",308},
        {"ele_sameColor1(Clone)",-71},
        {"ele_sameColor2(Clone)",-72},
        {"ele_sameColor3(Clone)",-73},
        {"ele_cloud1(Clone)",-61},
        {"ele_cloud2(Clone)",-62},
        {"ele_cloud3(Clone)",-63},
        {"ele_lightning_green(Clone)",401},
        {"ele_lightning_blue(Clone)",402},
        {"ele_lightning_yellow(Clone)",403},
        {"ele_lightning_pink(Clone)",404},
        {"ele_lightning_cyan(Clone)",405},
        {"ele_lightning_orange(Clone)",406},
        {"ele_lightning_purred(Clone)",407},
        {"ele_lightning_red(Clone)",408},
        {"ele_lightning_green_stop(Clone)",421},
        {"ele_lightning_blue_stop(Clone)",422},
        {"ele_lightning_yellow_stop(Clone)",423},
        {"ele_lightning_pink_stop(Clone)",424},
        {"ele_lightning_cyan_stop(Clone)",425},
        {"ele_lightning_orange_stop(Clone)",426},
        {"ele_lightning_purred_stop(Clone)",427},
        {"ele_lightning_red_stop(Clone)",428},
        {"jelly_piece_green(Clone)",501},
        {"jelly_piece_blue(Clone)",502},
        {"jelly_piece_yellow(Clone)",503},
        {"jelly_piece_pink(Clone)",504},
        {"jelly_piece_cyan(Clone)",505},
        {"jelly_piece_orange(Clone)",506},
        {"jelly_piece_purred(Clone)",507},
        {"jelly_piece_red(Clone)",508},

    };

    /// <summary>
    /// The reverse lookup covers only the rainbow and the eight plain jellies, codes 0 to 8; any
    /// other code has no entry, and the indexer throws KeyNotFoundException for it.
    /// </summary>
    public static Dictionary<int, string> jellyIndex2Name = new Dictionary<int, string>()
    {
        {0,"jelly_rainbow(Clone)"},
        {1,"jelly_green(Clone)"},
        {2,"jelly_blue(Clone)"},
        {3,"jelly_yellow(Clone)"},
        {4,"jelly_pink(Clone)"},
        {5,"jelly_cyan(Clone)"},
        {6,"jelly_orange(Clone)"},
        {7,"jelly_purred(Clone)"},
        {8,"jelly_red(Clone)"},
    };
    /// <summary>
    /// Seconds per power point and the cap.
    /// </summary>
    public const float addPowerTime = 360.0f;
    /// <summary>
    /// Data clamps power to this value, and first launch and fillPower refill power to it.
    /// </summary>
    public const int maxPower = 30;

    /// <summary>
    /// Set in Start from the system language; until then it holds the enum default, CN.
    /// </summary>
    public static eLanguage language;


    /// <summary>
    /// Moves each axis separately by at most speed per call and snaps an axis once it is within
    /// speed, so the path bends when the two distances differ. From (0,0) toward (10,3) with speed
    /// 4, the first call gives (4,3) with y already snapped and the second gives (8,3). The third
    /// snaps to (10,3) and returns false. z is kept, and speed is a distance per call, not per
    /// second.
    /// </summary>
    public static bool movetoDest(ref GameObject obj, Vector2 pos, float speed)
    {
        bool bMovingX = true, bMovingY = true;
        Vector3 curPos = obj.transform.localPosition;
        float xdelta = pos.x - curPos.x;
        float ydelta = pos.y - curPos.y;
        Vector3 newPos = curPos;
        if (xdelta > speed)
        {
            newPos.x += speed;
        }
        else if (xdelta < -speed)
        {
            newPos.x -= speed;
        }
        else
        {
            newPos.x = pos.x;
            bMovingX = false;
        }

        if (ydelta > speed)
        {
            newPos.y += speed;
        }
        else if (ydelta < -speed)
        {
            newPos.y -= speed;
        }
        else
        {
            newPos.y = pos.y;
            bMovingY = false;
        }

        obj.transform.localPosition = newPos;
        return bMovingX || bMovingY;
    }

    /// <summary>
    /// Moves along the straight line; Lerp with t = speed / distance advances exactly speed units.
    /// From (0,0) toward (6,8), the distance is 10, so speed 2 gives t = 0.2 and lands at
    /// (1.2,1.6). Once the distance is under speed, the object snaps to the target and false is
    /// returned. Only x and y count, and the Vector2 written back leaves localPosition.z at 0.
    /// </summary>
    public static bool movetoDest_linear(ref GameObject obj, Vector2 pos, float speed)
    {
        Vector3 curPos = obj.transform.localPosition;
        float xydis = Vector2.Distance(curPos, pos);
        if (xydis < speed)
        {
            obj.transform.localPosition = pos;
            return false;
        }

        Vector2 newPos = Vector3.Lerp(curPos, pos, speed / xydis);
        obj.transform.localPosition = newPos;
        return true;
    }

    /// <summary>
    /// Any of the three Chinese system languages selects CN; every other language falls back to EN.
    /// </summary>
    private void getlan()
    {
        if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            language = eLanguage.CN;
        }
        else
        {
            language = eLanguage.EN;
        }

    }
}
