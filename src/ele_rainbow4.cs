/*
 * Tracks four mask objects, each tied to a fixed offset in a 2 by 2 block. Hiding masks one by one
 * with setmask shrinks what getmask reports, and rainbowActive turns true once none is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ele_rainbow4 : MonoBehaviour
{
    public GameObject[] masks;
    /// <summary>
    /// Entries match masks by index, so getmask needs masks to hold no more than four objects.
    /// </summary>
    private Vector2[] maskposs = new Vector2[]
    {
        new Vector2(0,0),
        new Vector2(0,1),
        new Vector2(1,0),
        new Vector2(1,1)
    };
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void setmask(int index)
    {
        masks[index].SetActive(false);
    }
    public void getmask(ref List<Vector2> poss)
    {
        for (int i = 0; i < masks.Length; i++)
        {
            if (masks[i].activeSelf)
            {
                poss.Add(maskposs[i]);
            }
        }
    }
    public bool rainbowActive()
    {
        for (int i = 0; i < masks.Length; i++)
        {
            if (masks[i].activeSelf)
                return false;
        }
        return true;
    }
}
