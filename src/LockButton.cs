using UnityEngine;

/// <summary>
/// Holds a public parameterless handler that a UI Button click event can be bound to in the
/// inspector.
/// </summary>
public class LockButton : MonoBehaviour {

    /// <summary>
    /// ロック映像クリック時
    /// </summary>
    public void SelectLock() {
    }
}
