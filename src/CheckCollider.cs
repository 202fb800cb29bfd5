/*
 * Trigger that, when a collider with a TSD4Target component enters, calls CheckIn on it if
 * m_CheckIn is set and CheckOut(true) otherwise.
 */
using UnityEngine;

public class CheckCollider : MonoBehaviour {
    [SerializeField] private bool m_CheckIn;

    private void OnTriggerEnter(Collider _col){
        TSD4Target _target = _col.GetComponent<TSD4Target>();

        if (_target){
            if (m_CheckIn){
                _target.CheckIn();
            } else{
                _target.CheckOut(true);
            }
        }
    }
}
