/*
 * Lays a backdrop tile under each non-empty cell of the cube's grid and lets the alpha of all
 * tiles be changed together. Start fetches cubeObj's cube component before setBG runs, and each
 * tile's SpriteRenderer is kept in blockSRs for the two color methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class cubeBG : MonoBehaviour
{
    public GameObject[] prefab_blocks;
    public GameObject cubeObj;
    private cube cubesc;
    List<SpriteRenderer> blockSRs = new List<SpriteRenderer>();

    void Start()
    {
        cubesc = cubeObj.GetComponent<cube>();
        setBG();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setBG()
    {
        var posMatrix = cubesc.matrixPoss;
        int index = 0;
        int imax = prefab_blocks.Length;
        for (int i = 0; i < posMatrix.Count; i++)
        {
            for (int j = 0; j < posMatrix[i].Count; j++)
            {
                if (cubesc.isEmpty(i, j))
                    continue;
                // Only prefab_blocks 0 and 1 are ever used, chosen by the parity of the flattened
                // cell index; with num_col 9, cell (1,0) gives 9 % 2 = 1.
                index = (i * cubesc.num_col + j) % 2;
                var curobj = Instantiate(prefab_blocks[index]);
                curobj.transform.SetParent(this.transform);
                curobj.transform.localPosition = posMatrix[i][j];
                curobj.transform.localScale = new Vector3(1.1f, 1.1f, 0);

                blockSRs.Add(curobj.GetComponent<SpriteRenderer>());
            }
        }
    }

    public void lightBGColor()
    {
        for(int i= 0;i<blockSRs.Count;i++)
        {
            var tempcolor = blockSRs[i].color;
            tempcolor.a = 0.59f;
            blockSRs[i].color = tempcolor;
        }
    }
    public void resetBGColor()
    {
        for (int i = 0; i < blockSRs.Count; i++)
        {
            var tempcolor = blockSRs[i].color;
            tempcolor.a = 0.888f;
            blockSRs[i].color = tempcolor;
        }
    }
}
