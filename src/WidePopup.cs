/*
 * Drives a menu button shown either as icon plus normal label or as a low-resolution label alone;
 * SetLowRes switches views, Clone copies another button's look, and Translate relabels both
 * labels.
 */
using UnityEngine;

public class WidePopup : MonoBehaviour {

	public dfLabel labelNormal;
	public dfLabel labelLowRes;
	public dfSprite icon;
	
	// Use this for initialization
	public void Start () {
		labelLowRes.TextScale = 0.6f;
		labelNormal.TextScale = 0.5f;
	}
	
	// Override the low res
	public void SetLowRes(bool set) {
		if (set) {
			icon.IsVisible = false;
			labelLowRes.IsVisible = true;
			labelNormal.IsVisible = false;
		} else {
			icon.IsVisible = true;
			labelLowRes.IsVisible = false;
			labelNormal.IsVisible = true;
		}
	}

	// Make this look like the other
	public void Clone(WidePopup other) {
		icon.IsVisible = other.icon.IsVisible;
		icon.SpriteName = other.icon.SpriteName;

		labelLowRes.IsVisible = other.labelLowRes.IsVisible;
		labelLowRes.Text = other.labelLowRes.Text;

		labelNormal.IsVisible = other.labelNormal.IsVisible;
		labelNormal.Text = other.labelNormal.Text;

		// Object names are copied because UIManager.Translate builds its lookup key from the
		// label's object name, so a later Translate follows the cloned text.
		labelLowRes.name = other.labelLowRes.name;
		labelNormal.name = other.labelNormal.name;
	}

	// Translate the component
	public void Translate() {
		UIManager.Translate(labelNormal.gameObject);
		UIManager.Translate(labelLowRes.gameObject);
	}
}
