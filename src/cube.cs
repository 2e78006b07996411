/*
 * Declares the state of a Unity MonoBehaviour whose members are spread over partial class files:
 * Inspector-assigned prefab arrays and single prefabs, nested lists of GameObjects and positions
 * for three grid layers, and two parallel tables that give each kind of piece a clone-name string
 * and an integer code. When Unity instantiates a prefab it names the copy after the prefab with
 * "(Clone)" appended, and all but two of the name strings here take exactly that form, so they can
 * be compared against GameObject.name. The integer codes put plain colours at 1 to 8, coloured
 * families at a base plus that colour, and non-jelly cells at zero or below. The remaining fields
 * hold score constants, lists and dictionaries for eliminations, awards, falls and effects, flags,
 * and touch and swap state.
 */
using UnityEngine;
using System.Collections.Generic;



using UnityEngine.SceneManagement;




public partial class cube : MonoBehaviour {

	#region JELLY
	/// <summary>
	/// Unity serializes public GameObject arrays, so the prefabs in this region are assigned in the
	/// Inspector, and both their order and their length are set there rather than in code.
	/// </summary>
	public GameObject[] prefab_jellys;

	/// <summary>
	/// Horizontal and vertical line jellies use separate arrays, in the same way that their integer
	/// codes form separate families (101 to 108 and 121 to 128).
	/// </summary>
	public GameObject[] prefab_jellyLine_hor;
	public GameObject[] prefab_jellyLine_ver;
	public GameObject[] prefab_jellyCrackers;
	public GameObject[] prefab_jellyCross;
	public GameObject[] prefab_jellyChains;

	public GameObject[] prefab_jellyCan;


	public GameObject[] prefab_jellyPieces;
	
	#endregion
		
	#region ELEMENT
	/// <summary>
	/// Three element arrays sit alongside the three grid layers declared below (matrix, baseMatrix,
	/// upMatrix); each is filled in the Inspector like the jelly arrays above.
	/// </summary>
	public GameObject[] prefab_elements;
	public GameObject[] prefab_base_elements;
	public GameObject[] prefab_up_elements;

	/// <summary>
	/// Unity does not serialize private fields without [SerializeField], so this reference never
	/// appears in the Inspector and stays null until code assigns it.
	/// </summary>
	private level levelsc;


	public GameObject[] prefab_eleLightning;

		#endregion
		
	#region ANIM
	/// <summary>
	/// Unity's serializer does not handle Dictionary, so this public field is not shown in the
	/// Inspector and stays null until code creates it; reading a missing key through the indexer
	/// throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string,GameObject> prefab_effectJellys;
	public GameObject[] prefab_jellyExplo;


	/// <summary>
	/// Each effect in this region is a single prefab rather than an array, so there is one shared
	/// template per effect whatever the jelly colour.
	/// </summary>
	public GameObject prefab_eleAnim_chain;
	public GameObject prefab_eleAnim_ice;
	public GameObject prefab_eleAnim_snow;
	public GameObject prefab_eleAnim_sweetstick;
	public GameObject prefab_eleAnim_flower;
	public GameObject prefab_eleAnim_leaf;
	public GameObject prefab_eleAnim_grass;
	public GameObject prefab_eleAnim_base1;
	public GameObject prefab_eleAnim_base2;
	public GameObject prefab_eleAnim_base3;

	public GameObject prefab_awardPosParticle;
	public GameObject prefab_lineAnim_hor;
	public GameObject prefab_lineAnim_ver;
	public GameObject prefab_crackerAnim;
	public GameObject prefab_crossAnim;
	public GameObject prefab_WintipAnim;


	public GameObject prefab_propIter;
	
	#endregion

	/// <summary>
	/// Public, so the audio component is linked in the Inspector; it is null if that link is left
	/// empty.
	/// </summary>
	public audioManager_game audioSc;
	
	//field
	public List<List<GameObject> > matrix;
	/// <summary>
	/// Each of these nested lists holds one inner list per outer index. Nothing in the type forces
	/// every inner list to the same length, so whoever fills matrix, matrixPoss, baseMatrix and
	/// upMatrix must keep them rectangular and the same size, or indexing one layer by another's
	/// coordinates goes out of range.
	/// </summary>
	public List<List<Vector3> > matrixPoss;
	
	public List<List<GameObject> > baseMatrix;
	public List<List<GameObject> > upMatrix;

	/// <summary>
	/// HideInInspector hides these public fields from the Inspector but leaves them public and
	/// serialized, so other scripts can still read and write the grid size and cell spacing.
	/// </summary>
	[HideInInspector]
	public int num_row;
	[HideInInspector]
	public int num_col;
	[HideInInspector]
	public float space_width;
	[HideInInspector]
	public float space_height;
	
	/// <summary>
	/// Negative zero compares equal to 0.0f and leaves a coordinate unchanged when added to it, so
	/// both origins are effectively zero; as const they are fixed at compile time and the same for
	/// every instance.
	/// </summary>
	protected const float start_x = (-0.0f);
	protected const float start_y = (-0.0f);
	
	
	/// <summary>
	/// Vector2 stores floats, so any grid coordinate kept in these lists must be cast back to int
	/// before it can index the nested lists.
	/// </summary>
	private List<Vector2> awardlist;
	private List<CAwardAnimItem> awardAnimList;

	/// <summary>
	/// bAniming is public so other scripts can read or set the animation flag, while bElimAnim is
	/// private; both start false.
	/// </summary>
	public bool bAniming;
	private bool bElimAnim;

	/// <summary>
	/// As a field with no initializer it starts at 0, and it keeps that value until some code
	/// assigns it.
	/// </summary>
	private float fallingspeed;

	/// <summary>
	/// These three lists start null until code creates them, like every List field in this class
	/// that has no initializer.
	/// </summary>
	private List<sCanJellyItem> canjellylist;
	private List<sSameColorJellyItem> samecolorJellylist;
	private List<sLightningEleItem> lightningElelist;

	/// <summary>
	/// The swap positions and their per-axis deltas are stored in pairs (A and B), and deltaCount
	/// is an int that starts at 0.
	/// </summary>
	private Vector2 swapJellyPosA;
	private Vector2 swapJellyPosB;

	private Vector2 swapJellydeltaA;
	private Vector2 swapJellydeltaB;
	private int deltaCount;

	
	#region CONST_JELLY_STR

	/// <summary>
	/// C# string == is ordinal and case-sensitive, so a GameObject name matches one of these only
	/// when the prefab was named with exactly this text and spelling.
	/// </summary>
	private readonly string constStr_block =        "ele_block(Clone)";
	private readonly string constStr_pass =         "ele_pass(Clone)";

	/// <summary>
	/// The eight colours appear in the same order (green, blue, yellow, pink, cyan, orange, purred,
	/// red) in every coloured name family and in the integer codes 1 to 8, so position n in any
	/// family corresponds to colour code n.
	/// </summary>
	private readonly string constStr_jelly_green =  "jelly_green(Clone)";
	private readonly string constStr_jelly_blue =   "jelly_blue(Clone)";
	private readonly string constStr_jelly_yellow = "jelly_yellow(Clone)";
	private readonly string constStr_jelly_pink = 	 "jelly_pink(Clone)";
	private readonly string constStr_jelly_cyan =   "jelly_cyan(Clone)";
	private readonly string constStr_jelly_orange = "jelly_orange(Clone)";
	private readonly string constStr_jelly_purred = "jelly_purred(Clone)";
	private readonly string constStr_jelly_red =    "jelly_red(Clone)";

	/// <summary>
	/// Line, cracker, cross, bomb and atomic names all follow the pattern family_colour(Clone), so
	/// the family and the colour can be read apart at the underscore.
	/// </summary>
	private readonly string constStr_jellyLineHor_green =  "jellyLineHor_green(Clone)";
	private readonly string constStr_jellyLineHor_blue =   "jellyLineHor_blue(Clone)";
	private readonly string constStr_jellyLineHor_yellow = "jellyLineHor_yellow(Clone)";
	private readonly string constStr_jellyLineHor_pink = 	"jellyLineHor_pink(Clone)";
	private readonly string constStr_jellyLineHor_cyan =   "jellyLineHor_cyan(Clone)";
	private readonly string constStr_jellyLineHor_orange = "jellyLineHor_orange(Clone)";
	private readonly string constStr_jellyLineHor_purred = "jellyLineHor_purred(Clone)";
	private readonly string constStr_jellyLineHor_red =    "jellyLineHor_red(Clone)";

	private readonly string constStr_jellyLineVer_green =  "jellyLineVer_green(Clone)";
	private readonly string constStr_jellyLineVer_blue =   "jellyLineVer_blue(Clone)";
	private readonly string constStr_jellyLineVer_yellow = "jellyLineVer_yellow(Clone)";
	private readonly string constStr_jellyLineVer_pink = 	"jellyLineVer_pink(Clone)";
	private readonly string constStr_jellyLineVer_cyan =   "jellyLineVer_cyan(Clone)";
	private readonly string constStr_jellyLineVer_orange = "jellyLineVer_orange(Clone)";
	private readonly string constStr_jellyLineVer_purred = "jellyLineVer_purred(Clone)";
	private readonly string constStr_jellyLineVer_red =    "jellyLineVer_red(Clone)";

	private readonly string constStr_jellyCracker_green =  "jellyCracker_green(Clone)";
	private readonly string constStr_jellyCracker_blue =   "jellyCracker_blue(Clone)";
	private readonly string constStr_jellyCracker_yellow = "jellyCracker_yellow(Clone)";
	private readonly string constStr_jellyCracker_pink = 	"jellyCracker_pink(Clone)";
	private readonly string constStr_jellyCracker_cyan =   "jellyCracker_cyan(Clone)";
	private readonly string constStr_jellyCracker_orange = "jellyCracker_orange(Clone)";
	private readonly string constStr_jellyCracker_purred = "jellyCracker_purred(Clone)";
	private readonly string constStr_jellyCracker_red =    "jellyCracker_red(Clone)";

	private readonly string constStr_jellyCross_green =  "jellyCross_green(Clone)";
	private readonly string constStr_jellyCross_blue =   "jellyCross_blue(Clone)";
	private readonly string constStr_jellyCross_yellow = "jellyCross_yellow(Clone)";
	private readonly string constStr_jellyCross_pink = 	"jellyCross_pink(Clone)";
	private readonly string constStr_jellyCross_cyan =   "jellyCross_cyan(Clone)";
	private readonly string constStr_jellyCross_orange = "jellyCross_orange(Clone)";
	private readonly string constStr_jellyCross_purred = "jellyCross_purred(Clone)";
	private readonly string constStr_jellyCross_red =    "jellyCross_red(Clone)";

	private readonly string constStr_jellyBomb_green =  "jellyBomb_green(Clone)";
	private readonly string constStr_jellyBomb_blue =   "jellyBomb_blue(Clone)";
	private readonly string constStr_jellyBomb_yellow = "jellyBomb_yellow(Clone)";
	private readonly string constStr_jellyBomb_pink = 	 "jellyBomb_pink(Clone)";
	private readonly string constStr_jellyBomb_cyan =   "jellyBomb_cyan(Clone)";
	private readonly string constStr_jellyBomb_orange = "jellyBomb_orange(Clone)";
	private readonly string constStr_jellyBomb_purred = "jellyBomb_purred(Clone)";
	private readonly string constStr_jellyBomb_red =    "jellyBomb_red(Clone)";

	private readonly string constStr_jellyAtomic_green =  "jellyAtomic_green(Clone)";
	private readonly string constStr_jellyAtomic_blue =   "jellyAtomic_blue(Clone)";
	private readonly string constStr_jellyAtomic_yellow = "jellyAtomic_yellow(Clone)";
	private readonly string constStr_jellyAtomic_pink = 	"jellyAtomic_pink(Clone)";
	private readonly string constStr_jellyAtomic_cyan =   "jellyAtomic_cyan(Clone)";
	private readonly string constStr_jellyAtomic_orange = "jellyAtomic_orange(Clone)";
	private readonly string constStr_jellyAtomic_purred = "jellyAtomic_purred(Clone)";
	private readonly string constStr_jellyAtomic_red =    "jellyAtomic_red(Clone)";

	/// <summary>
	/// All three chain families begin with "jellyChain_", so a prefix test on that text matches
	/// plain, tight and tightER chains alike; only exact equality or a longer prefix tells them
	/// apart.
	/// </summary>
	private readonly string constStr_jellyChain_green =  		"jellyChain_green(Clone)";
	private readonly string constStr_jellyChain_blue =   		"jellyChain_blue(Clone)";
	private readonly string constStr_jellyChain_yellow = 		"jellyChain_yellow(Clone)";
	private readonly string constStr_jellyChain_pink = 		"jellyChain_pink(Clone)";
	private readonly string constStr_jellyChain_cyan =   		"jellyChain_cyan(Clone)";
	private readonly string constStr_jellyChain_orange = 		"jellyChain_orange(Clone)";
	private readonly string constStr_jellyChain_purred = 		"jellyChain_purred(Clone)";
	private readonly string constStr_jellyChain_red =    		"jellyChain_red(Clone)";

	/// <summary>
	/// "jellyChain_tight" is also a prefix of every tightER name, so a StartsWith test for the
	/// tight family would match the tightER family too.
	/// </summary>
	private readonly string constStr_jellyChain_tight_green =  "jellyChain_tight_green(Clone)";
	private readonly string constStr_jellyChain_tight_blue =   "jellyChain_tight_blue(Clone)";
	private readonly string constStr_jellyChain_tight_yellow = "jellyChain_tight_yellow(Clone)";
	private readonly string constStr_jellyChain_tight_pink = 	"jellyChain_tight_pink(Clone)";
	private readonly string constStr_jellyChain_tight_cyan =   "jellyChain_tight_cyan(Clone)";
	private readonly string constStr_jellyChain_tight_orange = "jellyChain_tight_orange(Clone)";
	private readonly string constStr_jellyChain_tight_purred = "jellyChain_tight_purred(Clone)";
	private readonly string constStr_jellyChain_tight_red =    "jellyChain_tight_red(Clone)";


	private readonly string constStr_jellyChain_tightER_green =  "jellyChain_tightER_green(Clone)";
	private readonly string constStr_jellyChain_tightER_blue =   "jellyChain_tightER_blue(Clone)";
	private readonly string constStr_jellyChain_tightER_yellow = "jellyChain_tightER_yellow(Clone)";
	private readonly string constStr_jellyChain_tightER_pink = 	"jellyChain_tightER_pink(Clone)";
	private readonly string constStr_jellyChain_tightER_cyan =   "jellyChain_tightER_cyan(Clone)";
	private readonly string constStr_jellyChain_tightER_orange = "jellyChain_tightER_orange(Clone)";
	private readonly string constStr_jellyChain_tightER_purred = "jellyChain_tightER_purred(Clone)";
	private readonly string constStr_jellyChain_tightER_red =    "jellyChain_tightER_red(Clone)";
	#endregion

	#region CONST_ELE_STR

	/// <summary>
	/// All three values name ele_stone clones, so a scene object matches them only if its prefab is
	/// called ele_stone, ele_stone_middle or ele_stone_large.
	/// </summary>
	private readonly string constStr_ele_ice = 		"ele_stone(Clone)";
	private readonly string constStr_ele_ice_middle =  "ele_stone_middle(Clone)";
	private readonly string constStr_ele_ice_large = 	"ele_stone_large(Clone)";


	/// <summary>
	/// The numbered base elements 1 to 3 pair with codes -21 to -23, in that order.
	/// </summary>
	private readonly string constStr_baseEle1 = "baseEle1(Clone)";
	private readonly string constStr_baseEle2 = "baseEle2(Clone)";
	private readonly string constStr_baseEle3 = "baseEle3(Clone)";

	/// <summary>
	/// These three strings are declared in the order flower, grass, leaf, but their codes are
	/// flower -33, leaf -32, grass -31, so the name and code tables cannot be paired by position
	/// within this group.
	/// </summary>
	private readonly string constStr_ele_flower = "ele_flower(Clone)";
	private readonly string constStr_ele_grass =    "ele_grass(Clone)";
	private readonly string constStr_ele_leaf = 	 "ele_leaf(Clone)";

	private readonly string constStr_ele_rainbowIce = "ele_rainbowIce(Clone)";
	
	private readonly string constStr_ele_stickSweet1 =  "ele_stickSweet1(Clone)";
	private readonly string constStr_ele_stickSweet2 =   "ele_stickSweet2(Clone)";
	private readonly string constStr_ele_stickSweet3 = "ele_stickSweet3(Clone)";

	/// <summary>
	/// Can names use the same eight colour suffixes as jellies, and their codes are 300 plus the
	/// colour, so ele_can_orange pairs with 306.
	/// </summary>
	private readonly string constStr_ele_can_green =  "ele_can_green(Clone)";
	private readonly string constStr_ele_can_blue =   "ele_can_blue(Clone)";
	private readonly string constStr_ele_can_yellow = "ele_can_yellow(Clone)";
	private readonly string constStr_ele_can_pink = 	"ele_can_pink(Clone)";
	private readonly string constStr_ele_can_cyan =   "ele_can_cyan(Clone)";
	private readonly string constStr_ele_can_orange = "ele_can_orange(Clone)";
	private readonly string constStr_ele_can_purred = "ele_can_purred(Clone)";
	private readonly string constStr_ele_can_red =    "ele_can_red(Clone)";


	private readonly string constStr_ele_cloud1 = 	"ele_cloud1(Clone)";
	private readonly string constStr_ele_cloud2 = 	"ele_cloud2(Clone)";
	private readonly string constStr_ele_cloud3 = 	 "ele_cloud3(Clone)";

	private readonly string constStr_ele_rainDrop = "ele_rainDrop(Clone)";
	private readonly string constStr_ele_rainbow4 = "ele_rainbow4(Clone)";
	private readonly string constStr_ele_rainbow6 = "ele_rainbow6(Clone)";

	/// <summary>
	/// These strings spell "sameColor" with a capital C while the field names use lowercase, and ==
	/// is case-sensitive, so the prefab names must match the string values.
	/// </summary>
	private readonly string constStr_ele_samecolor1 = "ele_sameColor1(Clone)";
	private readonly string constStr_ele_samecolor2 = "ele_sameColor2(Clone)";
	private readonly string constStr_ele_samecolor3 = "ele_sameColor3(Clone)";

	/// <summary>
	/// "ele_lightning_green" is a prefix of both the moving and the _stop name, but
	/// "ele_lightning_green(Clone)" is not a prefix of the stop name, because "(Clone)" comes after
	/// "_stop".
	/// </summary>
	private readonly string constStr_ele_lightning_green =  "ele_lightning_green(Clone)";
	private readonly string constStr_ele_lightning_blue =   "ele_lightning_blue(Clone)";
	private readonly string constStr_ele_lightning_yellow = "ele_lightning_yellow(Clone)";
	private readonly string constStr_ele_lightning_pink = 	"ele_lightning_pink(Clone)";
	private readonly string constStr_ele_lightning_cyan =   "ele_lightning_cyan(Clone)";
	private readonly string constStr_ele_lightning_orange = "ele_lightning_orange(Clone)";
	private readonly string constStr_ele_lightning_purred = "ele_lightning_purred(Clone)";
	private readonly string constStr_ele_lightning_red =    "ele_lightning_red(Clone)";

	private readonly string constStr_ele_lightning_green_stop =  "ele_lightning_green_stop(Clone)";
	private readonly string constStr_ele_lightning_blue_stop =   "ele_lightning_blue_stop(Clone)";
	private readonly string constStr_ele_lightning_yellow_stop = "ele_lightning_yellow_stop(Clone)";
	private readonly string constStr_ele_lightning_pink_stop = 	"ele_lightning_pink_stop(Clone)";
	private readonly string constStr_ele_lightning_cyan_stop =   "ele_lightning_cyan_stop(Clone)";
	private readonly string constStr_ele_lightning_orange_stop = "ele_lightning_orange_stop(Clone)";
	private readonly string constStr_ele_lightning_purred_stop = "ele_lightning_purred_stop(Clone)";
	private readonly string constStr_ele_lightning_red_stop =    "ele_lightning_red_stop(Clone)";

	private readonly string constStr_jelly_piece_green =  "jelly_piece_green(Clone)";
	private readonly string constStr_jelly_piece_blue =   "jelly_piece_blue(Clone)";
	private readonly string constStr_jelly_piece_yellow = "jelly_piece_yellow(Clone)";
	private readonly string constStr_jelly_piece_pink = 	"jelly_piece_pink(Clone)";
	private readonly string constStr_jelly_piece_cyan =   "jelly_piece_cyan(Clone)";
	private readonly string constStr_jelly_piece_orange = "jelly_piece_orange(Clone)";
	private readonly string constStr_jelly_piece_purred = "jelly_piece_purred(Clone)";
	private readonly string constStr_jelly_piece_red =    "jelly_piece_red(Clone)";

	/// <summary>
	/// The bomb2 and bomb3 values place a digit after "(Clone)". An object's default instantiated
	/// name therefore never equals them unless code renames it, and a StartsWith or Contains test
	/// on "ele_bomb(Clone)" matches all three while == keeps them apart.
	/// </summary>
	private readonly string constStr_ele_bomb = 		"ele_bomb(Clone)";
	private readonly string constStr_ele_bomb2 = 		"ele_bomb(Clone)2";
	private readonly string constStr_ele_bomb3 = 		"ele_bomb(Clone)3";
  #endregion

	#region CONST_JELLY_INT
	/// <summary>
	/// Only const members can appear as switch case labels; the readonly int members in these
	/// regions hold the same kind of value but cannot be used that way.
	/// </summary>
	private const int constI_block = (-2);
	private const int constI_pass = (-3);

	/// <summary>
	/// Zero marks an empty cell, and 1 to 8 are the plain colours. Every coloured family below is a
	/// base plus one of these, and each base is a multiple of 20, so code % 20 gives the colour
	/// back; for example, 126 (vertical-line orange) % 20 = 6 (orange), and 247 % 20 = 7 (purred).
	/// </summary>
	private const int constI_jelly_null = 0;
	private const int constI_jelly_green = 1;
	private const int constI_jelly_blue = 2;
	private const int constI_jelly_yellow = 3;
	private const int constI_jelly_pink = 4;
	private const int constI_jelly_cyan = 5;
	private const int constI_jelly_orange = 6;
	private const int constI_jelly_purred = 7;
	private const int constI_jelly_red = 8;

	/// <summary>
	/// A test from 21 to 200 takes in cracker 21-28, bomb 41-48, atomic 61-68, cross 81-88,
	/// horizontal 101-108 and vertical 121-128 codes, and leaves out plain colours 1-8 and every
	/// family from chains at 201 upward.
	/// </summary>
	private const int constI_jellyEffect_Min = 21;
	private readonly int constI_jellyEffect_Max = 200;

	/// <summary>
	/// Horizontal line codes are 100 plus the colour, for example green 100 + 1 = 101.
	/// </summary>
	private readonly int constI_jellyLineHor_green = 101;
	private readonly int constI_jellyLineHor_blue = 102;
	private readonly int constI_jellyLineHor_yellow = 103;
	private readonly int constI_jellyLineHor_pink = 104;
	private readonly int constI_jellyLineHor_cyan = 105;
	private readonly int constI_jellyLineHor_orange = 106;
	private readonly int constI_jellyLineHor_purred = 107;
	private readonly int constI_jellyLineHor_red = 108;

	/// <summary>
	/// Vertical line codes are 120 plus the colour, so each one is its horizontal counterpart plus
	/// 20 (108 + 20 = 128 for red).
	/// </summary>
	private readonly int constI_jellyLineVer_green = 121;
	private readonly int constI_jellyLineVer_blue = 122;
	private readonly int constI_jellyLineVer_yellow = 123;
	private readonly int constI_jellyLineVer_pink = 124;
	private readonly int constI_jellyLineVer_cyan = 125;
	private readonly int constI_jellyLineVer_orange = 126;
	private readonly int constI_jellyLineVer_purred = 127;
	private readonly int constI_jellyLineVer_red = 128;

	/// <summary>
	/// Only the green cracker is const, so it alone of the cracker codes can be a case label; its
	/// value also equals constI_jellyEffect_Min.
	/// </summary>
	private const int constI_jellyCracker_green = 21;
	private readonly int constI_jellyCracker_blue = 22;
	private readonly int constI_jellyCracker_yellow = 23;
	private readonly int constI_jellyCracker_pink = 24;
	private readonly int constI_jellyCracker_cyan = 25;
	private readonly int constI_jellyCracker_orange = 26;
	private readonly int constI_jellyCracker_purred = 27;
	private readonly int constI_jellyCracker_red = 28;

	/// <summary>
	/// Cross codes are 80 plus the colour and sit inside the 21 to 200 effect range.
	/// </summary>
	private readonly int constI_jellyCross_green = 81;
	private readonly int constI_jellyCross_blue = 82;
	private readonly int constI_jellyCross_yellow = 83;
	private readonly int constI_jellyCross_pink = 84;
	private readonly int constI_jellyCross_cyan = 85;
	private readonly int constI_jellyCross_orange = 86;
	private readonly int constI_jellyCross_purred = 87;
	private readonly int constI_jellyCross_red = 88;

	/// <summary>
	/// Every bomb and atomic code is const, so all sixteen can serve as switch case labels; bombs
	/// are 40 plus the colour and atomics 60 plus the colour.
	/// </summary>
	private const int constI_jellyBomb_green = 41;
	private const int constI_jellyBomb_blue = 42;
	private const int constI_jellyBomb_yellow = 43;
	private const int constI_jellyBomb_pink = 44;
	private const int constI_jellyBomb_cyan = 45;
	private const int constI_jellyBomb_orange = 46;
	private const int constI_jellyBomb_purred = 47;
	private const int constI_jellyBomb_red = 48;

	private const int constI_jellyAtomic_green = 61;
	private const int constI_jellyAtomic_blue = 62;
	private const int constI_jellyAtomic_yellow = 63;
	private const int constI_jellyAtomic_pink = 64;
	private const int constI_jellyAtomic_cyan = 65;
	private const int constI_jellyAtomic_orange = 66;
	private const int constI_jellyAtomic_purred = 67;
	private const int constI_jellyAtomic_red = 68;


	/// <summary>
	/// Chain codes begin at 201, one above constI_jellyEffect_Max, so a range test against those
	/// two bounds never counts a chain. Tight chains add a further 20 (221 to 228) and tightER
	/// chains a further 40 (241 to 248).
	/// </summary>
	private readonly int constI_jellyChain_green =  	201;
	private readonly int constI_jellyChain_blue =   	202;
	private readonly int constI_jellyChain_yellow = 	203;
	private readonly int constI_jellyChain_pink = 		204;
	private readonly int constI_jellyChain_cyan =   	205;
	private readonly int constI_jellyChain_orange = 	206;
	private readonly int constI_jellyChain_purred = 	207;
	private readonly int constI_jellyChain_red =    	208;

	private readonly int constI_jellyChain_tight_green =  221;
	private readonly int constI_jellyChain_tight_blue =   222;
	private readonly int constI_jellyChain_tight_yellow = 223;
	private readonly int constI_jellyChain_tight_pink = 	224;
	private readonly int constI_jellyChain_tight_cyan =   225;
	private readonly int constI_jellyChain_tight_orange = 226;
	private readonly int constI_jellyChain_tight_purred = 227;
	private readonly int constI_jellyChain_tight_red =    228;

	private readonly int constI_jellyChain_tightER_green  = 241;
	private readonly int constI_jellyChain_tightER_blue   = 242;
	private readonly int constI_jellyChain_tightER_yellow = 243;
	private readonly int constI_jellyChain_tightER_pink   = 244;
	private readonly int constI_jellyChain_tightER_cyan   = 245;
	private readonly int constI_jellyChain_tightER_orange = 246;
	private readonly int constI_jellyChain_tightER_purred = 247;
	private readonly int constI_jellyChain_tightER_red    = 248;
#endregion

#region CONST_ELE_INT
	/// <summary>
	/// The ice codes -4 to -6 continue downward from block -2 and pass -3, so with rainDrop and the
	/// rainbows below, every integer from -2 to -9 is taken.
	/// </summary>
	private const int constI_ele_ice = 				(-4);
	private const int constI_ele_ice_middle =  	(-5);
	private const int constI_ele_ice_large =   	(-6);

	/// <summary>
	/// Negative codes group elements by tens (-21.., -31.., -41.., -51.., -61.., -71.., -91..),
	/// leaving room between groups.
	/// </summary>
	private readonly int constI_baseEle1 =  (-21);
	private readonly int constI_baseEle2 =  (-22);
	private readonly int constI_baseEle3 =  (-23);

	private readonly int constI_ele_flower =  (-33);
	private readonly int constI_ele_leaf =     (-32);
	private readonly int constI_ele_grass = 	  (-31);

	private readonly int constI_ele_rainbowIce =  (-41);
	
	private readonly int constI_ele_stickSweet1 =  (-51);
	private readonly int constI_ele_stickSweet2 = (-52);
	private readonly int constI_ele_stickSweet3 =  (-53);

	/// <summary>
	/// Can codes are all const, at 300 plus the colour, so 301 % 20 = 1 gives green back like the
	/// jelly families.
	/// </summary>
	private const int constI_ele_can_green = 301;
	private const int constI_ele_can_blue =  302;
	private const int constI_ele_can_yellow =303;
	private const int constI_ele_can_pink =  	304;
	private const int constI_ele_can_cyan =  	305;
	private const int constI_ele_can_orange = 306;
	private const int constI_ele_can_purred = 307;
	private const int constI_ele_can_red =    308;

	private readonly int constI_ele_cloud1 = (-61);
	private readonly int constI_ele_cloud2 = (-62);
	private readonly int constI_ele_cloud3 = (-63);


	private readonly int constI_ele_samecolor1 = (-71);
	private readonly int constI_ele_samecolor2 = (-72);
	private readonly int constI_ele_samecolor3 = (-73);

	/// <summary>
	/// Each stop code is the same colour's lightning code plus 20; for example, orange 406 + 20 =
	/// 426.
	/// </summary>
	private readonly int constI_ele_lightning_green = 401;
	private readonly int constI_ele_lightning_blue =  402;
	private readonly int constI_ele_lightning_yellow =  403;
	private readonly int constI_ele_lightning_pink =  	404;
	private readonly int constI_ele_lightning_cyan =  	405;
	private readonly int constI_ele_lightning_orange =406;
	private readonly int constI_ele_lightning_purred = 407;
	private readonly int constI_ele_lightning_red =    408;

	private readonly int constI_ele_lightning_green_stop = 421;
	private readonly int constI_ele_lightning_blue_stop =  422;
	private readonly int constI_ele_lightning_yellow_stop =  423;
	private readonly int constI_ele_lightning_pink_stop =  	424;
	private readonly int constI_ele_lightning_cyan_stop =  	425;
	private readonly int constI_ele_lightning_orange_stop =426;
	private readonly int constI_ele_lightning_purred_stop = 427;
	private readonly int constI_ele_lightning_red_stop =    428;

	/// <summary>
	/// Piece codes are 500 plus the colour, for example red 500 + 8 = 508.
	/// </summary>
	private readonly int constI_jelly_piece_green = 501;
	private readonly int constI_jelly_piece_blue =  502;
	private readonly int constI_jelly_piece_yellow = 503;
	private readonly int constI_jelly_piece_pink =  	504;
	private readonly int constI_jelly_piece_cyan =  	505;
	private readonly int constI_jelly_piece_orange = 506;
	private readonly int constI_jelly_piece_purred = 507;
	private readonly int constI_jelly_piece_red =    508;

	/// <summary>
	/// These three are const, unlike the other negative element groups apart from ice.
	/// </summary>
	private const int constI_ele_rainDrop = (-7);
	private const int constI_ele_rainbow4 = (-8);
	private const int constI_ele_rainbow6 = (-9);

	/// <summary>
	/// The bomb element codes -91 to -93 are negative, so they fall on the non-jelly side of zero,
	/// unlike the jelly bomb codes 41 to 48.
	/// </summary>
	private readonly int constI_ele_bomb = (-91);
	private readonly int constI_ele_bomb2 = (-92);
	private readonly int constI_ele_bomb3 = (-93);
#endregion

	/// <summary>
	/// constInt_hor and constInt_ver are 0 and 1, so they can stand for the two axes of a line as
	/// array indexes or switch labels.
	/// </summary>
	private const int constI_canJellyNum = 5;
	private const int constInt_hor = 0;
	private const int constInt_ver = 1;

	#region SCORE

	/// <summary>
	/// score_base_multi (1500) is 1.5 times score_base (1000), and score_step_award (3000) is three
	/// times score_base, while score_collide and score_up are both 100, ten times score_basic.
	/// </summary>
	private readonly int score_basic = 10;
	private readonly int score_base = 1000;
	private const int score_base_multi = 1500;
	private const int score_collide = 100;
	private const int score_up = 100;

	private const int score_step_award = 3000;

	#endregion

	private Vector3 cubeScale;

	
	/// <summary>
	/// Protected, so classes that derive from this component can reach the elimination list, unlike
	/// the private lists around it.
	/// </summary>
	protected List<ElimItem> elimlist;


	private List<ElimPropItem> elimproplist;
	private List<ElimEleItem> elimelelist;
	private List<ElimPropAddItem> elimpropAddlist;
	
	/// <summary>
	/// Base eliminations use two lists: one of plain Vector2 positions and one of
	/// sElimBaseMultiItem records.
	/// </summary>
	private List<Vector2> elimbaselist;
	private List<sElimBaseMultiItem> elimbaselist_multi;
	
	private List<Vector2> elimuplist;
	
	private int comboCount;

	/// <summary>
	/// Each list here starts null until it is created; they are kept as separate collections, so
	/// any pairing of entries by index depends on them being appended together.
	/// </summary>
	private List<GameObject> elimedJellys_destroy;
	private List< Vector3 > elimedJellys_transform;
	private List< Vector3 > elimedbase_transform;
	private List< Vector3 > elimedup_transform;
	private List<sMultiTransformItem> elimedbase_transform_multi;
	
	private List<ElimPropItem> elimAnimlist;
	
	private List<sRainbowPosItem> rainbowPosList;
	private List<Vector2> rainbow4_maskposs;

	/// <summary>
	/// Five bools start false: two for the overall post-process state and three separate per-kind
	/// done flags for cans, same-colour elements and lightning.
	/// </summary>
	private bool bPostProcessed;
	private bool bPostProcessing;
	private bool ppOver_Can;
	private bool ppOver_samecolor;
	private bool ppOver_lightning;
	
	private List<sFallingpath> fallpathlist;
	
	/// <summary>
	/// A list of plain ints, one value per entry, with no type-level link to column count; its
	/// length must be kept to num_col by whatever fills it.
	/// </summary>
	private List<int> colmakenumbers;
	
	/// <summary>
	/// Four int-to-int maps, one per kind of content (jelly object, element, base element, up
	/// element); looking up a key that is not present through the indexer throws.
	/// </summary>
	private Dictionary<int, int> index_data2obj;
	private Dictionary<int, int> index_data2ele;
	private Dictionary<int, int> index_data2baseEle;
	private Dictionary<int, int> index_data2upEle;
	


	private List<string> normalJellyNames; 
	
	private List<int> jellyLineHorIndexes;
	private List<int> jellyLineVerIndexes;
	private List<int> jellyCrackerIndexes;
	private List<int> jellyCrossIndexes;
	
	private List<string> propJellyNames;

	/// <summary>
	/// Arrays keep the length they were created with, unlike the List&lt;string&gt; tables around
	/// them, so the row and column name sets are fixed once assigned.
	/// </summary>
	private string[] blockNames_row;
	private string[] blockNames_col;
	
	private string[] passNames_row;
	private string[] passNames_col;
	
	private string[] blockEleNames_row;
	private string[] blockEleNames_col;
	
	private string[] passEleNames;
	

	private string[] emptyNames; 
	private string[] destroyNames;
	private string[] selfTransformNames;
	/// <summary>
	/// Lists of lists of names, so each inner list is a separate group that may hold any number of
	/// names, including none.
	/// </summary>
	private List<List<string> > elimGroups; 
	private List<List<string> > sameColorGroups; 
	private List<string> normalEleNames; 
	private List<string> baseEleNames; 
	private List<string> baseMultiEleNames; 
	private List<string> upEleNames; 
	private List<string> badEleNames; 

	private List<string> chainJellyNames;

	private List<string> canEleNames;

	private List<string> samecolorEleNames;
	private List<string> lightningEleNames;
	private List<string> lightningStopEleNames;

	private List<string> jellyPieceNames;

	/// <summary>
	/// An int-to-int map like the index_data2 maps above, with a missing key throwing through the
	/// indexer.
	/// </summary>
	private Dictionary<int,int>  trans2index;

	private List<string>  elimEle_jellyDestroy;
	
	private List<string>  startEleName;
	private List<int>  startEleIndex;
	

	/// <summary>
	/// Two separate maps from an int key to a list of names; the _4test map is a distinct object
	/// from targetNameGroups, not an alias of it.
	/// </summary>
	private  Dictionary<int, List<string> >  targetNameGroups;
	private  Dictionary<int, List<string> >  targetNameGroups_4test;
	
	/// <summary>
	/// Score lookups are keyed by the eElimType and eElimPropType enums; the base table stores
	/// floats while the award table stores ints, so results from the two are combined with float
	/// arithmetic unless cast.
	/// </summary>
	private Dictionary<eElimType, int> score_elimtype;
	private	Dictionary<eElimPropType, int> score_proptype_award;
	private	Dictionary<eElimPropType,float> score_proptype_base;
	
	private	Dictionary<string, int> score_Ele;
	
	
	/// <summary>
	/// Hidden from the Inspector but still public, so other scripts can read the move count and the
	/// moveleaplist entries.
	/// </summary>
	[HideInInspector]
	public int moveblocks;
	[HideInInspector]
	public List<int> moveleaplist;

	/// <summary>
	/// Fields with no access modifier are private in C#, so this drag state is visible only inside
	/// this class across its partial files.
	/// </summary>
	bool moving;
	Vector3 beginPos;
	Vector3 prePos;
	int movetype;
	Vector3 moveCubePos;
	
	/// <summary>
	/// Public and false by default, so it stays false until code sets it.
	/// </summary>
	public bool bStarting;

	private List<GameObject> propIterlist;
	
	/// <summary>
	/// propModeOverDele takes no arguments and returns nothing. propMoveOverCallBack is null until
	/// a handler is attached, and invoking a null delegate throws NullReferenceException, so it
	/// must be checked first.
	/// </summary>
	public delegate void propModeOverDele();
	public propModeOverDele propMoveOverCallBack;
 
	/// <summary>
	/// swapTouchCount is an int starting at 0, with swapPosA and swapPosB as the paired positions
	/// alongside it.
	/// </summary>
	private int swapTouchCount;
	private Vector2 swapPosA;
	private Vector2 swapPosB;

	/// <summary>
	/// touchSinglePoss is a list of Vector2 positions, counted separately by singleTouchCount.
	/// </summary>
	private List<Vector2> touchSinglePoss;
	private int singleTouchCount;
	
	/// <summary>
	/// Four separate bools, all false by default; nothing in their types stops more than one from
	/// being true at the same time.
	/// </summary>
	private bool startTouchSingle;
	private bool startTouchCross;
	private bool startTouchColor;
	private bool startTouchBomb;
}
