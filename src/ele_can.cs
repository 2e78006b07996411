/*
 * Shows a can that steps through three sprites and raises bMakeJelly each time it wraps from the
 * last sprite back to the first.
 */
using UnityEngine;

public class ele_can : MonoBehaviour
{
    public Sprite[] canSprs;

    int _curCanIndex;
    public int curCanIndex { get { return _curCanIndex; } }
    public SpriteRenderer sr;
    public int type;

    public bool bMakeJelly;
    // Start is called before the first frame update
    void Start()
    {
        _curCanIndex = 0;
        bMakeJelly = false;
        sr.sprite = canSprs[_curCanIndex];
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void transformCan()
    {
        var oriCanIndex = _curCanIndex;
        // canSprs needs at least three sprites; from index 2, (2 + 1) % 3 = 0 completes a cycle.
        _curCanIndex = (_curCanIndex + 1) % 3;
        sr.sprite = canSprs[_curCanIndex];
        if(oriCanIndex == 2
            && _curCanIndex == 0)
        {
            bMakeJelly = true;
        }
    }
}
