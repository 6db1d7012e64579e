// Stand-in for small asset-store types the scripts name: MirzaBeig.ParticleSystems.DestroyAfterTime (an effect object goes after
// the time its layout sets, unless the component is switched off first) and Medvedya.VertexPainter.ModifyInfo (only named).
using UnityEngine;

namespace MirzaBeig.ParticleSystems
{
	public class DestroyAfterTime : MonoBehaviour
	{
		public float time = 1f;

		void Update()
		{
			time -= Time.deltaTime;
			if (time <= 0f) Destroy(gameObject);
		}
	}
}

namespace Medvedya.VertexPainter
{
	public class ModifyInfo { }
}
