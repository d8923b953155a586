using UnityEngine;

/// <summary>
/// A language in the picker, named by its code and shown in its own name and font.
/// </summary>
public class LanguageItem : MonoBehaviour
{
	public string code;
	public dfLabel lblSpoken;
	
	public void Set(string code, string spoken, string font)
	{
		this.code = code;
		name = code;
		lblSpoken.Text = spoken;
		lblSpoken.Font = UIManager.me.fonts.Find(f => f.name.StartsWith(font));
	}
	
	void OnClick()
	{
		mnuLanguage.me.OnLanguageClick(this);
	}
}
