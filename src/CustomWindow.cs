using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the windows; Translate translates the labels by their names, then lets the window translate the rest.
/// </summary>
public class CustomWindow : MonoBehaviour
{
	public bool isToolbar;
	public List<GameObject> labels = new List<GameObject>();

	public virtual void Translate()
	{
		UIManager.Translate(labels);
		OnTranslate();
	}

	public virtual void OnTranslate()
	{
	}
}
