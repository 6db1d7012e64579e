// Stand-in for small asset-store types the scripts name: MirzaBeig.ParticleSystems.DestroyAfterTime (only switched off by its caller) and Medvedya.VertexPainter.ModifyInfo (only named).
using UnityEngine;

namespace MirzaBeig.ParticleSystems
{
	public class DestroyAfterTime : MonoBehaviour { }
}

namespace Medvedya.VertexPainter
{
	public class ModifyInfo { }
}
