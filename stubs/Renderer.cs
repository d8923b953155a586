// Stand-in for the space renderer (the SGT_ components): their fields and flags only; nothing is drawn.
using UnityEngine;

public class SGT_MonoBehaviour : MonoBehaviour { }

public class SGT_SurfaceTessellator : SGT_MonoBehaviour { }

public class SGT_SurfaceMultiMesh
{
	public Mesh mesh;
	public bool MeshRenderersEnabled = true;
	public void ReplaceAll(Mesh newMesh, int index) { mesh = newMesh; }
}

public class SGT_Star : SGT_MonoBehaviour
{
	public float SurfaceRadius = 1f;
	public float AtmosphereHeight = 0.1f;
	public SGT_SurfaceMultiMesh SurfaceMesh = new SGT_SurfaceMultiMesh();
	public Mesh AtmosphereMesh = new Mesh();
}

public class SGT_Corona : SGT_MonoBehaviour
{
	public float MeshHeight = 1f;
	public float MeshRadius = 1f;
}

public class SGT_Planet : SGT_MonoBehaviour
{
	public enum ShadowCasterTypeEnum { Ring, Sphere }

	public float SurfaceRadius = 1f;
	public float AtmosphereHeight = 0.05f;
	public float CloudsHeight = 0.02f;
	public bool Shadow, Clouds, Atmosphere = true;
	public SGT_SurfaceMultiMesh SurfaceMesh = new SGT_SurfaceMultiMesh();
	public SGT_SurfaceMultiMesh CloudsMesh = new SGT_SurfaceMultiMesh();
	public ShadowCasterTypeEnum ShadowCasterType = ShadowCasterTypeEnum.Sphere;
	public float ShadowCasterRadius = 1f;
	public float ShadowCasterWidth = 1f;
}

public class SGT_GasGiant : SGT_MonoBehaviour
{
	public float AtmosphereRadius = 1f;
}

public class SGT_Ring : SGT_MonoBehaviour
{
	public float RingRadius = 2f;
	public float RingWidth = 1f;
	public float ShadowWidth = 1f;
}

public class SGT_AsteroidRing : SGT_MonoBehaviour { }
