/*
 * startAnim shows the object and shrinks it each frame from the 2x scale that hide sets back.
 */
using UnityEngine;

public class powerAnim : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (!this.bAnim)
		{
			return;
		}
		Vector3 localScale = base.transform.localScale;
		// Stops once either axis drops below 1, so the last step can leave it under 1. The shrink
		// runs per frame, not per second.
		if (localScale.x < 1f || localScale.y < 1f)
		{
			this.bAnim = false;
			return;
		}
		localScale.x -= 0.1f;
		localScale.y -= 0.1f;
		base.transform.localScale = localScale;
	}

	public void startAnim()
	{
		base.gameObject.SetActive(true);
		this.bAnim = true;
	}

	public void hide()
	{
		base.transform.localScale = new Vector2(2f, 2f);
		base.gameObject.SetActive(false);
	}

	private bool bAnim;
}
