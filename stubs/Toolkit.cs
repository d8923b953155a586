// Stand-in for the UI toolkit (the df... controls) and the tk2d font: controls with position, size, visibility and
// z-order, labels, sprites, rich text with links, scroll panels that add prefabs, and position tweens.
// Nothing is drawn; the start prints the visible controls.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class dfAtlas : Object { }

public class dfFont : Object
{
	public dfAtlas Atlas = new dfAtlas();
}

public class tk2dFont : Object { }

public class dfGUIManager
{
	public Vector2 GetScreenSize() { return new Vector2(1024, 768); }
}

public class dfControl : MonoBehaviour
{
	static dfGUIManager manager = new dfGUIManager();

	public int ZOrder;
	public bool IsVisible = true;
	public Vector3 RelativePosition;
	public float Width = 64, Height = 64;

	public Vector2 Size { get { return new Vector2(Width, Height); } set { Width = value.x; Height = value.y; } }
	public dfGUIManager GUIManager { get { return manager; } }
	public dfControl Parent { get { return transform.parent == null ? null : transform.parent.GetComponent<dfControl>(); } }

	public void BringToFront()
	{
		ZOrder = Engine.All().Select(g => g.GetComponent<dfControl>()).Where(c => c != null).Max(c => c.ZOrder) + 1;
	}

	public dfControl AddPrefab(GameObject prefab)
	{
		GameObject item = (GameObject)Instantiate(prefab);
		item.transform.parent = transform;
		return item.GetComponent<dfControl>();
	}
}

public class dfPanel : dfControl { }

public class dfScrollPanel : dfControl { }

public class dfLabel : dfControl
{
	public string Text = "";
	public float TextScale = 1f;
	public dfFont Font;
	public dfAtlas Atlas;
	public TextAlignment TextAlignment;
}

public class dfSprite : dfControl
{
	public class ItemInfo { public Vector2 sizeInPixels; }

	public string SpriteName;

	/// <summary>There is no atlas here: every sprite is a 64 pixel square.</summary>
	public ItemInfo SpriteInfo { get { return new ItemInfo { sizeInPixels = new Vector2(64, 64) }; } }
}

public class dfMarkupTagAnchor
{
	public string HRef;
}

public delegate void LinkClickEventHandler(dfRichTextLabel sender, dfMarkupTagAnchor tag);

public class dfRichTextLabel : dfControl
{
	public string Text = "";
	public float textScale = 1f;
	public event LinkClickEventHandler LinkClicked;

	// A click on the label follows its first link.
	void OnClick()
	{
		Match m = Regex.Match(Text, "href='([^']*)'");
		if (m.Success && LinkClicked != null) LinkClicked(this, new dfMarkupTagAnchor { HRef = m.Groups[1].Value });
	}
}

public static class dfInputManager
{
	public static dfControl ControlUnderMouse;
}

public delegate void TweenNotification(dfTweenPlayableBase sender);

public class dfTweenPlayableBase : MonoBehaviour
{
	public string TweenName;
	public event TweenNotification TweenCompleted;
	protected void Complete() { if (TweenCompleted != null) TweenCompleted(this); }
}

/// <summary>Moves its target from StartValue to EndValue over Length frames, then raises TweenCompleted.</summary>
public class dfTweenVector3 : dfTweenPlayableBase
{
	public dfControl Target;
	public Vector3 StartValue, EndValue;
	public int Length = 10;
	int frame = -1;

	public void Play() { frame = 0; }
	public void Stop() { frame = -1; }
	public void Reset() { Target.RelativePosition = StartValue; }

	void Update()
	{
		if (frame < 0) return;
		frame++;
		Target.RelativePosition = Vector3.Lerp(StartValue, EndValue, (float)frame / Length);
		if (frame >= Length)
		{
			frame = -1;
			Complete();
		}
	}
}
