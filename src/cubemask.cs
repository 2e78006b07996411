/*
 * Places one mask item over each non-empty cell of the cube's grid, at the cell's position shifted
 * by the cube object's world position.
 */
using UnityEngine;

public class cubemask : MonoBehaviour
{
    public GameObject prefab_maskItem;

    GameObject cubeObj;
    cube cubesc;
    // Start is called before the first frame update
    void Start()
    {
        // Relies on an object named cube existing at Start; Find returns null otherwise, and the
        // GetComponent call then throws.
        cubeObj = GameObject.Find("cube");
        cubesc = cubeObj.GetComponent<cube>();
        setmask();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void setmask()
    {
        var posMatrix = cubesc.matrixPoss;
        for (int i = 0; i < posMatrix.Count; i++)
        {
            for (int j = 0; j < posMatrix[i].Count; j++)
            {
                if (cubesc.isEmpty(i, j))
                    continue;
                var curobj = Instantiate(prefab_maskItem);
                curobj.transform.SetParent(this.transform);
                curobj.transform.localPosition = posMatrix[i][j] + cubeObj.transform.position;
                curobj.transform.localScale = new Vector3(1, 1, 0);
            }
        }
    }
}
