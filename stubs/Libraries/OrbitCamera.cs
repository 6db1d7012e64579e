// Stand-in for the orbit-camera asset scripts bl_CameraOrbit and bl_OrbitTouch: keeps target and distances; nothing orbits here.
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour
{
	public bool isForMobile;
	public Vector2 DistanceClamp;
	public float Distance;
	public Transform Target { get; private set; }

	public void SetUp(float distance) { Distance = distance; }
	public void SetTarget(Transform target) { Target = target; }
}

public class bl_OrbitTouch : MonoBehaviour
{
	public void ReleaseState() { }
}
