/*
 * Flickers and pulses a color set through the shader global "_GlobalTint". BeginFlickerLoop starts
 * a FlickerLights burst every 10 to 29 seconds until GlobalTintTimeIsZero clears the loop flag and
 * starts an endless ping-pong tween toward warningColor. Every color change goes through
 * setIntensity, which iTween also calls on each tween update. StopGlobalTint and OnDisable put the
 * tint back to white.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GlobalTintManager : MonoBehaviour
{
	[NonSerialized]
	public static GameObject instance;

	public Color warningColor;

	private bool flickerLoopActive = false;

	public virtual void Start()
	{
		instance = gameObject;
	}

	public virtual IEnumerator TestLoop()
	{
		int i = 0;
		while (i < 99)
		{
			yield return new WaitForSeconds(3);
			StartCoroutine_Auto(FlickerLights());
			i++;
		}
	}

	public virtual IEnumerator BeginFlickerLoop()
	{
		// The loop only checks this flag after each wait, so clearing it stops new bursts but not
		// a burst already running.
		flickerLoopActive = true;
		while (flickerLoopActive) {
			StartCoroutine_Auto(FlickerLights());
			// The int overload returns 10 to 29, so bursts come 10 to 29 seconds apart.
			yield return new WaitForSeconds((float) UnityEngine.Random.Range(10, 30));
		}
	}

	public virtual IEnumerator FlickerLights()
	{
		Color flickerColor = new Color(0.4f,0.4f,0.4f,1);
		// An int from 1 to 4, so values 3 and 4 pick the long flicker and 1 and 2 the short one.
		if (UnityEngine.Random.Range(1, 5) > 2)
		{
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.15f);
			setIntensity(Color.white);
			yield return new WaitForSeconds(0.04f);
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.04f);
			setIntensity(Color.white);
			yield return new WaitForSeconds(0.02f);
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.04f);
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.01f);
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.02f);
			setIntensity(Color.white);
			iTween.ValueTo(gameObject, iTween.Hash("name", "GlobalTintTween", "from", flickerColor, "to", Color.white, "time", 0.55f, "easetype", "easeInCubic", "onupdate", "setIntensity"));
		}
		else
		{
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.04f);
			setIntensity(Color.white);
			yield return new WaitForSeconds(0.02f);
			setIntensity(flickerColor);
			yield return new WaitForSeconds(0.04f);
			iTween.ValueTo(gameObject, iTween.Hash("name", "GlobalTintTween", "from", flickerColor, "to", Color.white, "time", 0.05f, "easetype", "easeInCubic", "onupdate", "setIntensity"));
		}
	}

	public virtual void GlobalTintTimeIsLow()
	{
	}

	public virtual void GlobalTintTimeIsZero()
	{
		flickerLoopActive = false;
		iTween.ValueTo(gameObject, iTween.Hash("name", "GlobalTintTween", "from", Color.white, "to", warningColor, "time", 0.55f, "looptype", "pingPong", "onupdate", "setIntensity"));
	}

	public virtual void StopGlobalTint()
	{
		// This stops every tween on this object, including the ping-pong warning pulse. The tint
		// is then set to white because stopping a tween leaves its last color in place.
		iTween.Stop(gameObject);
		Shader.SetGlobalColor("_GlobalTint", Color.white);
	}

	public virtual void setIntensity(Color clr)
	{
		Shader.SetGlobalColor("_GlobalTint", clr);
	}

	public virtual void OnDisable()
	{
		Shader.SetGlobalColor("_GlobalTint", Color.white);
	}
}
