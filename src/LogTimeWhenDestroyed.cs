/*
 * Records the scene time in startTime when the object wakes.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LogTimeWhenDestroyed : MonoBehaviour
{
    private float startTime;

    private void Awake()
    {
        startTime = Time.time;
    }

    private void OnDestroy()
    {
    }
}
