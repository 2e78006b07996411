using System;
using UnityEngine;
using UnityEngine.UI;

public class powerCountdown : MonoBehaviour
{
	private void Start()
	{
		// At 100 ns per tick, num2 is six minutes; integer division keeps whole intervals, so 15
		// minutes away gives 2.
		long num = DateTime.Now.Ticks - Data.preference.powerTick;
		long num2 = 3600000000L;
		float num3 = (float)(num / num2);
		Data.setPower((int)num3);
		this.powerObj.GetComponent<select_power>().setPower();
		if (Data.getPower() == 30)
		{
			this.bMax = true;
			this.countdownText.text = "--:--";
			return;
		}
		this.bMax = false;
		// Seconds already spent in the current interval: 15 minutes away leaves 180.
		this.countdown = (float)(num - num2 * (long)num3) / 1E+07f;
	}

	private void Update()
	{
		if (this.bMax)
		{
			return;
		}
		// Checked every frame so the timer stops at 30 however power got there.
		if (Data.getPower() == 30)
		{
			this.bMax = true;
			this.countdownText.text = "--:--";
			return;
		}
		this.countdown += Time.deltaTime;
		if (this.countdown >= 360f)
		{
			this.countdown = 0f;
			Data.setPower(1);
			this.powerObj.GetComponent<select_power>().setPower();
			if (Data.getPower() == 30)
			{
				this.bMax = true;
				this.countdownText.text = "--:--";
				return;
			}
		}
		// Seconds left, without zero padding: 65 shows "1:5".
		int num = (int)(360f - this.countdown);
		int num2 = num / 60;
		int num3 = num % 60;
		string text = string.Empty;
		if ((int)MagicElim.language == 0)
		{
			text = num2.ToString() + ":" + num3.ToString() + "后 +1";
		}
		else
		{
			text = "+1 in" + num2.ToString() + ":" + num3.ToString();
		}
		this.countdownText.text = text;
	}

	public void maxText()
	{
		this.countdownText.text = "--:--";
	}

	private float countdown;

	public Text countdownText;

	public GameObject powerObj;

	private bool bMax;
}
