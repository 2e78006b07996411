/*
 * Holds the game's level table: one target definition per level and a list of number ranges that
 * group those levels. A static constructor fills both lists once, before the class's static
 * members are first read or an instance is created, so Start and Update do no setup. Each
 * CStageTarget pairs two parallel integer lists into CTargetItem objects and records a JSON file
 * name and a level name. CStage only stores a lower and an upper bound. Both lists are public
 * static fields, so every select_stage instance and any other code share the same objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour so it can sit on a GameObject, but its data lives in static fields,
/// so reading select_stage.targets or select_stage.stagelist needs no instance in the scene.
/// </summary>
public class select_stage : MonoBehaviour {

    /// <summary>
    /// Filled by the static constructor with 122 entries in file order. Position k holds the entry
    /// for level(k+1).json, so level1.json is at index 0 and level122.json at index 121. The field
    /// is public and not readonly, so any code can reassign it or change its entries, and every
    /// reader sees the change.
    /// </summary>
    public static List<CStageTarget> targets;

    /// <summary>
    /// Seven ranges over the level numbers 1 to 122. The initializer below shows how the numbers
    /// are split.
    /// </summary>
    public static List<CStage> stagelist;

    /// <summary>
    /// The static constructor has already built both lists before any instance exists, so there is
    /// nothing to load here.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// The body is empty, so per-frame calls change no state.
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// The runtime runs this at most once, before the first access to targets or stagelist or the
    /// creation of the first instance. Other scripts therefore need no particular Awake or Start
    /// order to see filled lists. If anything here threw, every later use of select_stage would
    /// throw TypeInitializationException.
    /// </summary>
    static select_stage()
    {
        // Each entry pairs inds[i] with nums[i]. For example, level3.json gets {2,4} and {12,12},
        // which yields the items (index 2, number 12) and (index 4, number 12). The lists hold one
        // to four values, and some index values are negative (-4, -21, -33, -51); these are stored
        // unchanged. Order is kept as written, so level50 lists index 4 before 1. Every entry here
        // has lists of equal length, so none hits the constructor's early return. Each entry also
        // passes "level_circle" explicitly, so the default level name is never used. Inserting an
        // entry mid-list shifts the position of every later file by one.
        targets = new List<CStageTarget>
        {
            new CStageTarget(new List<int>{2},
                             new List<int>{18},
                             "level1.json", "level_circle"),
            new CStageTarget(new List<int>{1},
                             new List<int>{15},
                             "level2.json", "level_circle"),
            new CStageTarget(new List<int>{2,4},
                             new List<int>{12,12},
                             "level3.json", "level_circle"),
            new CStageTarget(new List<int>{1,4},
                             new List<int>{21,21},
                             "level4.json", "level_circle"),
            new CStageTarget(new List<int>{4,5},
                             new List<int>{18,18},
                             "level5.json", "level_circle"),
            new CStageTarget(new List<int>{2,6},
                             new List<int>{18,18},
                             "level6.json", "level_circle"),
            new CStageTarget(new List<int>{4,5},
                             new List<int>{22,22},
                             "level7.json", "level_circle"),
            new CStageTarget(new List<int>{1,4},
                             new List<int>{28,28},
                             "level8.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{6},
                             "level9.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{18},
                             "level10.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{23},
                             "level11.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6},
                             new List<int>{16,16,16},
                             "level12.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4,5},
                             new List<int>{13,13,13,13},
                             "level13.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{25},
                             "level14.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{56},
                             "level15.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{35},
                             "level16.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{32},
                             "level17.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{7},
                             "level18.json", "level_circle"),
            new CStageTarget(new List<int>{1,-4},
                             new List<int>{40,32},
                             "level19.json", "level_circle"),
            new CStageTarget(new List<int>{-4,4,5},
                             new List<int>{57,15,15},
                             "level20.json", "level_circle"),
            new CStageTarget(new List<int>{2,4},
                             new List<int>{20,20},
                             "level21.json", "level_circle"),
            new CStageTarget(new List<int>{4,5},
                             new List<int>{36,36},
                             "level22.json", "level_circle"),
            new CStageTarget(new List<int>{4,6,7},
                             new List<int>{30,30,30},
                             "level23.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{30},
                             "level24.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{12},
                             "level25.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{47},
                             "level26.json", "level_circle"),
            new CStageTarget(new List<int>{1,-4},
                             new List<int>{45,22},
                             "level27.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{50},
                             "level28.json", "level_circle"),
            new CStageTarget(new List<int>{4,5},
                             new List<int>{30,30},
                             "level29.json", "level_circle"),
            new CStageTarget(new List<int>{1,4,5,6},
                             new List<int>{25,25,25,25},
                             "level30.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,6},
                             new List<int>{25,25,25},
                             "level31.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{33},
                             "level32.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6},
                             new List<int>{29,29,29},
                             "level33.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{20},
                             "level34.json", "level_circle"),
            new CStageTarget(new List<int>{4,5},
                             new List<int>{25,25},
                             "level35.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{35},
                             "level36.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6},
                             new List<int>{18,18,18},
                             "level37.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{35},
                             "level38.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6,7},
                             new List<int>{30,30,30,30},
                             "level39.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{20,20,20},
                             "level40.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{28,22,22},
                             "level41.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{36,36,28},
                             "level42.json", "level_circle"),
            new CStageTarget(new List<int>{1,4,6},
                             new List<int>{28,28,21},
                             "level43.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{24},
                             "level44.json", "level_circle"),
            new CStageTarget(new List<int>{-21,4,5},
                             new List<int>{37,35,35},
                             "level45.json", "level_circle"),
            new CStageTarget(new List<int>{-4,4,5,6},
                             new List<int>{22,20,20,20},
                             "level46.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{23},
                             "level47.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{34},
                             "level48.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{41},
                             "level49.json", "level_circle"),
            new CStageTarget(new List<int>{4,1},
                             new List<int>{36,36},
                             "level50.json", "level_circle"),
            new CStageTarget(new List<int>{-21,1,4},
                             new List<int>{42,29,29},
                             "level51.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{43},
                             "level52.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,5, 6},
                             new List<int>{39,39,39,39},
                             "level53.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{41},
                             "level54.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6,7},
                             new List<int>{25,25,25,25},
                             "level55.json", "level_circle"),
            new CStageTarget(new List<int>{-33},
                             new List<int>{25},
                             "level56.json", "level_circle"),
            new CStageTarget(new List<int>{2, 5, -33},
                             new List<int>{20, 20, 13},
                             "level57.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,5,-33},
                             new List<int>{12,12,12,33},
                             "level58.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,5,-4},
                             new List<int>{21,21,21,13},
                             "level59.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,5,-4},
                             new List<int>{22,22,22,12},
                             "level60.json", "level_circle"),
            new CStageTarget(new List<int>{-33, -4},
                             new List<int>{20, 15},
                             "level61.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,5,-21},
                             new List<int>{35,35,35,50},
                             "level62.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6,-33},
                             new List<int>{25,25,25,16},
                             "level63.json", "level_circle"),
            new CStageTarget(new List<int>{1,2, -33},
                             new List<int>{20, 20, 21},
                             "level64.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,5,-33},
                             new List<int>{21,21,21,25},
                             "level65.json", "level_circle"),
            new CStageTarget(new List<int>{-4, -33},
                             new List<int>{13,12},
                             "level66.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,-4},
                             new List<int>{25,25,8},
                             "level67.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{24,24,24},
                             "level68.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{13},
                             "level69.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{40,40,40},
                             "level70.json", "level_circle"),
            new CStageTarget(new List<int>{-33},
                             new List<int>{6},
                             "level71.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4,-21},
                             new List<int>{35,35,35,32},
                             "level72.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4,-21},
                             new List<int>{34,34,34,25},
                             "level73.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6,-21},
                             new List<int>{22,22,22,26},
                             "level74.json", "level_circle"),
            new CStageTarget(new List<int>{-51},
                             new List<int>{18},
                             "level75.json", "level_circle"),
            new CStageTarget(new List<int>{-51, 4,5},
                             new List<int>{15,26,26},
                             "level76.json", "level_circle"),
            new CStageTarget(new List<int>{-51, 4,5},
                             new List<int>{10,25,25},
                             "level77.json", "level_circle"),
            new CStageTarget(new List<int>{-4,-51},
                             new List<int>{20,16},
                             "level78.json", "level_circle"),
            new CStageTarget(new List<int>{-4,-51},
                             new List<int>{8,18},
                             "level79.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,5,-51},
                             new List<int>{38,38,38,19},
                             "level80.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4,-51},
                             new List<int>{39,39,39,18},
                             "level81.json", "level_circle"),
            new CStageTarget(new List<int>{-21, -51},
                             new List<int>{24, 20},
                             "level82.json", "level_circle"),
            new CStageTarget(new List<int>{-33, -51},
                             new List<int>{20, 20},
                             "level83.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,-51, -4},
                             new List<int>{21,21,12,6},
                             "level84.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{56},
                             "level85.json", "level_circle"),
            new CStageTarget(new List<int>{1,5,6,-51},
                             new List<int>{26,26,26,10},
                             "level86.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,5,-51},
                             new List<int>{29,29,29,16},
                             "level87.json", "level_circle"),
            new CStageTarget(new List<int>{2,4,-51},
                             new List<int>{43,43,15},
                             "level88.json", "level_circle"),
            new CStageTarget(new List<int>{4,5,6,-21},
                             new List<int>{30,30,30,36},
                             "level89.json", "level_circle"),
            new CStageTarget(new List<int>{4,6,-4,-51},
                             new List<int>{26,26,10,12},
                             "level90.json", "level_circle"),
            new CStageTarget(new List<int>{-33, -51, -4},
                             new List<int>{15,18,22},
                             "level91.json", "level_circle"),
             new CStageTarget(new List<int>{4,5,6,-51},
                             new List<int>{33,33,33,18},
                             "level92.json", "level_circle"),
            new CStageTarget(new List<int>{1},
                             new List<int>{35},
                             "level93.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{23,23,23},
                             "level94.json", "level_circle"),
            new CStageTarget(new List<int>{4},
                             new List<int>{43},
                             "level95.json", "level_circle"),
            new CStageTarget(new List<int>{4},
                             new List<int>{29},
                             "level96.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,5},
                             new List<int>{28,28,41},
                             "level97.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4},
                             new List<int>{19,19,19},
                             "level98.json", "level_circle"),
            new CStageTarget(new List<int>{6},
                             new List<int>{15},
                             "level99.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{15},
                             "level100.json", "level_circle"),
            new CStageTarget(new List<int>{4,6},
                             new List<int>{28,35},
                             "level101.json", "level_circle"),
            new CStageTarget(new List<int>{2,6,-51},
                             new List<int>{25,25,10},
                             "level102.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,4,5},
                             new List<int>{26,26,26,26},
                             "level103.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{14},
                             "level104.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{6},
                             "level105.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{24},
                             "level106.json", "level_circle"),
            new CStageTarget(new List<int>{1},
                             new List<int>{21},
                             "level107.json", "level_circle"),
            new CStageTarget(new List<int>{1, 5},
                             new List<int>{9, 27},
                             "level108.json", "level_circle"),
            new CStageTarget(new List<int>{-4, 2,4,6},
                             new List<int>{16, 26,26,11},
                             "level109.json", "level_circle"),
            new CStageTarget(new List<int>{-4, 2,4},
                             new List<int>{28, 26,13},
                             "level110.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{13},
                             "level111.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,6},
                             new List<int>{36,36,36},
                             "level112.json", "level_circle"),
            new CStageTarget(new List<int>{1,2,5},
                             new List<int>{52,52,52},
                             "level113.json", "level_circle"),
            new CStageTarget(new List<int>{-4,2,5,4},
                             new List<int>{16, 32,32,11},
                             "level114.json", "level_circle"),
            new CStageTarget(new List<int>{-4,4},
                             new List<int>{17, 9},
                             "level115.json", "level_circle"),
            new CStageTarget(new List<int>{-4, 2,4},
                             new List<int>{14, 26,27},
                             "level116.json", "level_circle"),
            new CStageTarget(new List<int>{-4, 5,6},
                             new List<int>{12, 33,33},
                             "level117.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{20},
                             "level118.json", "level_circle"),
            new CStageTarget(new List<int>{-21},
                             new List<int>{24},
                             "level119.json", "level_circle"),
            new CStageTarget(new List<int>{-4},
                             new List<int>{21},
                             "level120.json", "level_circle"),
            new CStageTarget(new List<int>{2, 4, 6, -51},
                             new List<int>{32, 32,8,18},
                             "level121.json", "level_circle"),
            new CStageTarget(new List<int>{-21, 6, -51},
                             new List<int>{32, 12,15},
                             "level122.json", "level_circle"),
        };

        // The ranges 1-20, 21-40, 41-55, 56-74, 75-92, 93-106 and 107-122 meet with no gap or
        // overlap. Counting both ends, they hold 20, 20, 15, 19, 18, 14 and 16 numbers, 122 in
        // all. That equals targets.Count and the highest file number, so number n names level
        // n.json, found at targets[n - 1]. Nothing links this list to targets: adding levels there
        // leaves these bounds as they are unless they are edited by hand.
        stagelist = new List<CStage>{
            new CStage(1, 20),
            new CStage(21, 40),
            new CStage(41, 55),
            new CStage(56, 74),
            new CStage(75, 92),
            new CStage(93, 106),
            new CStage(107, 122)
        };

    }
    /// <summary>
    /// Goal data for one level: a list of (index, number) items plus a data file name and a level
    /// name. It is nested in select_stage, so outside code refers to it as
    /// select_stage.CStageTarget.
    /// </summary>
    public class CStageTarget
    {
        /// <summary>
        /// Builds targetlist from two parallel lists. lN defaults to "1" when the argument is
        /// omitted. A null inds or nums throws NullReferenceException at the length check before
        /// anything is stored.
        /// </summary>
        public CStageTarget(List<int> inds, List<int> nums, string dir, string lN = "1")
        {
            // The lists are paired by position, so unequal lengths cannot be matched. For example,
            // {1,4} with {21} would leave index 4 with no number, and nums[1] would be out of
            // range.
            if (inds.Count != nums.Count)
            {
                // Returning here skips both the loop and the string assignments. The object keeps
                // an empty targetlist and string.Empty for dataDir and levelName. No error is
                // raised, so the only visible sign is an entry with zero items and blank names.
                return;
            }

            // Walks both lists with the same i. The equal-length check above keeps nums[i] in
            // range whenever inds[i] is.
            for (int i = 0; i < inds.Count; i++)
            {
                // A fresh CTargetItem is created for each pair, so entries never share items. The
                // int values are copied out of the lists, and the lists themselves are not kept,
                // so later changes to inds or nums do not reach targetlist.
                var item = new CTargetItem();
                item.index = inds[i];
                item.number = nums[i];
                // Items are appended in input order. Repeated index values are not merged; each
                // becomes its own item.
                targetlist.Add(item);
            }

            // Set only after the loop, and only on the equal-length path. The file name is stored
            // as given and is not checked or opened here.
            dataDir = dir;
            levelName = lN;
        }

        /// <summary>
        /// Initialized at declaration, which runs before the constructor body. The Add calls above
        /// therefore always have a list, and on the early-return path the list is empty rather than
        /// null.
        /// </summary>
        public List<CTargetItem> targetlist = new List<CTargetItem>();

        /// <summary>
        /// Stays string.Empty when the input lists differ in length; otherwise it holds the dir
        /// argument.
        /// </summary>
        public string dataDir = string.Empty;

        /// <summary>
        /// Stays string.Empty on the early-return path; otherwise it holds lN, or "1" when the
        /// caller omitted it.
        /// </summary>
        public string levelName = string.Empty;


        /// <summary>
        /// Holds one pair. Because it is a class, code that reads an item from targetlist gets a
        /// reference, and changing its fields changes the stored entry.
        /// </summary>
        public class CTargetItem
        {
            /// <summary>
            /// Copied from inds at this position. It may be negative, as many entries in the table
            /// are.
            /// </summary>
            public int index;
            /// <summary>
            /// Copied from nums at the same position as index, so index and number always come from
            /// one column of the input.
            /// </summary>
            public int number;
        }
    }


    /// <summary>
    /// A pair of bounds over level numbers. Nothing checks that min is at most max or that either
    /// bound fits the size of targets.
    /// </summary>
    public class CStage
    {
        /// <summary>
        /// Stores both arguments unchanged, in the order lower then upper.
        /// </summary>
        public CStage(int min, int max)
        {
            minIdx = min; maxIdx = max;
        }
        /// <summary>
        /// In stagelist, each lower bound is the previous range's upper bound plus one, starting at
        /// 1: 21 follows 20, 41 follows 40, and so on through 107 after 106.
        /// </summary>
        public int minIdx;
        /// <summary>
        /// In stagelist, the last upper bound is 122, the same as the number of entries in targets
        /// and the highest level file number.
        /// </summary>
        public int maxIdx;
    }


}
