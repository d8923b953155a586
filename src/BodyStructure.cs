using UnityEngine;

/// <summary>
/// One shell of a body's cut-away view: SetBody builds a shell per layer of the body's structure inside its
/// detail object, outermost first, each as large as the part of the radius that it and the layers below cover.
/// </summary>
public class BodyStructure : MonoBehaviour
{
	public string caption;
	public Color colour;
	
	public static void SetBody(Body body)
	{
		if(body.objHidetail.FindChild("structure") != null) return;
		
		GameObject structure = new GameObject("structure");
		structure.transform.parent = body.objHidetail;
		structure.transform.localPosition = Vector3.zero;
		
		float radius = 1f;
		foreach(Body.BodyLayer layer in body.layers)
		{
			BodyStructure shell = new GameObject(layer.caption).AddComponent<BodyStructure>();
			shell.caption = layer.caption;
			shell.colour = UIManager.ParseColour(layer.colour);
			shell.transform.parent = structure.transform;
			shell.transform.localPosition = Vector3.zero;
			shell.transform.localScale = Vector3.one * radius;
			radius -= layer.width / 100f;
		}
	}
}
