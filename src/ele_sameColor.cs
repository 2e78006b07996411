/*
 * Counts down a number drawn from sprites each time transformSameColor is called, and raises
 * bAction when the count reaches zero. reset clears the flag but refills the counter only once it
 * has run out.
 */
using UnityEngine;

public class ele_sameColor : MonoBehaviour
{
    public Sprite[] numberTextSpr;
    public SpriteRenderer numberSr;
    public int count;
    private int countdown;
    private bool _bAction;
    public bool bAction { get { return _bAction; } }

    public int actionIndex;

    // Use this for initialization
    void Start ()
    {
        actionIndex = 1;

        countdown = count;
        _bAction = false;
        // numberTextSpr is indexed by the remaining count, so it needs count + 1 sprites.
        numberSr.sprite = numberTextSpr[countdown];
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    public void reset()
    {
        _bAction = false;

        if (countdown <= 0)
        {
            countdown = count;
        }

        numberSr.sprite = numberTextSpr[countdown];
    }

    public void transformSameColor()
    {
        countdown--;
        if (countdown < 0)
        {
            countdown = 0;
        }
        numberSr.sprite = numberTextSpr[countdown];

        if (countdown == 0)
        {
            _bAction = true;
        }
    }
}
