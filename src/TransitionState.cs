using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable so its fields are shown and saved inline inside TransitionCustom in the inspector.
/// </summary>
[System.Serializable]
public class TransitionState {

    /// <summary>
    /// 振る舞うスプライト
    /// </summary>
    [SerializeField]
    private SpriteState m_SpriteState;

    /// <summary>
    /// ターゲットグラフィック
    /// </summary>
    [SerializeField]
    private Graphic m_TargetGraphic;

    /// <summary>
    /// 状態の振る舞い
    /// </summary>
    [SerializeField]
    private Selectable.Transition m_Transition = Selectable.Transition.ColorTint;
    /// <summary>
    /// 強勢の色
    /// </summary>
    [SerializeField]
    private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
    /// <summary>
    /// アニメーター
    /// </summary>
    [SerializeField]
    private AnimationTriggers m_AnimationTriggers = new AnimationTriggers();


    /// <summary>
    /// 状態の振る舞い
    /// </summary>
    public Selectable.Transition transition {
        // Defaults to ColorTint with ColorBlock.defaultColorBlock, so a new entry tints without
        // setup.
        get { return m_Transition; }
        set { m_Transition = value; }
    }

    /// <summary>
    /// 強勢の色
    /// </summary>
    public ColorBlock colors {
        // ColorBlock is a struct, so changing a field on the returned value edits a copy. Assign
        // the whole block back.
        get { return m_Colors; }
        set { m_Colors = value; }
    }

    /// <summary>
    /// 振る舞うスプライト
    /// </summary>
    public SpriteState spriteState {
        // SpriteState is a struct too, and the same rule as colors applies.
        get { return m_SpriteState; }
        set { m_SpriteState = value; }
    }

    /// <summary>
    /// アニメーター
    /// </summary>
    public AnimationTriggers animationTriggers {
        get { return m_AnimationTriggers; }
        set { m_AnimationTriggers = value; }
    }

    /// <summary>
    /// ターゲットグラフィック
    /// </summary>
    public Graphic targetGraphic {
        get { return m_TargetGraphic; }
        set { m_TargetGraphic = value; }
    }

}
