/*
 * Shows a warning overlay whose background alpha pulses for interval seconds, 3 by default, and
 * then hides itself. NormalAlert and Alert both start the timer, play the alert sound and make
 * each equipped cat show text. Alert also plays the warning animation, stops the background music
 * and swaps in the boss clip. Update drives the timing, and when a type 1 alert ends it starts the
 * music again.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyWarning : MonoBehaviour
{
	public EnemyWarning()
	{
		interval = 3f;
	}

	public virtual void NormalAlert()
	{
		// The type is set only when no alert runs, so a boss alert still restarts the music; a
		// repeat call during an alert does not restart the timer or sound.
		gameObject.SetActive(true);
		if (!isAlerting)
		{
			isAlerting = true;
			alertType = 0;
		}
		else
		{
			return;
		}
		toggle = 0;
		AudioManager.Instance().PlaySFX(AudioManager.Instance().alertClip);
		InputManager inputManager = InputManager.Instance();
		for (int i = 0; i < inputManager.equipSlots.Length; i++)
		{
			if (inputManager.equipSlots[i].cat != null)
			{
				inputManager.equipSlots[i].cat.ShowText(">.<", 5f, true);
			}
		}
	}

	public virtual void Alert()
	{
		// The type is set before the guard, and the animation replays on every call, even while an
		// alert is already running.
		alertType = 1;
		gameObject.SetActive(true);
		anim.Play("WarningBoard");
		if (!isAlerting)
		{
			isAlerting = true;
		}
		else
		{
			return;
		}
		toggle = 0;
		AudioManager.Instance().PlaySFX(AudioManager.Instance().alertClip);
		InputManager inputManager = InputManager.Instance();
		for (int i = 0; i < inputManager.equipSlots.Length; i++)
		{
			if (inputManager.equipSlots[i].cat != null)
			{
				inputManager.equipSlots[i].cat.ShowText(">.<", 5f, true);
			}
		}
		// The boss clip is only assigned here; Update starts playback when the alert ends.
		GameManager.Instance().bgm.Stop();
		GameManager.Instance().bgm.clip = GameManager.Instance().bossBGM;
	}

	public virtual void OnDisable()
	{
		// Disabling the object mid-alert clears the flag and the alpha, so Update never reaches
		// the music restart.
		isAlerting = false;
		Color color = alertBG.color;
		color.a = 0f;
		alertBG.color = color;
	}

	public virtual void Update()
	{
		if (isAlerting)
		{
			if (toggle >= interval)
			{
				Color color = alertBG.color;
				color.a = 0f;
				alertBG.color = color;
				isAlerting = false;
				gameObject.SetActive(false);
				if (alertType == 0)
				{
					return;
				}
				if (alertType == 1)
				{
					GameManager.Instance().bgm.Play();
				}
			}
			else
			{
				// Timing uses TimerController.deltaTime. PingPong keeps alpha between 0 and 0.5,
				// so toggle 0.7 gives 0.3.
				toggle += TimerController.deltaTime;
				float a = Mathf.PingPong(toggle, 0.5f);
				Color color = alertBG.color;
				color.a = a;
				alertBG.color = color;
			}
		}
	}

	public exSprite alertBG;

	private int stage;

	private float toggle;

	public float interval;

	public bool isAlerting;

	public Animator anim;

	public int alertType;
}
