/*
 * Receives pointer and selection events for one UI object and drives every TransitionCustom in
 * m_Transition from them. Each handler first updates one of three flags (pointer inside, pointer
 * down, selected). It then computes a single state, with Pressed taking priority over Highlighted
 * and Highlighted over Normal. That state is stored in every item, and each item is then asked to
 * apply it. Update polls the referenced Selectable's interactable flag and copies any change into
 * every item, which can make an active item show its Disabled look. Because of ExecuteInEditMode,
 * Start and Update also run in the editor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

using UnityEngine.Events;

// 継承しているスクリプトで切り替えられるトリガーを増やすことが可能
// 継承しているスクリプトによって画像指定やトリガー指定の必要あり

/// <summary>
/// ボタン遷移
/// </summary>
[ExecuteInEditMode]
[DisallowMultipleComponent]
[SelectionBase]
public class TransitionControl : MonoBehaviour,
                                 IPointerEnterHandler,
                                 IPointerDownHandler,
                                 IPointerUpHandler,
                                 IPointerExitHandler,
                                 ISelectHandler,
                                 IDeselectHandler {


    /// <summary>
    /// When this is unassigned, interactable changes are never copied to the items, while pointer
    /// events are still forwarded.
    /// </summary>
    [SerializeField]
    private Selectable m_Selectable;
    /// <summary>
    /// Starts as true. If the Selectable begins non-interactable, Start pushes true, and the
    /// difference is detected and pushed by Update on a later frame.
    /// </summary>
    private bool m_SelectableInteractable = true;

    /// <summary>
    /// Null entries are allowed and are skipped in every loop below.
    /// </summary>
    [SerializeField]
    private List<TransitionCustom> m_Transition = new List<TransitionCustom>();


    /// <summary>
    /// ポイントが乗っているか
    /// </summary>
    private bool isPointerInside { get; set; }
    /// <summary>
    /// ポイントが座っているか
    /// </summary>
    private bool isPointerDown { get; set; }
    /// <summary>
    /// 選択中か
    /// </summary>
    private bool hasSelection { get; set; }

    /// <summary>
    /// 更新
    /// </summary>
    private void Start () {
        // 全ての状態の更新
        UpdateInteractable();
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update () {

        // 確認するポイントがない場合
        if (m_Selectable == null) {
            // Polling is needed because the code subscribes to no change event for
            // Selectable.interactable.
            return;
        }

        // インタラクティブが変更されている場合
        if (m_Selectable.interactable != m_SelectableInteractable) {

            // フラグを更新
            m_SelectableInteractable = m_Selectable.interactable;

            // インタラクティブを更新
            UpdateInteractable();
        }
    }

    /// <summary>
    /// インタラクティブの更新
    /// </summary>
    private void UpdateInteractable() {

        // 確認するものがない場合
        if (m_Selectable == null) {
            // Without a Selectable, items keep their own interactable setting.
            return;
        }

        // ボタンの状態を更新
        foreach (var item in m_Transition) {

            // 遷移パスがない場合
            if (item == null) {
                continue;
            }

            // The item turns this into Disabled inside its own evaluation when it is active and
            // not interactable.
            item.interactable = m_SelectableInteractable;
            item.EvaluateAndTransitionToSelectionState();
        }
    }

    /// <summary>
    /// 押しているか
    /// </summary>
    protected bool IsPressed() {
        // Pressed needs both flags, so dragging out of the object while still holding the button
        // stops counting as pressed.
        return isPointerInside && isPointerDown;
    }

    /// <summary>
    /// ハイライト中か
    /// </summary>
    protected bool IsHighlighted(BaseEventData eventData) {

        // 押している場合
        if (IsPressed()) {
            // A press always wins over highlight.
            return false;
        }

        // 選択中かどうかのフラグを設定
        bool highlighted = hasSelection;


        // The three cases are: pressed here and dragged outside; hovering with no press and this
        // object as the press target; and hovering with no press target at all. For example, after
        // pressing and moving off the object, isPointerDown is true, isPointerInside is false and
        // pointerPress is this object, so it stays highlighted.
        if (eventData is PointerEventData) {

            // ポインタデータに変換
            PointerEventData pointerEventData = eventData as PointerEventData;

            // ハイライト中かどうかのフラグを設定
            highlighted |= ( (isPointerDown && !isPointerInside && pointerEventData.pointerPress == gameObject) ||
                         (!isPointerDown && isPointerInside && pointerEventData.pointerPress == gameObject) ||
                         (!isPointerDown && isPointerInside && pointerEventData.pointerPress == null) );
        }
        else {

            // ハイライト中かどうかのフラグを設定
            highlighted |= isPointerInside;
        }

        // 戻り値を返す
        return highlighted;
    }

    /// <summary>
    /// 更新
    /// </summary>
    private TransitionCustom.SelectionState UpdateSelectionState(BaseEventData eventData) {


        // 選択状態を標準に
        TransitionCustom.SelectionState state = TransitionCustom.SelectionState.Normal;

        // 押している場合
        if (IsPressed()) {

            // 選択の度合いを押しているに
            state = TransitionCustom.SelectionState.Pressed;
        }
        // ハイライト中場合
        else if (IsHighlighted(eventData)) {

            // 選択の度合いをハイライト中に
            state = TransitionCustom.SelectionState.Highlighted;
        }


        // 遷移パスの選択状態を更新
        foreach (var item in m_Transition) {
            // Only stores the state. Nothing changes on screen until
            // EvaluateAndTransitionToSelectionState runs afterwards.
            if (item == null) continue;

            // 選択状態を更新
            item.UpdateSelectionState(state);
        }

        // 戻り値を返す
        return state;
    }

    /// <summary>
    /// 選択状態に変化する
    /// </summary>
    private void EvaluateAndTransitionToSelectionState() {

        // 遷移パスの更新
        foreach (var item in m_Transition) {
            // Each item checks on its own whether it is active, so inactive items ignore the call.
            if (item == null) continue;
            // Each item applies whichever state was last stored in it.
            item.EvaluateAndTransitionToSelectionState();
        }
    }


    /// <summary>
    /// クリックされた時
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {

        // ポインタのタイプが左クリックの場合以外
        if (eventData.button != PointerEventData.InputButton.Left) {
            // Other mouse buttons leave all state unchanged.
            return;
        }

        // The pattern is to set the flag, then compute and store the state, then apply it.
        // Applying before storing would show the previous state.
        isPointerDown = true;
        UpdateSelectionState(eventData);
        EvaluateAndTransitionToSelectionState();
    }

    /// <summary>
    /// クリックを辞めた時
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {

        // ポインタのタイプが左クリックの場合以外
        if (eventData.button != PointerEventData.InputButton.Left) {
            // Only a left-button release clears isPointerDown, matching the filter in
            // OnPointerDown.
            return;
        }

        // If the pointer was released outside the object, the state falls back to Normal here,
        // unless the object is still selected.
        isPointerDown = false;
        UpdateSelectionState(eventData);
        EvaluateAndTransitionToSelectionState();
    }

    /// <summary>
    /// 選択された時
    /// </summary>
    public void OnSelect(BaseEventData eventData) {
        // Selection events have no button filter, and selection alone is enough to make
        // IsHighlighted return true.
        hasSelection = true;
        UpdateSelectionState(eventData);
        EvaluateAndTransitionToSelectionState();
    }

    /// <summary>
    /// 非選択になった時
    /// </summary>
    public void OnDeselect(BaseEventData eventData) {
        // After deselection, highlighting depends only on the pointer flags.
        hasSelection = false;
        UpdateSelectionState(eventData);
        EvaluateAndTransitionToSelectionState();
    }

    /// <summary>
    /// ポインタが重なった時
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData) {
        // Entering while a press is still held (isPointerDown true) makes IsPressed true again, so
        // the Pressed look returns.
        isPointerInside = true;
        UpdateSelectionState(eventData);
        EvaluateAndTransitionToSelectionState();
    }

    /// <summary>
    /// ポインタが離れたとき
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
        // Leaving while pressed turns Pressed into Highlighted, through the first case in
        // IsHighlighted.
        isPointerInside = false;
        UpdateSelectionState(eventData);
        EvaluateAndTransitionToSelectionState();
    }
}
