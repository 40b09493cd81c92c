/*
 * Makes this object pulse endlessly between two tints. Each ChangeColor call tweens the _Color
 * property with iTween and names itself as the completion callback, so the chain restarts itself.
 * Start caches the object and begins the chain.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ButtonTint : MonoBehaviour
{
	public Color inactive;

	public Color selected;

	public Color fadedInactive;

	public Color fadedSelected;

	public float time;

	public bool fading;

	public bool isActive;

	private GameObject cacheGameObject;

	private Color actualColor;

	public virtual void Start()
	{
		cacheGameObject = gameObject;
		ChangeColor();
	}

	public virtual void ChangeColor()
	{
		if (fading)
		{
			if (isActive)
			{
				actualColor = fadedSelected;
			}
			else
			{
				actualColor = fadedInactive;
			}
		}
		else if (isActive)
		{
			actualColor = selected;
		}
		else
		{
			actualColor = inactive;
		}
		// Flipping here makes the next callback pick the other tint. For example, with isActive
		// true it goes selected, then fadedSelected, then selected again.
		fading = !fading;
		Hash hash = new Hash();
		hash.Add("NamedColorValue", "_Color");
		hash.Add("color", actualColor);
		hash.Add("time", time);
		hash.Add("oncomplete", "ChangeColor");
		hash.Add("includechildren", false);
		iTween.ColorTo(cacheGameObject, hash);
	}
}
