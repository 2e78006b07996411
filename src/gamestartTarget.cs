/*
 * Lays out the level's targets once, in Start, as a centered row of SpriteRenderer icons 2 units
 * apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class gamestartTarget : MonoBehaviour
{
    public GameObject prefab_item;
    public Sprite[] itemSprs;

    /// <summary>
    /// Target index to sprite, the same table as gameTarget's.
    /// </summary>
    Dictionary<int, int> index_data2spr = new Dictionary<int, int> {
        { 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 },
        { 4, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }, { 8, 8 },
        { -4, 9 }, { -5, 10 }, { -6, 11 }, { -21, 12 },
        { -33, 13 }, { -51, 14 }, {-8 , 15}, {-61, 16 }
    };

    level levelSc;

    void Start()
    {
        levelSc = Camera.main.GetComponent<level>();

        int n = levelSc.target.Count;
        for (int i = 0; i < levelSc.target.Count; i++)
        {
            GameObject obj = Instantiate(prefab_item);
            obj.transform.SetParent(transform);
            // Even counts shift by half a step so the row stays centered: four targets sit at -3,
            // -1, 1, 3 and three at -2, 0, 2.
            if(n%2 == 0)
            {
                obj.transform.localPosition = new Vector2((i - n/2)*2.0f + 1.0f, -0.5f);
            }
            else
            {
                obj.transform.localPosition = new Vector2((i - n / 2) * 2.0f + 0.0f, -0.5f);
            }
            // A target index missing from the table throws here. These icons use a SpriteRenderer,
            // not a UI Image as in the in-game row.
            int sprIndex = index_data2spr[levelSc.target[i].targetindex];
            obj.GetComponent<SpriteRenderer>().sprite = itemSprs[sprIndex];
        }
    }

    void Update()
    {

    }
}
