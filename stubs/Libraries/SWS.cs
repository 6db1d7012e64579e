// Stand-in for the Simple Waypoint System asset (SWS.PathManager, SWS.splineMove): keeps the mover's settings; nothing moves here.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour { }

	public class splineMove : MonoBehaviour
	{
		public enum LoopType { none, loop }

		public PathManager pathContainer;
		public bool onStart;
		public float speed = 5f;
		public LoopType loopType;
		public bool moveToPath;
		public bool closeLoop;

		public void SetPath(PathManager path) { pathContainer = path; }
		public void StartMove() { }
		public void ChangeSpeed(float value) { speed = value; }
	}
}
