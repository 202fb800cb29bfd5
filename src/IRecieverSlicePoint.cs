/*
 * Declares one method, OnRecieve, that takes a slice point as a Vector3.
 */
using UnityEngine;

public interface IRecieverSlicePoint {
    void OnRecieve(Vector3 slicePoint);
}
