using UnityEngine;
using UnityEngine.UI;

public class encriptLevel : MonoBehaviour {
	public string dir;
	public int startlevel;
	public InputField InputField;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void changeDir(){
		startlevel = int.Parse (InputField.text);

	}

	/// <summary>
	/// Encrypts the data directory of every stage target from index startlevel on, in list order.
	/// </summary>
	public void doit(int startlevel){
			for (int i = startlevel; i < select_stage.targets.Count; i++) {
				string dir = select_stage.targets [i].dataDir;
				Data.encryptLevel (dir);
		}
	}
}
