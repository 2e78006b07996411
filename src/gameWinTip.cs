/*
 * Shows a win tip for 1.5 seconds, replacing its sprite with spriteEn unless the language is CN.
 */
using UnityEngine;

public class gameWinTip : MonoBehaviour {
    public Sprite spriteEn;

    void Start()
    {
        if (MagicElim.language == MagicElim.eLanguage.CN)
        {
            
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = spriteEn;
        }
        Invoke("removeSelf", 1.5f);
    }

    void removeSelf()
    {
        Destroy(gameObject);
    }
}
