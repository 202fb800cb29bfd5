/*
 * Applies one visual transition (color tint, sprite swap or animator trigger) to a target graphic,
 * following a SelectionState stored from outside. UpdateSelectionState only records the state.
 * EvaluateAndTransitionToSelectionState, if this component is active, replaces that state with
 * Disabled when the component is not interactable. It then applies the colors, sprite or trigger
 * from transitionState that belong to the resulting state. Callers must therefore store a state
 * before asking for evaluation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

/// <summary>
/// ボタン遷移
/// </summary>
[DisallowMultipleComponent]
public class TransitionCustom : MonoBehaviour {


    /// <summary>
    /// 選択の度合い
    /// </summary>
    [System.Serializable]
    public enum SelectionState {

        /// <summary>
        /// Disabled is not produced from outside in this code; it comes only from the interactable
        /// check in InternalEvaluateAndTransitionToSelectionState.
        /// </summary>
        Normal = 0,
        Highlighted = 1,
        Pressed = 2,
        Disabled = 3,
    }

    /// <summary>
    /// セレクタ
    /// </summary>
    private Selectable m_Selectable;

    /// <summary>
    /// 選択状態
    /// </summary>
    private SelectionState m_CurrentSelectionState;

    /// <summary>
    /// 振る舞いの形跡
    /// </summary>
    [SerializeField]
    private TransitionState m_TransitionState = new TransitionState();
    /// <summary>
    /// インタラクティブフラグ
    /// </summary>
    [SerializeField]
    private bool m_Interactable = true;
    /// <summary>
    /// Selectableインタラクティブフラグ
    /// </summary>
    private bool m_SelectableInteractable = true;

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
    /// 動きの形跡
    /// </summary>
    public TransitionState transitionState {
        // The setter replaces the whole configuration; the next evaluation uses the new one.
        get { return m_TransitionState; }
        set { m_TransitionState = value; }
    }
    /// <summary>
    /// 画像
    /// </summary>
    public Image image {
        // Returns null when the target graphic is not an Image, and sprite swapping then does
        // nothing.
        get { return transitionState.targetGraphic as Image; }
        set { transitionState.targetGraphic = value; }
    }
    /// <summary>
    /// アニメーション
    /// </summary>
    public Animator animator {
        // GetComponent runs on every access, so TriggerAnimation looks up the Animator several
        // times per call.
        get { return GetComponent<Animator>(); }
    }
    /// <summary>
    /// 指定されているかのフラグ
    /// </summary>
    public bool interactable {
        // Setting this changes nothing on screen by itself; the next evaluation picks it up.
        get { return m_Interactable; }
        set { m_Interactable = value; }
    }

    /// <summary>
    /// アクティブ状態か
    /// </summary>
    public bool IsActive() {
        // All three checks must hold: the component is enabled, and its GameObject is active in
        // the hierarchy.
        return enabled && isActiveAndEnabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// 指定しているかどうか
    /// </summary>
    public bool IsInteractable() {
        // The component counts as interactable only when both its own flag and the Selectable flag
        // are true.
        return m_Interactable && SelectableIsInteractable();
    }

    /// <summary>
    /// Selectableで指定しているかどうか
    /// </summary>
    public bool SelectableIsInteractable () {
        // Returns the stored flag, which starts as true.
        return m_SelectableInteractable;
    }

    /// <summary>
    /// クロスフェードで色を変更
    /// </summary>
    private void StartColorTween(Color targetColor, bool instant) {

        // グラフィックがない場合
        if (transitionState.targetGraphic == null) {
            // With no target graphic, a color tint does nothing.
            return;
        }

        // クロスフェードで色を変更する
        transitionState.targetGraphic.CrossFadeColor(targetColor, 
                                                     instant ? 0f : transitionState.colors.fadeDuration, 
                                                     true, 
                                                     true);
    }

    /// <summary>
    /// スプライトを変更
    /// </summary>
    private void DoSpriteSwap(Sprite newSprite) {

        // 画像がない場合
        if (image == null) {
            // A null Image makes the sprite swap do nothing.
            return;
        }

        // Sets overrideSprite rather than the base sprite, so passing null, as the Normal state
        // does, shows the Image's own sprite again.
        image.overrideSprite = newSprite;
    }

    /// <summary>
    /// アニメーションを始める
    /// </summary>
    private void TriggerAnimation(string triggername) {

        // アニメーションが設定されていない場合
        if (animator == null || animator.enabled == false || animator.isActiveAndEnabled == false || animator.runtimeAnimatorController == null || string.IsNullOrEmpty(triggername)) {
            // Any missing part (Animator, enabled state, controller or trigger name) skips the
            // animation silently.
            return;
        }

        // 不必要なトリガを解除
        animator.ResetTrigger(transitionState.animationTriggers.normalTrigger);
        // All four triggers are cleared before setting the new one, so a trigger set earlier and
        // not yet consumed cannot fire after it and undo the new state.
        animator.ResetTrigger(transitionState.animationTriggers.pressedTrigger);
        animator.ResetTrigger(transitionState.animationTriggers.highlightedTrigger);
        animator.ResetTrigger(transitionState.animationTriggers.disabledTrigger);

        // 指定のトリガを起動
        animator.SetTrigger(triggername);
    }

    /// <summary>
    /// 選択状態の更新
    /// </summary>
    public void UpdateSelectionState (SelectionState _state) {
        // Only records the state; call EvaluateAndTransitionToSelectionState afterwards to apply
        // it.
        m_CurrentSelectionState = _state;
    }

    /// <summary>
    /// 選択状態に遷移
    /// </summary>
    public void EvaluateAndTransitionToSelectionState() {

        // アクティブでない場合
        if (!IsActive()) {
            // An inactive component ignores the request, and the stored state is applied by the
            // next call made after it becomes active.
            return;
        }

        // Always non-instant here, so color tints fade over the ColorBlock's fadeDuration.
        InternalEvaluateAndTransitionToSelectionState(false);
    }

    /// <summary>
    /// 内部で状態を確認して選択状態に遷移
    /// </summary>
    private void InternalEvaluateAndTransitionToSelectionState(bool instant) {

        // 状態を代入
        SelectionState state = m_CurrentSelectionState;


        // アクティブかつインタラクティブでない場合
        if (IsActive() && !IsInteractable()) {

            // 操作できないに
            state = SelectionState.Disabled;
        }

        // 遷移状態の変更
        DoStateTransition(state, instant);
    }

    /// <summary>
    /// 状態の遷移
    /// </summary>
    protected virtual void DoStateTransition(SelectionState state, bool instant) {

        // 色
        Color color;
        // 画像
        Sprite sprite;
        // アニメーション
        string triggername;

        // 状態を確認
        switch (state) {

            // 通常
            case SelectionState.Normal:

                // In the Normal state the sprite is null, which clears any override set earlier.
                color = transitionState.colors.normalColor;
                sprite = null;
                triggername = transitionState.animationTriggers.normalTrigger;
                break;

            // ハイライト
            case SelectionState.Highlighted:

                // The color, sprite and trigger are all read for every state, but only the one
                // that matches transitionState.transition is used.
                color = transitionState.colors.highlightedColor;
                sprite = transitionState.spriteState.highlightedSprite;
                triggername = transitionState.animationTriggers.highlightedTrigger;
                break;

            // プレス
            case SelectionState.Pressed:

                // Pressed uses the pressed entries of the ColorBlock, SpriteState and
                // AnimationTriggers.
                color = transitionState.colors.pressedColor;
                sprite = transitionState.spriteState.pressedSprite;
                triggername = transitionState.animationTriggers.pressedTrigger;
                break;

            // 無効
            case SelectionState.Disabled:

                // Reached only through the interactable check, when the component is active but
                // not interactable.
                color = transitionState.colors.disabledColor;
                sprite = transitionState.spriteState.disabledSprite;
                triggername = transitionState.animationTriggers.disabledTrigger;
                break;

            // それ以外
            default:

                // Used only for a value outside the four named states: the color is black, and the
                // empty trigger name makes TriggerAnimation return.
                color = Color.black;
                sprite = null;
                triggername = string.Empty;
                break;
        }

        // ゲームオブジェクトがアクティブの場合
        if (gameObject.activeInHierarchy) {

            // 振る舞いの形跡が何か
            switch (transitionState.transition) {

                // 色に変更
                case Selectable.Transition.ColorTint:

                    // The color is scaled by colorMultiplier before fading. A multiplier of 1
                    // keeps it as is, while 2 doubles every channel, alpha included.
                    StartColorTween(color * transitionState.colors.colorMultiplier, instant);
                    break;

                // 画像に変更
                case Selectable.Transition.SpriteSwap:

                    // Only the sprite is replaced; the color of the graphic is left unchanged.
                    DoSpriteSwap(sprite);
                    break;

                // アニメーションに変更
                case Selectable.Transition.Animation:

                    // Only the Animator's trigger is set; color and sprite are left unchanged.
                    TriggerAnimation(triggername);
                    break;
            }
        }
    }
}
