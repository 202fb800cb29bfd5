/*
 * When a collider tagged "Player" enters the trigger, its PlayerController is stored and a white
 * flash is started through FadeManager, with SetPlayerPos as the callback that moves the player
 * into the next area.
 */
using UnityEngine;
using UnityEngine.Events;

public class CheckPoint : MonoBehaviour {

    private PlayerController PlayerContollerSc;

    // チェックポイントに入った時
    void OnTriggerEnter(Collider col) {
        if (col.tag == "Player") {

            // The controller is kept in a field because SetPlayerPos runs later as the flash
            // callback and has no other way to reach it.
            PlayerContollerSc = col.GetComponent<PlayerController>();

            // 白くフラッシュさせてからプレイヤーの座標を動かす
            SingletonMonoBehaviour<FadeManager>.Instance.Flash(Color.white, 2.0f, new UnityAction(SetPlayerPos), beforedelay: 0f, harfflg: false);
        }
    }

    /// <summary>
    /// プレイヤーの座標を動かす
    /// </summary>
    public void SetPlayerPos() {
        // The Z position is set before NextArea is called.
        PlayerContollerSc.SetPositionZ(20f);
        PlayerContollerSc.NextArea();
    }
}
