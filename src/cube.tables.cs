/*
 * Fills, in the parameterless constructor, every lookup table the cube component reads. It creates
 * empty working lists for the board grids and for each elimination pass, maps from level-data
 * codes to dense positions, and name lists that sort object names by kind and colour. It also
 * builds the trans2index map, which steps an obstacle or chained jelly to its next stage, along
 * with goal groups for level targets and the score tables. Most colour lists share one order
 * (green, blue, yellow, pink, cyan, orange, purred, red), so one colour position picks the same
 * colour across them. Because several lists are parallel by position, an entry edited in one must
 * be edited at the same position in its partners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class cube : MonoBehaviour
{
	/// <summary>
	/// Unity creates the component itself, so this constructor runs when an instance is made,
	/// before any of its callbacks. The body only builds collections and vector values. It reads
	/// the constStr_ and constI_ members, which hold their values here only if they are constants,
	/// statics or have field initializers, because C# runs those before the constructor body. Every
	/// Dictionary below is filled through Add, so two keys that evaluate to the same value make the
	/// constructor throw ArgumentException.
	/// </summary>
	public cube()
	{
		// The grids start with no rows, so reading any index throws ArgumentOutOfRangeException
		// until rows are added. matrixPoss holds Vector3 values, while matrix, baseMatrix and
		// upMatrix hold GameObject references.
		this.matrix = new List<List<GameObject>>();
		this.matrixPoss = new List<List<Vector3>>();
		// baseMatrix and upMatrix are separate grid objects from matrix, so adding rows to one
		// leaves the others empty.
		this.baseMatrix = new List<List<GameObject>>();
		this.upMatrix = new List<List<GameObject>>();
		this.space_width = 200f;
		this.space_height = 200f;
		// Each list from here through rainbowPosList starts empty and is an instance field, so
		// every cube component owns its own copies.
		this.awardlist = new List<Vector2>();
		this.awardAnimList = new List<CAwardAnimItem>();
		this.fallingspeed = 0.3f;
		// canjellylist, samecolorJellylist and lightningElelist each use their own item struct and
		// have no entries until other methods add them.
		this.canjellylist = new List<sCanJellyItem>();
		this.samecolorJellylist = new List<sSameColorJellyItem>();
		this.lightningElelist = new List<sLightningEleItem>();
		this.deltaCount = 200;
		// Scales x and y to 0.55 and leaves z at 1.
		this.cubeScale = new Vector3(0.55f, 0.55f, 1f);
		// elimlist, elimproplist, elimelelist and elimpropAddlist each hold a different item type.
		// elimbaselist and elimuplist hold plain Vector2 values, while the _multi list below uses
		// sElimBaseMultiItem.
		this.elimlist = new List<ElimItem>();
		this.elimproplist = new List<ElimPropItem>();
		this.elimelelist = new List<ElimEleItem>();
		this.elimpropAddlist = new List<ElimPropAddItem>();
		this.elimbaselist = new List<Vector2>();
		this.elimbaselist_multi = new List<sElimBaseMultiItem>();
		this.elimuplist = new List<Vector2>();
		// elimedJellys_destroy holds GameObject references, while the _transform lists hold
		// Vector3 values, and the _multi one holds sMultiTransformItem entries.
		this.elimedJellys_destroy = new List<GameObject>();
		this.elimedJellys_transform = new List<Vector3>();
		this.elimedbase_transform = new List<Vector3>();
		this.elimedup_transform = new List<Vector3>();
		this.elimedbase_transform_multi = new List<sMultiTransformItem>();
		// elimAnimlist uses the same ElimPropItem type as elimproplist but is a separate list.
		this.elimAnimlist = new List<ElimPropItem>();
		this.rainbowPosList = new List<sRainbowPosItem>();
		// The four offsets are every (x, y) with x and y in {0, 1}, which are the cells of a 2×2
		// block measured from its (0,0) corner. Adding them to an anchor of (3,5) gives (3,5),
		// (3,6), (4,5) and (4,6).
		List<Vector2> maskposs = new List<Vector2>();
		maskposs.Add(new Vector2(0f, 0f));
		maskposs.Add(new Vector2(0f, 1f));
		maskposs.Add(new Vector2(1f, 0f));
		maskposs.Add(new Vector2(1f, 1f));
		// The field takes the local list itself, not a copy, so maskposs and rainbow4_maskposs are
		// the same object.
		this.rainbow4_maskposs = maskposs;
		// fallpathlist holds sFallingpath items and colmakenumbers holds plain ints; both start
		// empty.
		this.fallpathlist = new List<sFallingpath>();
		this.colmakenumbers = new List<int>();
		// Maps each key from 0 through 8 to itself, so a lookup returns its input for those nine
		// codes. Any other key is absent: TryGetValue reports false and the indexer throws
		// KeyNotFoundException.
		this.index_data2obj = new Dictionary<int, int>
		{
			{
				0,
				0
			},
			{
				1,
				1
			},
			{
				2,
				2
			},
			{
				3,
				3
			},
			{
				4,
				4
			},
			{
				5,
				5
			},
			{
				6,
				6
			},
			{
				7,
				7
			},
			{
				8,
				8
			}
		};
		// Maps 19 level-data codes to the positions 0 through 18 in the order listed; for example,
		// constI_ele_ice_middle gives 3 and constI_ele_bomb3 gives 18. Some keys are static
		// members read through cube and others are instance members read through this. All 19 must
		// differ, or Add throws. A code not listed has no entry.
		this.index_data2ele = new Dictionary<int, int>
		{
			{
				cube.constI_block,
				0
			},
			{
				cube.constI_pass,
				1
			},
			{
				cube.constI_ele_ice,
				2
			},
			{
				cube.constI_ele_ice_middle,
				3
			},
			{
				cube.constI_ele_ice_large,
				4
			},
			{
				this.constI_ele_grass,
				5
			},
			{
				this.constI_ele_leaf,
				6
			},
			{
				this.constI_ele_flower,
				7
			},
			{
				this.constI_ele_rainbowIce,
				8
			},
			{
				this.constI_ele_stickSweet1,
				9
			},
			{
				this.constI_ele_stickSweet2,
				10
			},
			{
				this.constI_ele_stickSweet3,
				11
			},
			{
				cube.constI_ele_rainDrop,
				12
			},
			{
				this.constI_ele_samecolor1,
				13
			},
			{
				this.constI_ele_samecolor2,
				14
			},
			{
				this.constI_ele_samecolor3,
				15
			},
			{
				this.constI_ele_bomb,
				16
			},
			{
				this.constI_ele_bomb2,
				17
			},
			{
				this.constI_ele_bomb3,
				18
			}
		};
		// The three base codes take positions 0 to 2 and the two rainbow codes take 3 and 4. This
		// matches baseEleNames followed by baseMultiEleNames.
		this.index_data2baseEle = new Dictionary<int, int>
		{
			{
				this.constI_baseEle1,
				0
			},
			{
				this.constI_baseEle2,
				1
			},
			{
				this.constI_baseEle3,
				2
			},
			{
				cube.constI_ele_rainbow4,
				3
			},
			{
				cube.constI_ele_rainbow6,
				4
			}
		};
		// The three cloud codes map to 0, 1 and 2, in the same order as upEleNames.
		this.index_data2upEle = new Dictionary<int, int>
		{
			{
				this.constI_ele_cloud1,
				0
			},
			{
				this.constI_ele_cloud2,
				1
			},
			{
				this.constI_ele_cloud3,
				2
			}
		};
		// The jellyLineHor, jellyLineVer, jellyCracker and jellyCross index lists use this same
		// colour order. So does each eight-name block of propJellyNames, so one colour position
		// picks the same colour in all of them.
		this.normalJellyNames = new List<string>
		{
			this.constStr_jelly_green,
			this.constStr_jelly_blue,
			this.constStr_jelly_yellow,
			this.constStr_jelly_pink,
			this.constStr_jelly_cyan,
			this.constStr_jelly_orange,
			this.constStr_jelly_purred,
			this.constStr_jelly_red
		};
		// Position i holds the horizontal-line code for colour i of normalJellyNames; for example,
		// 2 gives constI_jellyLineHor_yellow.
		this.jellyLineHorIndexes = new List<int>
		{
			this.constI_jellyLineHor_green,
			this.constI_jellyLineHor_blue,
			this.constI_jellyLineHor_yellow,
			this.constI_jellyLineHor_pink,
			this.constI_jellyLineHor_cyan,
			this.constI_jellyLineHor_orange,
			this.constI_jellyLineHor_purred,
			this.constI_jellyLineHor_red
		};
		// Holds the vertical-line codes in the same eight-colour order as jellyLineHorIndexes.
		this.jellyLineVerIndexes = new List<int>
		{
			this.constI_jellyLineVer_green,
			this.constI_jellyLineVer_blue,
			this.constI_jellyLineVer_yellow,
			this.constI_jellyLineVer_pink,
			this.constI_jellyLineVer_cyan,
			this.constI_jellyLineVer_orange,
			this.constI_jellyLineVer_purred,
			this.constI_jellyLineVer_red
		};
		// The green entry is a static member read through cube, while the other seven are instance
		// members; the colour order is unchanged.
		this.jellyCrackerIndexes = new List<int>
		{
			cube.constI_jellyCracker_green,
			this.constI_jellyCracker_blue,
			this.constI_jellyCracker_yellow,
			this.constI_jellyCracker_pink,
			this.constI_jellyCracker_cyan,
			this.constI_jellyCracker_orange,
			this.constI_jellyCracker_purred,
			this.constI_jellyCracker_red
		};
		// Holds the cross codes in the shared colour order; position 7 is red.
		this.jellyCrossIndexes = new List<int>
		{
			this.constI_jellyCross_green,
			this.constI_jellyCross_blue,
			this.constI_jellyCross_yellow,
			this.constI_jellyCross_pink,
			this.constI_jellyCross_cyan,
			this.constI_jellyCross_orange,
			this.constI_jellyCross_purred,
			this.constI_jellyCross_red
		};
		// Holds six blocks of eight, each in colour order: horizontal line, vertical line,
		// cracker, cross, bomb and atomic. A name's position is block*8 + colour. So cracker
		// (block 2) yellow (colour 2) sits at 2*8+2 = 18, and the red atomic name is last, at
		// 5*8+7 = 47.
		this.propJellyNames = new List<string>
		{
			this.constStr_jellyLineHor_green,
			this.constStr_jellyLineHor_blue,
			this.constStr_jellyLineHor_yellow,
			this.constStr_jellyLineHor_pink,
			this.constStr_jellyLineHor_cyan,
			this.constStr_jellyLineHor_orange,
			this.constStr_jellyLineHor_purred,
			this.constStr_jellyLineHor_red,
			this.constStr_jellyLineVer_green,
			this.constStr_jellyLineVer_blue,
			this.constStr_jellyLineVer_yellow,
			this.constStr_jellyLineVer_pink,
			this.constStr_jellyLineVer_cyan,
			this.constStr_jellyLineVer_orange,
			this.constStr_jellyLineVer_purred,
			this.constStr_jellyLineVer_red,
			this.constStr_jellyCracker_green,
			this.constStr_jellyCracker_blue,
			this.constStr_jellyCracker_yellow,
			this.constStr_jellyCracker_pink,
			this.constStr_jellyCracker_cyan,
			this.constStr_jellyCracker_orange,
			this.constStr_jellyCracker_purred,
			this.constStr_jellyCracker_red,
			this.constStr_jellyCross_green,
			this.constStr_jellyCross_blue,
			this.constStr_jellyCross_yellow,
			this.constStr_jellyCross_pink,
			this.constStr_jellyCross_cyan,
			this.constStr_jellyCross_orange,
			this.constStr_jellyCross_purred,
			this.constStr_jellyCross_red,
			this.constStr_jellyBomb_green,
			this.constStr_jellyBomb_blue,
			this.constStr_jellyBomb_yellow,
			this.constStr_jellyBomb_pink,
			this.constStr_jellyBomb_cyan,
			this.constStr_jellyBomb_orange,
			this.constStr_jellyBomb_purred,
			this.constStr_jellyBomb_red,
			this.constStr_jellyAtomic_green,
			this.constStr_jellyAtomic_blue,
			this.constStr_jellyAtomic_yellow,
			this.constStr_jellyAtomic_pink,
			this.constStr_jellyAtomic_cyan,
			this.constStr_jellyAtomic_orange,
			this.constStr_jellyAtomic_purred,
			this.constStr_jellyAtomic_red
		};
		// Each of these four arrays holds a single name. The two block arrays both hold
		// constStr_block and the two pass arrays both hold constStr_pass, but every array is a
		// separate object.
		this.blockNames_row = new string[]
		{
			this.constStr_block
		};
		this.blockNames_col = new string[]
		{
			this.constStr_block
		};
		this.passNames_row = new string[]
		{
			this.constStr_pass
		};
		this.passNames_col = new string[]
		{
			this.constStr_pass
		};
		// Holds 45 names: three tiers of chain jelly (24), the eight cans, three ice stages,
		// rainbow ice, three samecolor names, three clouds and three bombs. The cans come in the
		// order green, blue, yellow, pink, orange, cyan, purred, red, so orange comes before cyan,
		// the reverse of normalJellyNames.
		this.blockEleNames_row = new string[]
		{
			this.constStr_jellyChain_green,
			this.constStr_jellyChain_blue,
			this.constStr_jellyChain_yellow,
			this.constStr_jellyChain_pink,
			this.constStr_jellyChain_cyan,
			this.constStr_jellyChain_orange,
			this.constStr_jellyChain_purred,
			this.constStr_jellyChain_red,
			this.constStr_jellyChain_tight_green,
			this.constStr_jellyChain_tight_blue,
			this.constStr_jellyChain_tight_yellow,
			this.constStr_jellyChain_tight_pink,
			this.constStr_jellyChain_tight_cyan,
			this.constStr_jellyChain_tight_orange,
			this.constStr_jellyChain_tight_purred,
			this.constStr_jellyChain_tight_red,
			this.constStr_jellyChain_tightER_green,
			this.constStr_jellyChain_tightER_blue,
			this.constStr_jellyChain_tightER_yellow,
			this.constStr_jellyChain_tightER_pink,
			this.constStr_jellyChain_tightER_cyan,
			this.constStr_jellyChain_tightER_orange,
			this.constStr_jellyChain_tightER_purred,
			this.constStr_jellyChain_tightER_red,
			this.constStr_ele_can_green,
			this.constStr_ele_can_blue,
			this.constStr_ele_can_yellow,
			this.constStr_ele_can_pink,
			this.constStr_ele_can_orange,
			this.constStr_ele_can_cyan,
			this.constStr_ele_can_purred,
			this.constStr_ele_can_red,
			this.constStr_ele_ice,
			this.constStr_ele_ice_middle,
			this.constStr_ele_ice_large,
			this.constStr_ele_rainbowIce,
			this.constStr_ele_samecolor1,
			this.constStr_ele_samecolor2,
			this.constStr_ele_samecolor3,
			this.constStr_ele_cloud1,
			this.constStr_ele_cloud2,
			this.constStr_ele_cloud3,
			this.constStr_ele_bomb,
			this.constStr_ele_bomb2,
			this.constStr_ele_bomb3
		};
		// Holds the same 45 names, in the same order, as blockEleNames_row. It is a separate
		// array, so a change to one must be repeated in the other to keep them equal.
		this.blockEleNames_col = new string[]
		{
			this.constStr_jellyChain_green,
			this.constStr_jellyChain_blue,
			this.constStr_jellyChain_yellow,
			this.constStr_jellyChain_pink,
			this.constStr_jellyChain_cyan,
			this.constStr_jellyChain_orange,
			this.constStr_jellyChain_purred,
			this.constStr_jellyChain_red,
			this.constStr_jellyChain_tight_green,
			this.constStr_jellyChain_tight_blue,
			this.constStr_jellyChain_tight_yellow,
			this.constStr_jellyChain_tight_pink,
			this.constStr_jellyChain_tight_cyan,
			this.constStr_jellyChain_tight_orange,
			this.constStr_jellyChain_tight_purred,
			this.constStr_jellyChain_tight_red,
			this.constStr_jellyChain_tightER_green,
			this.constStr_jellyChain_tightER_blue,
			this.constStr_jellyChain_tightER_yellow,
			this.constStr_jellyChain_tightER_pink,
			this.constStr_jellyChain_tightER_cyan,
			this.constStr_jellyChain_tightER_orange,
			this.constStr_jellyChain_tightER_purred,
			this.constStr_jellyChain_tightER_red,
			this.constStr_ele_can_green,
			this.constStr_ele_can_blue,
			this.constStr_ele_can_yellow,
			this.constStr_ele_can_pink,
			this.constStr_ele_can_orange,
			this.constStr_ele_can_cyan,
			this.constStr_ele_can_purred,
			this.constStr_ele_can_red,
			this.constStr_ele_ice,
			this.constStr_ele_ice_middle,
			this.constStr_ele_ice_large,
			this.constStr_ele_rainbowIce,
			this.constStr_ele_samecolor1,
			this.constStr_ele_samecolor2,
			this.constStr_ele_samecolor3,
			this.constStr_ele_cloud1,
			this.constStr_ele_cloud2,
			this.constStr_ele_cloud3,
			this.constStr_ele_bomb,
			this.constStr_ele_bomb2,
			this.constStr_ele_bomb3
		};
		// Holds 19 names: flower, grass and leaf, then the eight lightning names and the eight
		// stop names, both sets in the normalJellyNames colour order.
		this.passEleNames = new string[]
		{
			this.constStr_ele_flower,
			this.constStr_ele_grass,
			this.constStr_ele_leaf,
			this.constStr_ele_lightning_green,
			this.constStr_ele_lightning_blue,
			this.constStr_ele_lightning_yellow,
			this.constStr_ele_lightning_pink,
			this.constStr_ele_lightning_cyan,
			this.constStr_ele_lightning_orange,
			this.constStr_ele_lightning_purred,
			this.constStr_ele_lightning_red,
			this.constStr_ele_lightning_green_stop,
			this.constStr_ele_lightning_blue_stop,
			this.constStr_ele_lightning_yellow_stop,
			this.constStr_ele_lightning_pink_stop,
			this.constStr_ele_lightning_cyan_stop,
			this.constStr_ele_lightning_orange_stop,
			this.constStr_ele_lightning_purred_stop,
			this.constStr_ele_lightning_red_stop
		};
		// Holds together the single names of blockNames_row and passNames_row.
		this.emptyNames = new string[]
		{
			this.constStr_block,
			this.constStr_pass
		};
		// The first entry is a literal rather than a field. "(Clone)" is the suffix Unity adds to
		// an object's name when Instantiate creates it, so this entry matches instantiated rainbow
		// jellies by name. For obstacles that step down in trans2index, only the final stage is
		// listed: ice, baseEle1, flower, stickSweet1, cloud1 and the lightning stop names. The
		// earlier stages, which trans2index maps onward, are absent.
		this.destroyNames = new string[]
		{
			"jelly_rainbow(Clone)",
			this.constStr_jelly_green,
			this.constStr_jelly_blue,
			this.constStr_jelly_yellow,
			this.constStr_jelly_pink,
			this.constStr_jelly_cyan,
			this.constStr_jelly_orange,
			this.constStr_jelly_purred,
			this.constStr_jelly_red,
			this.constStr_jellyCracker_green,
			this.constStr_jellyCracker_blue,
			this.constStr_jellyCracker_yellow,
			this.constStr_jellyCracker_pink,
			this.constStr_jellyCracker_cyan,
			this.constStr_jellyCracker_orange,
			this.constStr_jellyCracker_purred,
			this.constStr_jellyCracker_red,
			this.constStr_jellyCross_green,
			this.constStr_jellyCross_blue,
			this.constStr_jellyCross_yellow,
			this.constStr_jellyCross_pink,
			this.constStr_jellyCross_cyan,
			this.constStr_jellyCross_orange,
			this.constStr_jellyCross_purred,
			this.constStr_jellyCross_red,
			this.constStr_jellyBomb_green,
			this.constStr_jellyBomb_blue,
			this.constStr_jellyBomb_yellow,
			this.constStr_jellyBomb_pink,
			this.constStr_jellyBomb_cyan,
			this.constStr_jellyBomb_orange,
			this.constStr_jellyBomb_purred,
			this.constStr_jellyBomb_red,
			this.constStr_jellyAtomic_green,
			this.constStr_jellyAtomic_blue,
			this.constStr_jellyAtomic_yellow,
			this.constStr_jellyAtomic_pink,
			this.constStr_jellyAtomic_cyan,
			this.constStr_jellyAtomic_orange,
			this.constStr_jellyAtomic_purred,
			this.constStr_jellyAtomic_red,
			this.constStr_jellyLineHor_green,
			this.constStr_jellyLineHor_blue,
			this.constStr_jellyLineHor_yellow,
			this.constStr_jellyLineHor_pink,
			this.constStr_jellyLineHor_cyan,
			this.constStr_jellyLineHor_orange,
			this.constStr_jellyLineHor_purred,
			this.constStr_jellyLineHor_red,
			this.constStr_jellyLineVer_green,
			this.constStr_jellyLineVer_blue,
			this.constStr_jellyLineVer_yellow,
			this.constStr_jellyLineVer_pink,
			this.constStr_jellyLineVer_cyan,
			this.constStr_jellyLineVer_orange,
			this.constStr_jellyLineVer_purred,
			this.constStr_jellyLineVer_red,
			this.constStr_ele_ice,
			this.constStr_baseEle1,
			this.constStr_ele_flower,
			this.constStr_ele_rainbowIce,
			this.constStr_ele_stickSweet1,
			this.constStr_ele_cloud1,
			this.constStr_ele_lightning_green_stop,
			this.constStr_ele_lightning_blue_stop,
			this.constStr_ele_lightning_yellow_stop,
			this.constStr_ele_lightning_pink_stop,
			this.constStr_ele_lightning_cyan_stop,
			this.constStr_ele_lightning_orange_stop,
			this.constStr_ele_lightning_purred_stop,
			this.constStr_ele_lightning_red_stop,
			this.constStr_jelly_piece_green,
			this.constStr_jelly_piece_blue,
			this.constStr_jelly_piece_yellow,
			this.constStr_jelly_piece_pink,
			this.constStr_jelly_piece_orange,
			this.constStr_jelly_piece_cyan,
			this.constStr_jelly_piece_purred,
			this.constStr_jelly_piece_red,
			this.constStr_ele_rainDrop
		};
		// Holds 14 names: the eight cans (orange before cyan), the three samecolor names and the
		// three bombs. It includes no plain or special jelly name.
		this.selfTransformNames = new string[]
		{
			this.constStr_ele_can_green,
			this.constStr_ele_can_blue,
			this.constStr_ele_can_yellow,
			this.constStr_ele_can_pink,
			this.constStr_ele_can_orange,
			this.constStr_ele_can_cyan,
			this.constStr_ele_can_purred,
			this.constStr_ele_can_red,
			this.constStr_ele_samecolor1,
			this.constStr_ele_samecolor2,
			this.constStr_ele_samecolor3,
			this.constStr_ele_bomb,
			this.constStr_ele_bomb2,
			this.constStr_ele_bomb3
		};
		// The groups built below overlap. "jelly_rainbow(Clone)" is in all eight colour groups,
		// and each coloured rainbow ice name is in two groups, so a name alone does not identify
		// one group.
		List<List<string>> groups = new List<List<string>>();
		// Each groups.Add here appends to the one collection that becomes elimGroups.
		List<string> group = new List<string>();
		// Each of the first eight groups holds 12 names. It opens with the rainbow jelly, then
		// lists the plain jelly, the three chain tiers, cracker, bomb, atomic, cross and both line
		// names of one colour, and ends with that colour's rainbow ice literal.
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_green);
		group.Add(this.constStr_jellyChain_green);
		group.Add(this.constStr_jellyChain_tight_green);
		group.Add(this.constStr_jellyChain_tightER_green);
		group.Add(this.constStr_jellyCracker_green);
		group.Add(this.constStr_jellyBomb_green);
		group.Add(this.constStr_jellyAtomic_green);
		group.Add(this.constStr_jellyCross_green);
		group.Add(this.constStr_jellyLineHor_green);
		group.Add(this.constStr_jellyLineVer_green);
		// The coloured rainbow ice names are string literals. They differ from
		// constStr_ele_rainbowIce, the single rainbow ice name used in the other lists.
		group.Add("ele_rainbowIce_green");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_blue);
		group.Add(this.constStr_jellyChain_blue);
		group.Add(this.constStr_jellyChain_tight_blue);
		group.Add(this.constStr_jellyChain_tightER_blue);
		group.Add(this.constStr_jellyCracker_blue);
		group.Add(this.constStr_jellyBomb_blue);
		group.Add(this.constStr_jellyAtomic_blue);
		group.Add(this.constStr_jellyCross_blue);
		group.Add(this.constStr_jellyLineHor_blue);
		group.Add(this.constStr_jellyLineVer_blue);
		group.Add("ele_rainbowIce_blue");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_yellow);
		group.Add(this.constStr_jellyChain_yellow);
		group.Add(this.constStr_jellyChain_tight_yellow);
		group.Add(this.constStr_jellyChain_tightER_yellow);
		group.Add(this.constStr_jellyCracker_yellow);
		group.Add(this.constStr_jellyBomb_yellow);
		group.Add(this.constStr_jellyAtomic_yellow);
		group.Add(this.constStr_jellyCross_yellow);
		group.Add(this.constStr_jellyLineHor_yellow);
		group.Add(this.constStr_jellyLineVer_yellow);
		group.Add("ele_rainbowIce_yellow");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_pink);
		group.Add(this.constStr_jellyChain_pink);
		group.Add(this.constStr_jellyChain_tight_pink);
		group.Add(this.constStr_jellyChain_tightER_pink);
		group.Add(this.constStr_jellyCracker_pink);
		group.Add(this.constStr_jellyBomb_pink);
		group.Add(this.constStr_jellyAtomic_pink);
		group.Add(this.constStr_jellyCross_pink);
		group.Add(this.constStr_jellyLineHor_pink);
		group.Add(this.constStr_jellyLineVer_pink);
		group.Add("ele_rainbowIce_pink");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_cyan);
		group.Add(this.constStr_jellyChain_cyan);
		group.Add(this.constStr_jellyChain_tight_cyan);
		group.Add(this.constStr_jellyChain_tightER_cyan);
		group.Add(this.constStr_jellyCracker_cyan);
		group.Add(this.constStr_jellyBomb_cyan);
		group.Add(this.constStr_jellyAtomic_cyan);
		group.Add(this.constStr_jellyCross_cyan);
		group.Add(this.constStr_jellyLineHor_cyan);
		group.Add(this.constStr_jellyLineVer_cyan);
		group.Add("ele_rainbowIce_cyan");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_orange);
		group.Add(this.constStr_jellyChain_orange);
		group.Add(this.constStr_jellyChain_tight_orange);
		group.Add(this.constStr_jellyChain_tightER_orange);
		group.Add(this.constStr_jellyCracker_orange);
		group.Add(this.constStr_jellyBomb_orange);
		group.Add(this.constStr_jellyAtomic_orange);
		group.Add(this.constStr_jellyCross_orange);
		group.Add(this.constStr_jellyLineHor_orange);
		group.Add(this.constStr_jellyLineVer_orange);
		group.Add("ele_rainbowIce_orange");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_purred);
		group.Add(this.constStr_jellyChain_purred);
		group.Add(this.constStr_jellyChain_tight_purred);
		group.Add(this.constStr_jellyChain_tightER_purred);
		group.Add(this.constStr_jellyCracker_purred);
		group.Add(this.constStr_jellyBomb_purred);
		group.Add(this.constStr_jellyAtomic_purred);
		group.Add(this.constStr_jellyCross_purred);
		group.Add(this.constStr_jellyLineHor_purred);
		group.Add(this.constStr_jellyLineVer_purred);
		group.Add("ele_rainbowIce_purred");
		groups.Add(group);
		group = new List<string>();
		group.Add("jelly_rainbow(Clone)");
		group.Add(this.constStr_jelly_red);
		group.Add(this.constStr_jellyChain_red);
		group.Add(this.constStr_jellyChain_tight_red);
		group.Add(this.constStr_jellyChain_tightER_red);
		group.Add(this.constStr_jellyCracker_red);
		group.Add(this.constStr_jellyBomb_red);
		group.Add(this.constStr_jellyAtomic_red);
		group.Add(this.constStr_jellyCross_red);
		group.Add(this.constStr_jellyLineHor_red);
		group.Add(this.constStr_jellyLineVer_red);
		group.Add("ele_rainbowIce_red");
		groups.Add(group);
		group = new List<string>();
		// The last eight groups each pair one jelly piece with the rainbow ice of its colour.
		// Pieces are absent from the first eight groups, so a piece groups only with that rainbow
		// ice.
		group.Add(this.constStr_jelly_piece_green);
		group.Add("ele_rainbowIce_green");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_blue);
		group.Add("ele_rainbowIce_blue");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_yellow);
		group.Add("ele_rainbowIce_yellow");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_pink);
		group.Add("ele_rainbowIce_pink");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_cyan);
		group.Add("ele_rainbowIce_cyan");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_orange);
		group.Add("ele_rainbowIce_orange");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_purred);
		group.Add("ele_rainbowIce_purred");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_piece_red);
		group.Add("ele_rainbowIce_red");
		groups.Add(group);
		// Group k, for k from 0 to 7, is colour k of normalJellyNames, and group 8+k is that
		// colour's piece group; for example, group 10 is the yellow piece with the yellow rainbow
		// ice.
		this.elimGroups = groups;
		// groups now refers to a new list, and elimGroups keeps the 16 groups already built. From
		// here on groups is the new list, which becomes sameColorGroups.
		groups = new List<List<string>>();
		// Each same-colour group is the matching elimGroups colour group without the rainbow
		// jelly, with the colour's jelly piece added before the rainbow ice literal. That gives 12
		// names per group, in the same colour order.
		group = new List<string>();
		group.Add(this.constStr_jelly_green);
		group.Add(this.constStr_jellyChain_green);
		group.Add(this.constStr_jellyChain_tight_green);
		group.Add(this.constStr_jellyChain_tightER_green);
		group.Add(this.constStr_jellyCracker_green);
		group.Add(this.constStr_jellyBomb_green);
		group.Add(this.constStr_jellyAtomic_green);
		group.Add(this.constStr_jellyCross_green);
		group.Add(this.constStr_jellyLineHor_green);
		group.Add(this.constStr_jellyLineVer_green);
		group.Add(this.constStr_jelly_piece_green);
		group.Add("ele_rainbowIce_green");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_blue);
		group.Add(this.constStr_jellyChain_blue);
		group.Add(this.constStr_jellyChain_tight_blue);
		group.Add(this.constStr_jellyChain_tightER_blue);
		group.Add(this.constStr_jellyCracker_blue);
		group.Add(this.constStr_jellyBomb_blue);
		group.Add(this.constStr_jellyAtomic_blue);
		group.Add(this.constStr_jellyCross_blue);
		group.Add(this.constStr_jellyLineHor_blue);
		group.Add(this.constStr_jellyLineVer_blue);
		group.Add(this.constStr_jelly_piece_blue);
		group.Add("ele_rainbowIce_blue");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_yellow);
		group.Add(this.constStr_jellyChain_yellow);
		group.Add(this.constStr_jellyChain_tight_yellow);
		group.Add(this.constStr_jellyChain_tightER_yellow);
		group.Add(this.constStr_jellyCracker_yellow);
		group.Add(this.constStr_jellyBomb_yellow);
		group.Add(this.constStr_jellyAtomic_yellow);
		group.Add(this.constStr_jellyCross_yellow);
		group.Add(this.constStr_jellyLineHor_yellow);
		group.Add(this.constStr_jellyLineVer_yellow);
		group.Add(this.constStr_jelly_piece_yellow);
		group.Add("ele_rainbowIce_yellow");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_pink);
		group.Add(this.constStr_jellyChain_pink);
		group.Add(this.constStr_jellyChain_tight_pink);
		group.Add(this.constStr_jellyChain_tightER_pink);
		group.Add(this.constStr_jellyCracker_pink);
		group.Add(this.constStr_jellyBomb_pink);
		group.Add(this.constStr_jellyAtomic_pink);
		group.Add(this.constStr_jellyCross_pink);
		group.Add(this.constStr_jellyLineHor_pink);
		group.Add(this.constStr_jellyLineVer_pink);
		group.Add(this.constStr_jelly_piece_pink);
		group.Add("ele_rainbowIce_pink");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_cyan);
		group.Add(this.constStr_jellyChain_cyan);
		group.Add(this.constStr_jellyChain_tight_cyan);
		group.Add(this.constStr_jellyChain_tightER_cyan);
		group.Add(this.constStr_jellyCracker_cyan);
		group.Add(this.constStr_jellyBomb_cyan);
		group.Add(this.constStr_jellyAtomic_cyan);
		group.Add(this.constStr_jellyCross_cyan);
		group.Add(this.constStr_jellyLineHor_cyan);
		group.Add(this.constStr_jellyLineVer_cyan);
		group.Add(this.constStr_jelly_piece_cyan);
		group.Add("ele_rainbowIce_cyan");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_orange);
		group.Add(this.constStr_jellyChain_orange);
		group.Add(this.constStr_jellyChain_tight_orange);
		group.Add(this.constStr_jellyChain_tightER_orange);
		group.Add(this.constStr_jellyCracker_orange);
		group.Add(this.constStr_jellyBomb_orange);
		group.Add(this.constStr_jellyAtomic_orange);
		group.Add(this.constStr_jellyCross_orange);
		group.Add(this.constStr_jellyLineHor_orange);
		group.Add(this.constStr_jellyLineVer_orange);
		group.Add(this.constStr_jelly_piece_orange);
		group.Add("ele_rainbowIce_orange");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_purred);
		group.Add(this.constStr_jellyChain_purred);
		group.Add(this.constStr_jellyChain_tight_purred);
		group.Add(this.constStr_jellyChain_tightER_purred);
		group.Add(this.constStr_jellyCracker_purred);
		group.Add(this.constStr_jellyBomb_purred);
		group.Add(this.constStr_jellyAtomic_purred);
		group.Add(this.constStr_jellyCross_purred);
		group.Add(this.constStr_jellyLineHor_purred);
		group.Add(this.constStr_jellyLineVer_purred);
		group.Add(this.constStr_jelly_piece_purred);
		group.Add("ele_rainbowIce_purred");
		groups.Add(group);
		group = new List<string>();
		group.Add(this.constStr_jelly_red);
		group.Add(this.constStr_jellyChain_red);
		group.Add(this.constStr_jellyChain_tight_red);
		group.Add(this.constStr_jellyChain_tightER_red);
		group.Add(this.constStr_jellyCracker_red);
		group.Add(this.constStr_jellyBomb_red);
		group.Add(this.constStr_jellyAtomic_red);
		group.Add(this.constStr_jellyCross_red);
		group.Add(this.constStr_jellyLineHor_red);
		group.Add(this.constStr_jellyLineVer_red);
		group.Add(this.constStr_jelly_piece_red);
		group.Add("ele_rainbowIce_red");
		groups.Add(group);
		// sameColorGroups[k] is colour k of normalJellyNames, so index 4 is cyan and index 5 is
		// orange.
		this.sameColorGroups = groups;
		// Holds 73 names: 24 chain tiers, three ice stages, rainbow ice, grass, leaf, flower,
		// three stickSweet stages, eight cans, three samecolor names, eight pieces, eight
		// lightning names, eight stop names, the rain drop and three bombs. The clouds are not
		// here; they are in upEleNames.
		this.normalEleNames = new List<string>
		{
			this.constStr_jellyChain_green,
			this.constStr_jellyChain_blue,
			this.constStr_jellyChain_yellow,
			this.constStr_jellyChain_pink,
			this.constStr_jellyChain_cyan,
			this.constStr_jellyChain_orange,
			this.constStr_jellyChain_purred,
			this.constStr_jellyChain_red,
			this.constStr_jellyChain_tight_green,
			this.constStr_jellyChain_tight_blue,
			this.constStr_jellyChain_tight_yellow,
			this.constStr_jellyChain_tight_pink,
			this.constStr_jellyChain_tight_cyan,
			this.constStr_jellyChain_tight_orange,
			this.constStr_jellyChain_tight_purred,
			this.constStr_jellyChain_tight_red,
			this.constStr_jellyChain_tightER_green,
			this.constStr_jellyChain_tightER_blue,
			this.constStr_jellyChain_tightER_yellow,
			this.constStr_jellyChain_tightER_pink,
			this.constStr_jellyChain_tightER_cyan,
			this.constStr_jellyChain_tightER_orange,
			this.constStr_jellyChain_tightER_purred,
			this.constStr_jellyChain_tightER_red,
			this.constStr_ele_ice,
			this.constStr_ele_ice_middle,
			this.constStr_ele_ice_large,
			this.constStr_ele_rainbowIce,
			this.constStr_ele_grass,
			this.constStr_ele_leaf,
			this.constStr_ele_flower,
			this.constStr_ele_stickSweet1,
			this.constStr_ele_stickSweet2,
			this.constStr_ele_stickSweet3,
			this.constStr_ele_can_green,
			this.constStr_ele_can_blue,
			this.constStr_ele_can_yellow,
			this.constStr_ele_can_pink,
			this.constStr_ele_can_cyan,
			this.constStr_ele_can_orange,
			this.constStr_ele_can_purred,
			this.constStr_ele_can_red,
			this.constStr_ele_samecolor1,
			this.constStr_ele_samecolor2,
			this.constStr_ele_samecolor3,
			this.constStr_jelly_piece_green,
			this.constStr_jelly_piece_blue,
			this.constStr_jelly_piece_yellow,
			this.constStr_jelly_piece_pink,
			this.constStr_jelly_piece_orange,
			this.constStr_jelly_piece_cyan,
			this.constStr_jelly_piece_purred,
			this.constStr_jelly_piece_red,
			this.constStr_ele_lightning_green,
			this.constStr_ele_lightning_blue,
			this.constStr_ele_lightning_yellow,
			this.constStr_ele_lightning_pink,
			this.constStr_ele_lightning_cyan,
			this.constStr_ele_lightning_orange,
			this.constStr_ele_lightning_purred,
			this.constStr_ele_lightning_red,
			this.constStr_ele_lightning_green_stop,
			this.constStr_ele_lightning_blue_stop,
			this.constStr_ele_lightning_yellow_stop,
			this.constStr_ele_lightning_pink_stop,
			this.constStr_ele_lightning_cyan_stop,
			this.constStr_ele_lightning_orange_stop,
			this.constStr_ele_lightning_purred_stop,
			this.constStr_ele_lightning_red_stop,
			this.constStr_ele_rainDrop,
			this.constStr_ele_bomb,
			this.constStr_ele_bomb2,
			this.constStr_ele_bomb3
		};
		// Lists the three base names in the order that index_data2baseEle maps to positions 0 to
		// 2.
		this.baseEleNames = new List<string>
		{
			this.constStr_baseEle1,
			this.constStr_baseEle2,
			this.constStr_baseEle3
		};
		// Lists the two rainbow names in the order that index_data2baseEle maps to positions 3 and
		// 4.
		this.baseMultiEleNames = new List<string>
		{
			this.constStr_ele_rainbow4,
			this.constStr_ele_rainbow6
		};
		// Lists the cloud names in the order of index_data2upEle positions 0 to 2. In trans2index,
		// cloud3 steps to cloud2 and then to cloud1.
		this.upEleNames = new List<string>
		{
			this.constStr_ele_cloud1,
			this.constStr_ele_cloud2,
			this.constStr_ele_cloud3
		};
		// Holds 57 names. Compared with normalEleNames, it adds the three clouds and leaves out
		// the cans, samecolor names and pieces; the other 54 are the same.
		this.badEleNames = new List<string>
		{
			this.constStr_jellyChain_green,
			this.constStr_jellyChain_blue,
			this.constStr_jellyChain_yellow,
			this.constStr_jellyChain_pink,
			this.constStr_jellyChain_cyan,
			this.constStr_jellyChain_orange,
			this.constStr_jellyChain_purred,
			this.constStr_jellyChain_red,
			this.constStr_jellyChain_tight_green,
			this.constStr_jellyChain_tight_blue,
			this.constStr_jellyChain_tight_yellow,
			this.constStr_jellyChain_tight_pink,
			this.constStr_jellyChain_tight_cyan,
			this.constStr_jellyChain_tight_orange,
			this.constStr_jellyChain_tight_purred,
			this.constStr_jellyChain_tight_red,
			this.constStr_jellyChain_tightER_green,
			this.constStr_jellyChain_tightER_blue,
			this.constStr_jellyChain_tightER_yellow,
			this.constStr_jellyChain_tightER_pink,
			this.constStr_jellyChain_tightER_cyan,
			this.constStr_jellyChain_tightER_orange,
			this.constStr_jellyChain_tightER_purred,
			this.constStr_jellyChain_tightER_red,
			this.constStr_ele_ice,
			this.constStr_ele_ice_middle,
			this.constStr_ele_ice_large,
			this.constStr_ele_rainbowIce,
			this.constStr_ele_grass,
			this.constStr_ele_leaf,
			this.constStr_ele_flower,
			this.constStr_ele_stickSweet1,
			this.constStr_ele_stickSweet2,
			this.constStr_ele_stickSweet3,
			this.constStr_ele_cloud1,
			this.constStr_ele_cloud2,
			this.constStr_ele_cloud3,
			this.constStr_ele_lightning_green,
			this.constStr_ele_lightning_blue,
			this.constStr_ele_lightning_yellow,
			this.constStr_ele_lightning_pink,
			this.constStr_ele_lightning_cyan,
			this.constStr_ele_lightning_orange,
			this.constStr_ele_lightning_purred,
			this.constStr_ele_lightning_red,
			this.constStr_ele_lightning_green_stop,
			this.constStr_ele_lightning_blue_stop,
			this.constStr_ele_lightning_yellow_stop,
			this.constStr_ele_lightning_pink_stop,
			this.constStr_ele_lightning_cyan_stop,
			this.constStr_ele_lightning_orange_stop,
			this.constStr_ele_lightning_purred_stop,
			this.constStr_ele_lightning_red_stop,
			this.constStr_ele_rainDrop,
			this.constStr_ele_bomb,
			this.constStr_ele_bomb2,
			this.constStr_ele_bomb3
		};
		// Holds the 24 chain names tier by tier (plain chain, tight, tightER), each tier in
		// normalJellyNames colour order. These are the same first 24 entries as blockEleNames_row
		// and normalEleNames.
		this.chainJellyNames = new List<string>
		{
			this.constStr_jellyChain_green,
			this.constStr_jellyChain_blue,
			this.constStr_jellyChain_yellow,
			this.constStr_jellyChain_pink,
			this.constStr_jellyChain_cyan,
			this.constStr_jellyChain_orange,
			this.constStr_jellyChain_purred,
			this.constStr_jellyChain_red,
			this.constStr_jellyChain_tight_green,
			this.constStr_jellyChain_tight_blue,
			this.constStr_jellyChain_tight_yellow,
			this.constStr_jellyChain_tight_pink,
			this.constStr_jellyChain_tight_cyan,
			this.constStr_jellyChain_tight_orange,
			this.constStr_jellyChain_tight_purred,
			this.constStr_jellyChain_tight_red,
			this.constStr_jellyChain_tightER_green,
			this.constStr_jellyChain_tightER_blue,
			this.constStr_jellyChain_tightER_yellow,
			this.constStr_jellyChain_tightER_pink,
			this.constStr_jellyChain_tightER_cyan,
			this.constStr_jellyChain_tightER_orange,
			this.constStr_jellyChain_tightER_purred,
			this.constStr_jellyChain_tightER_red
		};
		// The cans are listed with orange before cyan, so position 4 is orange and 5 is cyan,
		// while normalJellyNames has cyan at 4. For those two positions, a colour index taken from
		// that list names the other colour's can here.
		this.canEleNames = new List<string>
		{
			this.constStr_ele_can_green,
			this.constStr_ele_can_blue,
			this.constStr_ele_can_yellow,
			this.constStr_ele_can_pink,
			this.constStr_ele_can_orange,
			this.constStr_ele_can_cyan,
			this.constStr_ele_can_purred,
			this.constStr_ele_can_red
		};
		// The three samecolor names also appear in selfTransformNames, blockEleNames_row and
		// elimEle_jellyDestroy.
		this.samecolorEleNames = new List<string>
		{
			this.constStr_ele_samecolor1,
			this.constStr_ele_samecolor2,
			this.constStr_ele_samecolor3
		};
		// Lightning names in the normalJellyNames colour order. Each one appears in
		// lightningStopEleNames at the same index, which is also the pairing trans2index uses.
		this.lightningEleNames = new List<string>
		{
			this.constStr_ele_lightning_green,
			this.constStr_ele_lightning_blue,
			this.constStr_ele_lightning_yellow,
			this.constStr_ele_lightning_pink,
			this.constStr_ele_lightning_cyan,
			this.constStr_ele_lightning_orange,
			this.constStr_ele_lightning_purred,
			this.constStr_ele_lightning_red
		};
		// Position i is the stop name for the lightning at position i of lightningEleNames, so the
		// two lists must be edited together.
		this.lightningStopEleNames = new List<string>
		{
			this.constStr_ele_lightning_green_stop,
			this.constStr_ele_lightning_blue_stop,
			this.constStr_ele_lightning_yellow_stop,
			this.constStr_ele_lightning_pink_stop,
			this.constStr_ele_lightning_cyan_stop,
			this.constStr_ele_lightning_orange_stop,
			this.constStr_ele_lightning_purred_stop,
			this.constStr_ele_lightning_red_stop
		};
		// Lists the pieces in normalJellyNames colour order, with cyan before orange. destroyNames
		// and normalEleNames list them with orange before cyan.
		this.jellyPieceNames = new List<string>
		{
			this.constStr_jelly_piece_green,
			this.constStr_jelly_piece_blue,
			this.constStr_jelly_piece_yellow,
			this.constStr_jelly_piece_pink,
			this.constStr_jelly_piece_cyan,
			this.constStr_jelly_piece_orange,
			this.constStr_jelly_piece_purred,
			this.constStr_jelly_piece_red
		};
		// Each key names a stage and its value names the stage it turns into; following the map
		// until a key has no entry ends at the last stage. For example,
		// constI_jellyChain_tightER_red leads to tight_red, then chain_red, then
		// cube.constI_jelly_red, which has no entry, so the walk takes three steps. Ice goes
		// large, middle, ice; grass goes to leaf, then flower; and each lightning code reaches its
		// stop code in one step.
		this.trans2index = new Dictionary<int, int>
		{
			{
				this.constI_jellyChain_green,
				cube.constI_jelly_green
			},
			{
				this.constI_jellyChain_blue,
				cube.constI_jelly_blue
			},
			{
				this.constI_jellyChain_yellow,
				cube.constI_jelly_yellow
			},
			{
				this.constI_jellyChain_pink,
				cube.constI_jelly_pink
			},
			{
				this.constI_jellyChain_cyan,
				cube.constI_jelly_cyan
			},
			{
				this.constI_jellyChain_orange,
				cube.constI_jelly_orange
			},
			{
				this.constI_jellyChain_purred,
				cube.constI_jelly_purred
			},
			{
				this.constI_jellyChain_red,
				cube.constI_jelly_red
			},
			{
				this.constI_jellyChain_tight_green,
				this.constI_jellyChain_green
			},
			{
				this.constI_jellyChain_tight_blue,
				this.constI_jellyChain_blue
			},
			{
				this.constI_jellyChain_tight_yellow,
				this.constI_jellyChain_yellow
			},
			{
				this.constI_jellyChain_tight_pink,
				this.constI_jellyChain_pink
			},
			{
				this.constI_jellyChain_tight_cyan,
				this.constI_jellyChain_cyan
			},
			{
				this.constI_jellyChain_tight_orange,
				this.constI_jellyChain_orange
			},
			{
				this.constI_jellyChain_tight_purred,
				this.constI_jellyChain_purred
			},
			{
				this.constI_jellyChain_tight_red,
				this.constI_jellyChain_red
			},
			{
				this.constI_jellyChain_tightER_green,
				this.constI_jellyChain_tight_green
			},
			{
				this.constI_jellyChain_tightER_blue,
				this.constI_jellyChain_tight_blue
			},
			{
				this.constI_jellyChain_tightER_yellow,
				this.constI_jellyChain_tight_yellow
			},
			{
				this.constI_jellyChain_tightER_pink,
				this.constI_jellyChain_tight_pink
			},
			{
				this.constI_jellyChain_tightER_cyan,
				this.constI_jellyChain_tight_cyan
			},
			{
				this.constI_jellyChain_tightER_orange,
				this.constI_jellyChain_tight_orange
			},
			{
				this.constI_jellyChain_tightER_purred,
				this.constI_jellyChain_tight_purred
			},
			{
				this.constI_jellyChain_tightER_red,
				this.constI_jellyChain_tight_red
			},
			{
				cube.constI_ele_ice_large,
				cube.constI_ele_ice_middle
			},
			{
				cube.constI_ele_ice_middle,
				cube.constI_ele_ice
			},
			{
				this.constI_baseEle3,
				this.constI_baseEle2
			},
			{
				this.constI_baseEle2,
				this.constI_baseEle1
			},
			{
				this.constI_ele_grass,
				this.constI_ele_leaf
			},
			{
				this.constI_ele_leaf,
				this.constI_ele_flower
			},
			{
				this.constI_ele_stickSweet3,
				this.constI_ele_stickSweet2
			},
			{
				this.constI_ele_stickSweet2,
				this.constI_ele_stickSweet1
			},
			{
				this.constI_ele_cloud3,
				this.constI_ele_cloud2
			},
			{
				this.constI_ele_cloud2,
				this.constI_ele_cloud1
			},
			{
				this.constI_ele_lightning_green,
				this.constI_ele_lightning_green_stop
			},
			{
				this.constI_ele_lightning_blue,
				this.constI_ele_lightning_blue_stop
			},
			{
				this.constI_ele_lightning_yellow,
				this.constI_ele_lightning_yellow_stop
			},
			{
				this.constI_ele_lightning_pink,
				this.constI_ele_lightning_pink_stop
			},
			{
				this.constI_ele_lightning_cyan,
				this.constI_ele_lightning_cyan_stop
			},
			{
				this.constI_ele_lightning_orange,
				this.constI_ele_lightning_orange_stop
			},
			{
				this.constI_ele_lightning_purred,
				this.constI_ele_lightning_purred_stop
			},
			{
				this.constI_ele_lightning_red,
				this.constI_ele_lightning_red_stop
			}
		};
		// Holds 42 names: three ice stages, flower, grass, leaf, three stickSweet stages, eight
		// cans, three clouds, three samecolor names, eight lightning names, eight stop names and
		// three bombs. Chain jellies, rainbow ice, pieces and the rain drop are not here.
		this.elimEle_jellyDestroy = new List<string>
		{
			this.constStr_ele_ice,
			this.constStr_ele_ice_middle,
			this.constStr_ele_ice_large,
			this.constStr_ele_flower,
			this.constStr_ele_grass,
			this.constStr_ele_leaf,
			this.constStr_ele_stickSweet1,
			this.constStr_ele_stickSweet2,
			this.constStr_ele_stickSweet3,
			this.constStr_ele_can_green,
			this.constStr_ele_can_blue,
			this.constStr_ele_can_yellow,
			this.constStr_ele_can_pink,
			this.constStr_ele_can_orange,
			this.constStr_ele_can_cyan,
			this.constStr_ele_can_purred,
			this.constStr_ele_can_red,
			this.constStr_ele_cloud1,
			this.constStr_ele_cloud2,
			this.constStr_ele_cloud3,
			this.constStr_ele_samecolor1,
			this.constStr_ele_samecolor2,
			this.constStr_ele_samecolor3,
			this.constStr_ele_lightning_green,
			this.constStr_ele_lightning_blue,
			this.constStr_ele_lightning_yellow,
			this.constStr_ele_lightning_pink,
			this.constStr_ele_lightning_cyan,
			this.constStr_ele_lightning_orange,
			this.constStr_ele_lightning_purred,
			this.constStr_ele_lightning_red,
			this.constStr_ele_lightning_green_stop,
			this.constStr_ele_lightning_blue_stop,
			this.constStr_ele_lightning_yellow_stop,
			this.constStr_ele_lightning_pink_stop,
			this.constStr_ele_lightning_cyan_stop,
			this.constStr_ele_lightning_orange_stop,
			this.constStr_ele_lightning_purred_stop,
			this.constStr_ele_lightning_red_stop,
			this.constStr_ele_bomb,
			this.constStr_ele_bomb2,
			this.constStr_ele_bomb3
		};
		// Parallel to startEleIndex: position i of each list names the same element. For example,
		// position 3 is lightning green in both and position 11 is the green piece. An edit to one
		// list must be made at the same position in the other.
		this.startEleName = new List<string>
		{
			this.constStr_ele_stickSweet1,
			this.constStr_ele_stickSweet2,
			this.constStr_ele_stickSweet3,
			this.constStr_ele_lightning_green,
			this.constStr_ele_lightning_blue,
			this.constStr_ele_lightning_yellow,
			this.constStr_ele_lightning_pink,
			this.constStr_ele_lightning_cyan,
			this.constStr_ele_lightning_orange,
			this.constStr_ele_lightning_purred,
			this.constStr_ele_lightning_red,
			this.constStr_jelly_piece_green,
			this.constStr_jelly_piece_blue,
			this.constStr_jelly_piece_yellow,
			this.constStr_jelly_piece_pink,
			this.constStr_jelly_piece_cyan,
			this.constStr_jelly_piece_orange,
			this.constStr_jelly_piece_purred,
			this.constStr_jelly_piece_red
		};
		// Holds the same 19 entries as startEleName, in the same order, as codes instead of names.
		this.startEleIndex = new List<int>
		{
			this.constI_ele_stickSweet1,
			this.constI_ele_stickSweet2,
			this.constI_ele_stickSweet3,
			this.constI_ele_lightning_green,
			this.constI_ele_lightning_blue,
			this.constI_ele_lightning_yellow,
			this.constI_ele_lightning_pink,
			this.constI_ele_lightning_cyan,
			this.constI_ele_lightning_orange,
			this.constI_ele_lightning_purred,
			this.constI_ele_lightning_red,
			this.constI_jelly_piece_green,
			this.constI_jelly_piece_blue,
			this.constI_jelly_piece_yellow,
			this.constI_jelly_piece_pink,
			this.constI_jelly_piece_cyan,
			this.constI_jelly_piece_orange,
			this.constI_jelly_piece_purred,
			this.constI_jelly_piece_red
		};
		// Level goals keyed by the same codes as the level data: 0 is the rainbow jelly, 1..8 are
		// the colours in list order, and the rest are obstacle codes. Each obstacle key is the
		// last stage in trans2index, so only the final stage's name counts toward its goal.
		this.targetNameGroups = new Dictionary<int, List<string>>
		{
			{
				0,
				new List<string>
				{
					"jelly_rainbow(Clone)"
				}
			},
			{
				cube.constI_jelly_green,
				new List<string>
				{
					this.constStr_jelly_green,
					this.constStr_jellyChain_green,
					this.constStr_jellyCracker_green,
					this.constStr_jellyBomb_green,
					this.constStr_jellyAtomic_green,
					this.constStr_jellyCross_green,
					this.constStr_jellyLineHor_green,
					this.constStr_jellyLineVer_green
				}
			},
			{
				cube.constI_jelly_blue,
				new List<string>
				{
					this.constStr_jelly_blue,
					this.constStr_jellyChain_blue,
					this.constStr_jellyCracker_blue,
					this.constStr_jellyBomb_blue,
					this.constStr_jellyAtomic_blue,
					this.constStr_jellyCross_blue,
					this.constStr_jellyLineHor_blue,
					this.constStr_jellyLineVer_blue
				}
			},
			{
				cube.constI_jelly_yellow,
				new List<string>
				{
					this.constStr_jelly_yellow,
					this.constStr_jellyChain_yellow,
					this.constStr_jellyCracker_yellow,
					this.constStr_jellyBomb_yellow,
					this.constStr_jellyAtomic_yellow,
					this.constStr_jellyCross_yellow,
					this.constStr_jellyLineHor_yellow,
					this.constStr_jellyLineVer_yellow
				}
			},
			{
				cube.constI_jelly_pink,
				new List<string>
				{
					this.constStr_jelly_pink,
					this.constStr_jellyChain_pink,
					this.constStr_jellyCracker_pink,
					this.constStr_jellyBomb_pink,
					this.constStr_jellyAtomic_pink,
					this.constStr_jellyCross_pink,
					this.constStr_jellyLineHor_pink,
					this.constStr_jellyLineVer_pink
				}
			},
			{
				cube.constI_jelly_cyan,
				new List<string>
				{
					this.constStr_jelly_cyan,
					this.constStr_jellyChain_cyan,
					this.constStr_jellyCracker_cyan,
					this.constStr_jellyBomb_cyan,
					this.constStr_jellyAtomic_cyan,
					this.constStr_jellyCross_cyan,
					this.constStr_jellyLineHor_cyan,
					this.constStr_jellyLineVer_cyan
				}
			},
			{
				cube.constI_jelly_orange,
				new List<string>
				{
					this.constStr_jelly_orange,
					this.constStr_jellyChain_orange,
					this.constStr_jellyCracker_orange,
					this.constStr_jellyBomb_orange,
					this.constStr_jellyAtomic_orange,
					this.constStr_jellyCross_orange,
					this.constStr_jellyLineHor_orange,
					this.constStr_jellyLineVer_orange
				}
			},
			{
				cube.constI_jelly_purred,
				new List<string>
				{
					this.constStr_jelly_purred,
					this.constStr_jellyChain_purred,
					this.constStr_jellyCracker_purred,
					this.constStr_jellyBomb_purred,
					this.constStr_jellyAtomic_purred,
					this.constStr_jellyCross_purred,
					this.constStr_jellyLineHor_purred,
					this.constStr_jellyLineVer_purred
				}
			},
			{
				cube.constI_jelly_red,
				new List<string>
				{
					this.constStr_jelly_red,
					this.constStr_jellyChain_red,
					this.constStr_jellyCracker_red,
					this.constStr_jellyBomb_red,
					this.constStr_jellyAtomic_red,
					this.constStr_jellyCross_red,
					this.constStr_jellyLineHor_red,
					this.constStr_jellyLineVer_red
				}
			},
			{
				cube.constI_ele_ice,
				new List<string>
				{
					this.constStr_ele_ice
				}
			},
			{
				this.constI_baseEle1,
				new List<string>
				{
					this.constStr_baseEle1
				}
			},
			{
				this.constI_ele_flower,
				new List<string>
				{
					this.constStr_ele_flower
				}
			},
			{
				this.constI_ele_stickSweet1,
				new List<string>
				{
					this.constStr_ele_stickSweet1
				}
			},
			{
				this.constI_ele_cloud1,
				new List<string>
				{
					this.constStr_ele_cloud1
				}
			},
			{
				cube.constI_ele_rainbow4,
				new List<string>
				{
					this.constStr_ele_rainbow4
				}
			},
			{
				cube.constI_ele_rainDrop,
				new List<string>
				{
					this.constStr_ele_rainDrop
				}
			}
		};
		// Has the same keys as targetNameGroups except constI_ele_cloud1 and
		// cube.constI_ele_rainDrop, which have no group here. The colour groups drop both line
		// names and add the colour's piece. The ice, base, flower and stickSweet groups list every
		// stage, and the ice group uses two literal stone names in place of the constStr ice
		// stages.
		this.targetNameGroups_4test = new Dictionary<int, List<string>>
		{
			{
				0,
				new List<string>
				{
					"jelly_rainbow(Clone)"
				}
			},
			{
				cube.constI_jelly_green,
				new List<string>
				{
					this.constStr_jelly_green,
					this.constStr_jellyChain_green,
					this.constStr_jellyCracker_green,
					this.constStr_jellyBomb_green,
					this.constStr_jellyAtomic_green,
					this.constStr_jellyCross_green,
					this.constStr_jelly_piece_green
				}
			},
			{
				cube.constI_jelly_blue,
				new List<string>
				{
					this.constStr_jelly_blue,
					this.constStr_jellyChain_blue,
					this.constStr_jellyCracker_blue,
					this.constStr_jellyBomb_blue,
					this.constStr_jellyAtomic_blue,
					this.constStr_jellyCross_blue,
					this.constStr_jelly_piece_blue
				}
			},
			{
				cube.constI_jelly_yellow,
				new List<string>
				{
					this.constStr_jelly_yellow,
					this.constStr_jellyChain_yellow,
					this.constStr_jellyCracker_yellow,
					this.constStr_jellyBomb_yellow,
					this.constStr_jellyAtomic_yellow,
					this.constStr_jellyCross_yellow,
					this.constStr_jelly_piece_yellow
				}
			},
			{
				cube.constI_jelly_pink,
				new List<string>
				{
					this.constStr_jelly_pink,
					this.constStr_jellyChain_pink,
					this.constStr_jellyCracker_pink,
					this.constStr_jellyBomb_pink,
					this.constStr_jellyAtomic_pink,
					this.constStr_jellyCross_pink,
					this.constStr_jelly_piece_pink
				}
			},
			{
				cube.constI_jelly_cyan,
				new List<string>
				{
					this.constStr_jelly_cyan,
					this.constStr_jellyChain_cyan,
					this.constStr_jellyCracker_cyan,
					this.constStr_jellyBomb_cyan,
					this.constStr_jellyAtomic_cyan,
					this.constStr_jellyCross_cyan,
					this.constStr_jelly_piece_cyan
				}
			},
			{
				cube.constI_jelly_orange,
				new List<string>
				{
					this.constStr_jelly_orange,
					this.constStr_jellyChain_orange,
					this.constStr_jellyCracker_orange,
					this.constStr_jellyBomb_orange,
					this.constStr_jellyAtomic_orange,
					this.constStr_jellyCross_orange,
					this.constStr_jelly_piece_orange
				}
			},
			{
				cube.constI_jelly_purred,
				new List<string>
				{
					this.constStr_jelly_purred,
					this.constStr_jellyChain_purred,
					this.constStr_jellyCracker_purred,
					this.constStr_jellyBomb_purred,
					this.constStr_jellyAtomic_purred,
					this.constStr_jellyCross_purred,
					this.constStr_jelly_piece_purred
				}
			},
			{
				cube.constI_jelly_red,
				new List<string>
				{
					this.constStr_jelly_red,
					this.constStr_jellyChain_red,
					this.constStr_jellyCracker_red,
					this.constStr_jellyBomb_red,
					this.constStr_jellyAtomic_red,
					this.constStr_jellyCross_red,
					this.constStr_jelly_piece_red
				}
			},
			{
				cube.constI_ele_ice,
				new List<string>
				{
					this.constStr_ele_ice,
					"ele_stone_middle",
					"ele_stone_large"
				}
			},
			{
				this.constI_baseEle1,
				new List<string>
				{
					this.constStr_baseEle1,
					this.constStr_baseEle2,
					this.constStr_baseEle3
				}
			},
			{
				this.constI_ele_flower,
				new List<string>
				{
					this.constStr_ele_grass,
					this.constStr_ele_leaf,
					this.constStr_ele_flower
				}
			},
			{
				cube.constI_ele_rainbow4,
				new List<string>
				{
					this.constStr_ele_rainbow4
				}
			},
			{
				this.constI_ele_stickSweet1,
				new List<string>
				{
					this.constStr_ele_stickSweet1,
					this.constStr_ele_stickSweet2,
					this.constStr_ele_stickSweet3
				}
			}
		};
		// Points for each kind of match. The four-in-a-row kinds give 50, five in a row gives 100,
		// and each pair of combined special pieces gives 20. ET_NULL gives 0, so any points for
		// it come from the other tables.
		this.score_elimtype = new Dictionary<cube.eElimType, int>
		{
			{
				cube.eElimType.ET_THREE,
				30
			},
			{
				cube.eElimType.ET_FOUR_HOR,
				50
			},
			{
				cube.eElimType.ET_FOUR_VER,
				50
			},
			{
				cube.eElimType.ET_FIVE,
				100
			},
			{
				cube.eElimType.ET_CROSS_33,
				200
			},
			{
				cube.eElimType.ET_CROSS_34,
				300
			},
			{
				cube.eElimType.ET_CROSS_35,
				500
			},
			{
				cube.eElimType.ET_CROSS_44,
				500
			},
			{
				cube.eElimType.ET_CROSS_45,
				this.score_base
			},
			{
				cube.eElimType.ET_EFFECT_LINE_LINE,
				20
			},
			{
				cube.eElimType.ET_EFFECT_LINE_CRACKER,
				20
			},
			{
				cube.eElimType.ET_EFFECT_LINE_CROSS,
				20
			},
			{
				cube.eElimType.ET_EFFECT_CRACKER_CRACKER,
				20
			},
			{
				cube.eElimType.ET_EFFECT_CRACKER_CROSS,
				20
			},
			{
				cube.eElimType.ET_EFFECT_CROSS_CROSS,
				20
			},
			{
				cube.eElimType.ET_M_SINGLE,
				100
			},
			{
				cube.eElimType.ET_M_CROSS,
				500
			},
			{
				cube.eElimType.ET_M_COLOR,
				this.score_base
			},
			{
				cube.eElimType.ET_M_BOMB,
				2000
			},
			{
				cube.eElimType.ET_NULL,
				0
			},
			{
				cube.eElimType.ET_E_RAINDROP,
				this.score_base
			}
		};
		// EP_RAINBOW stores the value score_basic has when this line runs. The dictionary holds a
		// copied int, so changing score_basic later does not change it. In score_elimtype,
		// ET_CROSS_45, ET_M_COLOR and ET_E_RAINDROP take score_base the same way. Of the fixed
		// awards, the lines give 200, the cracker 350 and the cross 500.
		this.score_proptype_award = new Dictionary<cube.eElimPropType, int>
		{
			{
				cube.eElimPropType.EP_NULL,
				0
			},
			{
				cube.eElimPropType.EP_RAINBOW,
				this.score_basic
			},
			{
				cube.eElimPropType.EP_LINE_HOR,
				200
			},
			{
				cube.eElimPropType.EP_LINE_VER,
				200
			},
			{
				cube.eElimPropType.EP_CROSS,
				500
			},
			{
				cube.eElimPropType.EP_CRACKER,
				350
			}
		};
		// Gives a float per prop type: 1 for EP_NULL, 1.1 for rainbow, 1.5 for either line, 2.5
		// for cracker and 3.5 for cross. Among the line, cracker and cross types, the ranking is
		// the same as in score_proptype_award.
		this.score_proptype_base = new Dictionary<cube.eElimPropType, float>
		{
			{
				cube.eElimPropType.EP_NULL,
				1f
			},
			{
				cube.eElimPropType.EP_RAINBOW,
				1.1f
			},
			{
				cube.eElimPropType.EP_LINE_HOR,
				1.5f
			},
			{
				cube.eElimPropType.EP_LINE_VER,
				1.5f
			},
			{
				cube.eElimPropType.EP_CROSS,
				3.5f
			},
			{
				cube.eElimPropType.EP_CRACKER,
				2.5f
			}
		};
		// Holds 72 string keys. Stepped obstacles score 50 more at each earlier stage in
		// trans2index: chains 200, 250, 300; ice 100, 150, 200; stickSweet 50, 100, 150. Grass,
		// leaf and flower each give 100. Cans, samecolor names, plain lightning names and bombs
		// are present with 0, and stop names give 300. Clouds, the rain drop and plain jellies
		// have no key, so an indexer lookup throws KeyNotFoundException for them.
		this.score_Ele = new Dictionary<string, int>
		{
			{
				this.constStr_jellyChain_green,
				200
			},
			{
				this.constStr_jellyChain_blue,
				200
			},
			{
				this.constStr_jellyChain_yellow,
				200
			},
			{
				this.constStr_jellyChain_pink,
				200
			},
			{
				this.constStr_jellyChain_cyan,
				200
			},
			{
				this.constStr_jellyChain_orange,
				200
			},
			{
				this.constStr_jellyChain_purred,
				200
			},
			{
				this.constStr_jellyChain_red,
				200
			},
			{
				this.constStr_jellyChain_tight_green,
				250
			},
			{
				this.constStr_jellyChain_tight_blue,
				250
			},
			{
				this.constStr_jellyChain_tight_yellow,
				250
			},
			{
				this.constStr_jellyChain_tight_pink,
				250
			},
			{
				this.constStr_jellyChain_tight_cyan,
				250
			},
			{
				this.constStr_jellyChain_tight_orange,
				250
			},
			{
				this.constStr_jellyChain_tight_purred,
				250
			},
			{
				this.constStr_jellyChain_tight_red,
				250
			},
			{
				this.constStr_jellyChain_tightER_green,
				300
			},
			{
				this.constStr_jellyChain_tightER_blue,
				300
			},
			{
				this.constStr_jellyChain_tightER_yellow,
				300
			},
			{
				this.constStr_jellyChain_tightER_pink,
				300
			},
			{
				this.constStr_jellyChain_tightER_cyan,
				300
			},
			{
				this.constStr_jellyChain_tightER_orange,
				300
			},
			{
				this.constStr_jellyChain_tightER_purred,
				300
			},
			{
				this.constStr_jellyChain_tightER_red,
				300
			},
			{
				this.constStr_ele_ice,
				100
			},
			{
				this.constStr_ele_ice_middle,
				150
			},
			{
				this.constStr_ele_ice_large,
				200
			},
			{
				this.constStr_ele_flower,
				100
			},
			{
				this.constStr_ele_grass,
				100
			},
			{
				this.constStr_ele_leaf,
				100
			},
			{
				this.constStr_ele_rainbowIce,
				100
			},
			{
				this.constStr_ele_stickSweet1,
				50
			},
			{
				this.constStr_ele_stickSweet2,
				100
			},
			{
				this.constStr_ele_stickSweet3,
				150
			},
			{
				this.constStr_ele_can_green,
				0
			},
			{
				this.constStr_ele_can_blue,
				0
			},
			{
				this.constStr_ele_can_yellow,
				0
			},
			{
				this.constStr_ele_can_pink,
				0
			},
			{
				this.constStr_ele_can_cyan,
				0
			},
			{
				this.constStr_ele_can_orange,
				0
			},
			{
				this.constStr_ele_can_purred,
				0
			},
			{
				this.constStr_ele_can_red,
				0
			},
			{
				this.constStr_ele_samecolor1,
				0
			},
			{
				this.constStr_ele_samecolor2,
				0
			},
			{
				this.constStr_ele_samecolor3,
				0
			},
			{
				this.constStr_ele_lightning_green,
				0
			},
			{
				this.constStr_ele_lightning_blue,
				0
			},
			{
				this.constStr_ele_lightning_yellow,
				0
			},
			{
				this.constStr_ele_lightning_pink,
				0
			},
			{
				this.constStr_ele_lightning_cyan,
				0
			},
			{
				this.constStr_ele_lightning_orange,
				0
			},
			{
				this.constStr_ele_lightning_purred,
				0
			},
			{
				this.constStr_ele_lightning_red,
				0
			},
			{
				this.constStr_ele_lightning_green_stop,
				300
			},
			{
				this.constStr_ele_lightning_blue_stop,
				300
			},
			{
				this.constStr_ele_lightning_yellow_stop,
				300
			},
			{
				this.constStr_ele_lightning_pink_stop,
				300
			},
			{
				this.constStr_ele_lightning_cyan_stop,
				300
			},
			{
				this.constStr_ele_lightning_orange_stop,
				300
			},
			{
				this.constStr_ele_lightning_purred_stop,
				300
			},
			{
				this.constStr_ele_lightning_red_stop,
				300
			},
			{
				this.constStr_jelly_piece_green,
				15
			},
			{
				this.constStr_jelly_piece_blue,
				15
			},
			{
				this.constStr_jelly_piece_yellow,
				15
			},
			{
				this.constStr_jelly_piece_pink,
				15
			},
			{
				this.constStr_jelly_piece_cyan,
				15
			},
			{
				this.constStr_jelly_piece_orange,
				15
			},
			{
				this.constStr_jelly_piece_purred,
				15
			},
			{
				this.constStr_jelly_piece_red,
				15
			},
			{
				this.constStr_ele_bomb,
				0
			},
			{
				this.constStr_ele_bomb2,
				0
			},
			{
				this.constStr_ele_bomb3,
				0
			}
		};
		// moveleaplist starts empty, and movetype starts at -1 rather than the int default of 0.
		this.moveleaplist = new List<int>();
		this.movetype = -1;
		// bStarting is true for every newly constructed component, before any other method of the
		// class has run.
		this.bStarting = true;
		// propIterlist and touchSinglePoss start empty, like the working lists at the top of the
		// constructor.
		this.propIterlist = new List<GameObject>();
		this.touchSinglePoss = new List<Vector2>();
	}
}
