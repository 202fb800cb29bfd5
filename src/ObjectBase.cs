/*
 * Abstract MonoBehaviour base that gives subclasses a combo score coefficient of 1.15.
 */
using UnityEngine;

public abstract class ObjectBase : MonoBehaviour {
	protected const float ComboScoreCoefficient = 1.15f;
}
