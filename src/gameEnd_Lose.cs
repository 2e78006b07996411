/*
 * When the lose panel is enabled, it shows one icon for each level target that still has something
 * left, laid out in a row centered on x = 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class gameEnd_Lose : MonoBehaviour {

    public GameObject prefab_loseJelly;
    public Sprite[] jellySprs;
    /// <summary>
    /// Maps target indices to positions in jellySprs. A target index that is not a key here throws
    /// on lookup.
    /// </summary>
    Dictionary<int, int> index_data2spr = new Dictionary<int, int> {
        { 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 },
        { 4, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }, { 8, 8 },
        { -4, 9 }, { -21, 10 }, { -33, 11 }, { -51, 12 }, { -8, 13 }, { -61, 14 }
    };

    void Start()
    {
        
    }

    void Update()
    {

    }

    void OnEnable()
    {
        level levelSc = Camera.main.GetComponent<level>();

        List<int> canTypes = new List<int>();
        for (int i = 0; i < levelSc.target.Count; i++)
        {
            level.targetItem item = levelSc.target[i];
            if (item.leftNumber > 0)
            {
                canTypes.Add(item.targetindex);
            }
        }

        for (int i = 0; i < canTypes.Count; i++)
        {
            GameObject obj = Instantiate(prefab_loseJelly);
            int sprIndex = index_data2spr[canTypes[i]];
            obj.GetComponent<UnityEngine.UI.Image>().sprite = jellySprs[sprIndex];
            // Scale and position are set after SetParent, so they are local to this panel rather
            // than adjusted to keep the world transform.
            obj.transform.SetParent(transform);
            obj.transform.localScale = new Vector2(1.5f, 1.5f);

            Vector2 objPos = Vector2.zero;
            // Icons sit 150 apart around x = 0. Three icons give -150, 0, 150. Four use the +75
            // shift and give -225, -75, 75, 225.
            if (canTypes.Count % 2 == 1)
            {
                objPos = new Vector2(150.0f * (i - canTypes.Count / 2), -45.0f);
            }
            else
            {
                objPos = new Vector2(150 * (i - canTypes.Count / 2) + 75, -45.0f);
            }
            obj.transform.localPosition = objPos;
        }
    }
}
