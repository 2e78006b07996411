/*
 * Credits the power earned while away, then counts seconds each frame and adds one power every
 * MagicElim.addPowerTime seconds, showing the time left or "--:--" once power reaches
 * MagicElim.maxPower. Power lives in Data, and select_power.setPower redraws it after each change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class powerCountdown : MonoBehaviour
{
	private void Start()
	{
		// At 100 ns per tick, ticksPerPower is six minutes; integer division keeps whole intervals, so 15
		// minutes away gives 2.
		long elapsedTicks = DateTime.Now.Ticks - Data.preference.powerTick;
		long ticksPerPower = 3600000000L;
		float intervals = (float)(elapsedTicks / ticksPerPower);
		Data.setPower((int)intervals);
		this.powerObj.GetComponent<select_power>().setPower();
		if (Data.getPower() == MagicElim.maxPower)
		{
			this.bMax = true;
			this.countdownText.text = "--:--";
			return;
		}
		this.bMax = false;
		// Carries the partial interval forward in seconds at 1E7 ticks each, so being away 15
		// minutes starts the countdown at 180.
		this.countdown = (float)(elapsedTicks - ticksPerPower * (long)intervals) / 1E+07f;
	}

	private void Update()
	{
		if (this.bMax)
		{
			return;
		}
		// Power can reach the maximum outside this timer, so it is checked every frame.
		if (Data.getPower() == MagicElim.maxPower)
		{
			this.bMax = true;
			this.countdownText.text = "--:--";
			return;
		}
		this.countdown += Time.deltaTime;
		if (this.countdown >= MagicElim.addPowerTime)
		{
			this.countdown = 0f;
			Data.setPower(1);
			this.powerObj.GetComponent<select_power>().setPower();
			if (Data.getPower() == MagicElim.maxPower)
			{
				this.bMax = true;
				this.countdownText.text = "--:--";
				return;
			}
		}
		// Seconds left are truncated: with addPowerTime 360 and countdown 100.5 this is 259, shown
		// as 4:19.
		int secondsLeft = (int)(MagicElim.addPowerTime - this.countdown);
		int minutes = secondsLeft / 60;
		int seconds = secondsLeft % 60;
		string countdownStr = string.Empty;
		if (MagicElim.language == MagicElim.eLanguage.CN)
		{
			countdownStr = minutes.ToString() + ":" + seconds.ToString() + "后 +1";
		}
		else
		{
			countdownStr = "+1 in" + minutes.ToString() + ":" + seconds.ToString();
		}
		this.countdownText.text = countdownStr;
	}

	/// <summary>
	/// Sets the placeholder without touching bMax.
	/// </summary>
	public void maxText()
	{
		this.countdownText.text = "--:--";
	}

	private float countdown;

	public Text countdownText;

	public GameObject powerObj;

	private bool bMax;
}
