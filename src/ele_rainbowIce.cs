/*
 * Gives a rainbow ice piece a random color from the level's jelly types, and keeps its sprite and
 * name string matched to that color. Start resets the index to 0 before the first pick. Each later
 * changeColor call leaves out the current color, so the color changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ele_rainbowIce : MonoBehaviour {
    public Sprite[] iceSprs;
    public SpriteRenderer sr_Ice;
    level levelSc;
    [HideInInspector]
    public int curColorIndex;
    private string[] names = new string[]{ "null", "ele_rainbowIce_green", "ele_rainbowIce_blue", "ele_rainbowIce_yellow", "ele_rainbowIce_pink", "ele_rainbowIce_cyan", "ele_rainbowIce_orange", "ele_rainbowIce_purred", "ele_rainbowIce_red" };
    [HideInInspector]
    public string curName = string.Empty;

    void Start()
    {
        levelSc = Camera.main.GetComponent<level>();
        curColorIndex = 0;
        curName = string.Empty;
        changeColor();
    }
	
	
	void Update ()
    {
        
    }

    public void changeColor()
    {
        // The current color is left out. If no other jelly type index remains, indexing the empty
        // list throws, because Random.Range(0, 0) returns 0.
        List<int> canIndexs = new List<int>();
        for (int i = 0; i < levelSc.jellytype.Count; i++)
        {
            level.jellytypeItem item = levelSc.jellytype[i];
            if(item.index == curColorIndex)
            {
                continue;
            }
            canIndexs.Add(item.index);
        }
        int randIndex = Random.Range(0, canIndexs.Count);
        curColorIndex = canIndexs[randIndex];

        // curColorIndex indexes both iceSprs and names, so each jelly type index must be a valid
        // position in both arrays.
        sr_Ice.sprite = iceSprs[curColorIndex];

        curName = names[curColorIndex];
    }
}
