/*
 * Keeps the moves-left label in line with level.leftStep. A cube move costs one step, the add-step
 * prop gives five, and setstepEvent just redraws the number.
 */
using UnityEngine;

public class gameStep : MonoBehaviour {

    GameObject cubeObj;
    cube cubeSc;
    level levelSc;

    UnityEngine.UI.Text textObj;

    void Start () {
        cubeObj = GameObject.Find("cube");
        cubeSc = cubeObj.GetComponent<cube>();
        levelSc = Camera.main.GetComponent<level>();
        textObj = GetComponentInChildren<UnityEngine.UI.Text>();
        textObj.text = levelSc.leftStep.ToString();

        // Handlers are attached here, so events raised before Start has run do not reach this
        // label.
        levelSc.movestopcubeAfterEvent += moveEvent;
        levelSc.prop_addStepEvent += addStep;
        levelSc.setstepEvent += setStep;
    }
	
	void Update () {
		
	}

    void moveEvent(int index, int count)
    {
        // A move that shifted no blocks, with moveblocks at 0, costs no step.
        if (cubeSc.moveblocks == 0)
        {
            return;
        }

        decStep();
    }

    void decStep()
    {
        levelSc.leftStep--;
        textObj.text = levelSc.leftStep.ToString();
    }

    void addStep()
    {
        levelSc.leftStep += 5;
        textObj.text = levelSc.leftStep.ToString();
    }

    void setStep()
    {
        textObj.text = levelSc.leftStep.ToString();
    }
}
