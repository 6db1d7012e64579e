/*
 * Defines a MonoBehaviour whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class PEDestoryTimed : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
