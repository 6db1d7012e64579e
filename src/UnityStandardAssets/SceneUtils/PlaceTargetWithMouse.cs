/*
 * On each left mouse press, casts a ray from the main camera through the cursor and moves this
 * object to the hit point; if setTargetOn is assigned, sends it SetTarget with this transform.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
	public class PlaceTargetWithMouse : MonoBehaviour
	{
		public GameObject setTargetOn;
		public float surfaceOffset = 1.5f;
		
		
		// Update is called once per frame
		void Update ()
		{
			if (!Input.GetMouseButtonDown (0))
				return;
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit rayHit;
			if (!Physics.Raycast (ray, out rayHit))
				return;
			
			// Lifts the object off the surface along its normal by surfaceOffset.
			transform.position = rayHit.point + rayHit.normal*surfaceOffset;
			
			if(setTargetOn != null)
				setTargetOn.SendMessage ("SetTarget", transform);
		}
	}
}
