/*
 * Drives the title menu's button layout between three states: default, challenge window and
 * ranking. The two public button handlers pick the next state from the current one, raise or lower
 * the icons when entering or leaving the default state, and call StateChange. StateChange tweens
 * the endless, challenge, area and rank buttons and recolours the two selection images. Each tween
 * helper records its last target in a position field and uses it as the next start, so moves chain
 * from where the previous one aimed. A 0.2 second cooldown, counted down in Update, drops presses
 * that follow an accepted one too closely.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class UIMoveControll : MonoBehaviour {

    [SerializeField]
    private uTweenPosition ChallengMove;

    [SerializeField]
    private uTweenPosition EndlessMove;

    [SerializeField]
    private uTweenPosition AreaButton;

    [SerializeField]
    private uTweenPosition RankButton;

    [SerializeField]
    private uTweenPosition ChangeNameButton;

    [SerializeField]
    private uTweenPosition[] ICon = new uTweenPosition[4];

    [SerializeField]
    private Scene_Title Title;

    [SerializeField]
    private Image ChallengIm;

    [SerializeField]
    private Image RankingIm;

    /// <summary>
    /// Seconds left before another press is accepted; set to 0.2 by each accepted press and counted
    /// down by Update.
    /// </summary>
    private float WaiteTime = 0;


    /// <summary>
    /// Last target given to each tween, used as the next tween's start; these initial values are
    /// taken as where each button begins.
    /// </summary>
    Vector3 ChallengButtonPos = new Vector3(0, 150, 0);
    Vector3 EndlessButtonPos = new Vector3(0, 50, 0);
    Vector3 AreaButtonPos = new Vector3(3000, 225, 0);
    Vector3 RankButtonPos = new Vector3(3000, 225, 0);

  
    private enum WindowState{
        Def,
        ChallengWindow,
        Ranking,
    }
    /// <summary>
    /// Starts as Def, the enum's zero value.
    /// </summary>
    private WindowState State;


    void Update()
    {
            if (WaiteTime <= 0)
                return;


            // May end slightly below zero; every check treats that as no wait.
            WaiteTime -= Time.deltaTime;
    
        }



    /// <summary>
    /// The area button goes to x 667 only for ChallengWindow; moving between Def and Ranking gives
    /// a tween from 3000 to 3000 and so no visible motion.
    /// </summary>
    void AreaMove(WindowState _next)
        {

        if(_next == WindowState.ChallengWindow)
        {
            area(new Vector3(667, 225, 0)).PlayForward();

        }
        else if (_next == WindowState.Def || _next == WindowState.Ranking)
        {
            area(new Vector3(3000, 225, 0)).PlayForward();

        }

        
    }

    /// <summary>
    /// Rewinds the tween, starts it at the recorded position and records the new target, so
    /// ChallengWindow then Def tweens 3000 to 667, then 667 to 3000.
    /// </summary>
    uTweenPosition area(Vector3 _to)
    {
        AreaButton.ResetToBeginning();
        AreaButton.from = AreaButtonPos;
        AreaButton.to = _to;
        AreaButtonPos = _to;

        return AreaButton;
    }

    void RankMove(WindowState _next)
    {
        if (_next == WindowState.Ranking)
        {
            rank(new Vector3(667, 225, 0)).PlayForward();

        }
        else if (_next == WindowState.Def || _next == WindowState.ChallengWindow)
        {
            rank(new Vector3(3000, 225, 0)).PlayForward();

        }

    }
    uTweenPosition rank(Vector3 _to)
    {
        RankButton.ResetToBeginning();
        RankButton.from = RankButtonPos;
        RankButton.to = _to;
        RankButtonPos = _to;

        return RankButton;
    }

    /// <summary>
    /// In Ranking the endless button rises to y 325 and the change-name tween plays forward; in the
    /// other states it returns to y 50 and that tween reverses.
    /// </summary>
    void EndlessButtonMove(WindowState _next)
    {

        if (_next == WindowState.Ranking)
        {
            endless(new Vector3(0, 325, 0)).PlayForward();
            ChangeNameButton.PlayForward();
        }
        else if (_next == WindowState.Def || _next == WindowState.ChallengWindow)
        {
            endless(new Vector3(0, 50, 0)).PlayForward();
            ChangeNameButton.PlayReverse();

        }

    }
    uTweenPosition endless(Vector3 _to)
    {
        EndlessMove.ResetToBeginning();
        EndlessMove.from = EndlessButtonPos;
        EndlessMove.to = _to;
        EndlessButtonPos = _to;

        return EndlessMove;
    }

    /// <summary>
    /// Challenge button y is 150, 325 or 425 for Def, ChallengWindow and Ranking, always above the
    /// endless button's 50, 50 or 325.
    /// </summary>
    void ChallengButtonMove(WindowState _next)
    {

        if (_next == WindowState.Ranking)
        {
            challeng(new Vector3(0, 425, 0)).PlayForward();
        }
        else if (_next == WindowState.ChallengWindow)
        {
            challeng(new Vector3(0, 325, 0)).PlayForward();
        }
        else if (_next == WindowState.Def)
        {
            challeng(new Vector3(0, 150, 0)).PlayForward();

        }
    }
    uTweenPosition challeng(Vector3 _to)
    {
        ChallengMove.ResetToBeginning();
        ChallengMove.from = ChallengButtonPos;
        ChallengMove.to = _to;
        ChallengButtonPos = _to;

        return ChallengMove;
    }

    /// <summary>
    /// Each helper touches only its own tween and position field, so their order here does not
    /// change the result.
    /// </summary>
    void StateChange(WindowState _state)
    {
        EndlessButtonMove(_state);
        ChallengButtonMove(_state);
        AreaMove(_state);
        RankMove(_state);
        SelectColorChange(_state);
    }

    void SelectColorChange(WindowState _state)
    {
        // Both images are reset to white first so only the active window's image stays yellow; Def
        // leaves both white.
        ChallengIm.color = Color.white;
        RankingIm.color = Color.white;
        if (_state == WindowState.ChallengWindow)
            ChallengIm.color = Color.yellow;

        if (_state == WindowState.Ranking)
            RankingIm.color = Color.yellow;

    }


    public void Button_Challeng()
    {

        // Presses during the cooldown are dropped with no sound or state change.
        if (WaiteTime > 0)
            return;

        WaiteTime = 0.2f;

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select", 1f, false);


        // Without a player name this handler is passed to InputNameViewOpen and no state changes
        // on this call.
        if ( SaveLoad.data.playerData.PlayerName == string.Empty)
        {
            Title.InputNameViewOpen(Button_Challeng);
        }
        else
        {

            //各ステートへのボタンを押したときの挙動
            if (State == WindowState.Ranking)
            {
                // Icons are already raised outside Def, so only the state switches.
                State = WindowState.ChallengWindow;

            }
            else if (State == WindowState.ChallengWindow)
            {
                // Pressing the open window's button again closes it: icons go back and the layout
                // returns to Def.
                IconMove(false);

                State = WindowState.Def;
            }
            else if (State == WindowState.Def)
            {
                IconMove();

                State = WindowState.ChallengWindow;
            }

            //そののち、ステートの変化を呼んでいます
            StateChange(State);
        }
    }


    public void Button_Ranking()
    {

        if (WaiteTime > 0)
            return;

        WaiteTime = 0.2f;

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select", 1f, false);

        //上と同じく
        if (State == WindowState.Ranking)
        {
            // Same closing path as the challenge button: icons reverse and the layout returns to
            // Def.
            IconMove(false);
            State = WindowState.Def;
        }
        else if (State == WindowState.ChallengWindow)
        {
            State = WindowState.Ranking;
        }
        else if (State == WindowState.Def)
        {
            IconMove();
            State = WindowState.Ranking;
        }

        StateChange(State);
    }

    /// <summary>
    /// Plays every icon tween forward or in reverse; the handlers call it only when entering or
    /// leaving Def, so the icons stay forward in both window states.
    /// </summary>
    void IconMove(bool Upflag = true)
    {
        for (int i = 0; i < ICon.Length;i++)
        {
            if (Upflag)
                ICon[i].PlayForward();
            else
                ICon[i].PlayReverse();
        }
    }
}
