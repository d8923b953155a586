using UnityEngine;

/// <summary>
/// A body's on-screen name and icon: it follows the body, shows while its label or icon is visible, and is
/// translated with the other labels.
/// </summary>
public class BodyLabelTK2D : MonoBehaviour
{
	public bool isLabelVisible;
	public bool isIconVisible;
	public GameObject body;
	public Color colour;
	public string text;
	public tk2dFont font;
	
	public void Init(GameObject body, Color colour)
	{
		this.body = body;
		this.colour = colour;
		name = body.name + " label";
		UIManager.me.labels.Add(this);
		Translate();
	}
	
	public void DoUpdate()
	{
		transform.position = body.transform.position;
		gameObject.SetActive(isLabelVisible || isIconVisible);
	}
	
	public void Translate()
	{
		font = UIManager.me.selectedTK2DFont;
		text = Language.Get(body.name);
	}
}
