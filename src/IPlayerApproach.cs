/*
 * Contract for objects exposing an approach distance and Z position, plus approach registration
 * and a bool approach callback.
 */
using UnityEngine;

public interface IPlayerApproach {

    float approachDistance { get; }
    float positionZ { get; }

    // プレイヤーが自分から一定距離に近づく
    bool OnPlayerApproach();
    // プレイヤーが自分から一定距離に近づいたときに呼びかけてほしい関数を登録
    void PlayerApproachRegister();
}
