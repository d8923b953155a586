using PellaVex;
using UnityEngine;

/// <summary>
/// A news feed entry, named by its title; a click opens its link.
/// </summary>
public class FeedItem : MonoBehaviour
{
	public dfLabel lblTitle;
	public dfLabel lblText;
	
	SpaceFeedEntry entry;
	
	public void Set(SpaceFeedEntry entry)
	{
		this.entry = entry;
		name = entry.title;
		lblTitle.Text = entry.title;
		lblText.Text = entry.text;
		gameObject.SetActive(true);
	}
	
	// The entries come in their own language, so only the font changes.
	public void Translate()
	{
		if(UIManager.me.selectedFont == null) return;
		lblTitle.Font = lblText.Font = UIManager.me.selectedFont;
	}
	
	void OnClick()
	{
		Application.OpenURL(entry.link);
	}
}
