/*
 * Builds the in-game target row. initTarget creates one icon for each level target with its
 * required count, and each elimination event rewrites the counts from leftNumber.
 */
using System.Collections.Generic;
using UnityEngine;

public class gameTarget : MonoBehaviour
{
    public GameObject prefab_item;
    public Sprite[] itemSprs;

    /// <summary>
    /// This table's sprite numbering differs from the lose panel's, so itemSprs must follow these
    /// positions. A target index absent here throws on lookup.
    /// </summary>
    Dictionary<int, int> index_data2spr = new Dictionary<int, int> {
        { 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 },
        { 4, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }, { 8, 8 },
        { -4, 9 }, { -5, 10 }, { -6, 11 }, { -21, 12 },
        { -33, 13 }, { -51, 14 }, {-8 , 15}, {-61, 16 }
    };

level levelSc;
List<GameObject> itemObjs = new List<GameObject>();
    

    void Start()
    {
        levelSc = Camera.main.GetComponent<level>();
        levelSc.elimEvent += setTarget;

        initTarget();
    }

    void initTarget()
    {
        for (int i = 0; i < levelSc.target.Count; i++)
        {
            GameObject obj = Instantiate(prefab_item);
            obj.transform.SetParent(transform);
            // Items step 110 to the right starting from -160, so four targets sit at -160, -50, 60
            // and 170.
            obj.transform.localPosition = new Vector2(i * 110.0f - 160.0f, 30.0f);
            obj.transform.localScale = new Vector3(1, 1, 1);
            int sprIndex = index_data2spr[levelSc.target[i].targetindex];
            obj.GetComponent<UnityEngine.UI.Image>().sprite = itemSprs[sprIndex];
            obj.GetComponentInChildren<UnityEngine.UI.Text>().text = "x" + levelSc.target[i].number.ToString();

            itemObjs.Add(obj);
        }
    }

    void setTarget()
    {
        for (int i = 0; i < itemObjs.Count; i++)
        {
            // itemObjs[i] matches target[i] because initTarget added the items in target order.
            itemObjs[i].GetComponentInChildren<UnityEngine.UI.Text>().text = "x" + levelSc.target[i].leftNumber.ToString();
        }
    }

    void Update()
    {

    }
}
