/*
 * Makes a NavMesh agent wander at random. A timer in Update ends each idle, walk or rest phase,
 * and the animator bools mirror the current phase. After idle, SetNextMove picks either a walk to
 * a new destination or a rest, with equal odds. After a walk or rest, the path is cleared and the
 * agent idles again. Destinations come from raycasting a random screen point through the camera
 * named Camera_move.
 */
using UnityEngine;

public class ClickToMove : MonoBehaviour
{
		private UnityEngine.AI.NavMeshAgent agent;
		Animator	anim;
		string 		isWalk	= "isWalking";
		string 		isIdle	= "isIdle";
		string 		isRest	= "isRest";
		
		bool		bWait	= false;
		float		g_timer	= 0.0f;
		float		g_WaitSec = 0;
	
		void Start ()
		{
				agent	= GetComponent<UnityEngine.AI.NavMeshAgent>();
				anim	= GetComponent<Animator>();
				SetToIdle();
		}

		void Update ()
		{
				if(bWait == true)
				{
						g_timer+= Time.deltaTime;
						// The phase ends once the elapsed time exceeds its random length; the idle
						// bool then decides whether to move on or to go back to idle.
						if(g_WaitSec < g_timer)
						{
								bWait = false;
								g_timer = 0.0f;
								if(anim.GetBool(isIdle) == true)
										SetNextMove();
								else
								{
										agent.ResetPath();
										SetToIdle();
								}
						}
				}
		}



	void SetToPostion()
	{
			Vector3 vec;
			Camera cam		= GameObject.Find("Camera_move").GetComponent<Camera>();
			// The integer Random.Range excludes its maximum, so the +1 lets x reach Screen.width
			// itself.
			vec.x			= Random.Range(0, Screen.width+1);
			vec.y			= Random.Range(0, Screen.height+1);
			vec.z			= 0.0f;
			
			RaycastHit hit;
			Ray ray   = cam.ScreenPointToRay (vec);
			// On a miss within 1000 units, the method calls itself again with a new random point,
			// with no limit on attempts.
			if (Physics.Raycast (ray, out hit, 1000)) 
			{
					agent.SetDestination(hit.point);
					SetToWalk();
			}
			else
					SetToPostion();
	}

	void SetToIdle()
	{
			g_WaitSec = Random.Range(2.0f, 3.0f);
			bWait = true;
			anim.SetBool(isIdle, true);
			anim.SetBool(isWalk, false);
			anim.SetBool(isRest, false);
	}
	void SetToWalk()
	{
			g_WaitSec = Random.Range(4.0f, 7.0f);
			bWait = true;
			anim.SetBool(isIdle, false);
			anim.SetBool(isWalk, true);
			anim.SetBool(isRest, false);
	}
	void SetToRest()
	{
			g_WaitSec = Random.Range(2.0f, 3.0f);
			bWait = true;
			anim.SetBool(isIdle, false);
			anim.SetBool(isWalk, false);
			anim.SetBool(isRest, true);
	}
	void SetNextMove()
	{
			// The integer Range excludes 2, giving 0 or 1 with equal odds: a walk or a rest.
			switch(Random.Range(0,2))
			{
			case 0:
					SetToPostion();break;
			case 1:
					SetToRest();		break;
			default:
					SetToPostion();
					break;
			}
	}

}
