/*
 * Declares two empty MonoBehaviour subclasses with no fields, methods or behaviour.
 */
using UnityEngine;

public class PlanBMonoBehaviour : MonoBehaviour {
}

public class PlanBMonoBehaviourManager : MonoBehaviour {
}
