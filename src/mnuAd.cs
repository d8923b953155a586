/// <summary>
/// A window that only registers itself as the static me on Awake.
/// </summary>
public class mnuAd : CustomWindow
{
	public static mnuAd me;
	
	void Awake()
	{
		me = this;
	}
}
