/*
 * Adds no members to ObjectBase; all its behavior is inherited.
 */
using UnityEngine;

public class NonSliceableObject : ObjectBase {

}
