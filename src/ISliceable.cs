/*
 * Contract for slicing at a world-space position and plane normal, returning the resulting
 * GameObjects.
 */
using UnityEngine;

public interface ISliceable {
    GameObject[] Slice(Vector3 positionInWorldSpace, Vector3 normalInWorldSpace);
}
