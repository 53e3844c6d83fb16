/*
 * Provides CollectNow, which forces a full .NET garbage collection.
 */
using System;
using UnityEngine;

public class GarbageCollector : MonoBehaviour
{
    private void Start()
    {

    }

    void CollectNow() { GC.Collect(); }
}
