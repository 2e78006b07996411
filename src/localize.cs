/*
 * On start, replaces sprites and texts with English versions unless the language is Chinese,
 * pairing each target with its replacement by array index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class localize : MonoBehaviour
{
	private void Start()
	{
		// Chinese keeps the authored assets; any other language swaps in English.
		if (MagicElim.language == MagicElim.eLanguage.CN)
		{
			return;
		}
		// Each English array must be at least as long as its target array, or indexing throws.
		for (int i = 0; i < this.srs.Length; i++)
		{
			this.srs[i].sprite = this.srsSprites_en[i];
		}
		for (int j = 0; j < this.imgages.Length; j++)
		{
			this.imgages[j].sprite = this.imageSprites_en[j];
		}
		for (int k = 0; k < this.texts.Length; k++)
		{
			// Commas become line breaks, so "Tap,to play" shows on two lines.
			this.texts[k].text = this.textStrings_en[k].Replace(",", "\n");
		}
	}

	private void Update()
	{
	}

	public SpriteRenderer[] srs;

	public Sprite[] srsSprites_en;

	public Image[] imgages;

	public Sprite[] imageSprites_en;

	public Text[] texts;

	public string[] textStrings_en;
}
