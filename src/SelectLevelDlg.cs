/*
 * Level grid for the selected world. Initialize finds the scene's level buttons once, wires each
 * to a numbered handler and lays them out. Show refreshes every button with its bonus type and
 * score record. A handler's zero-based level becomes a build scene index, which is loaded when the
 * shared transition ends.
 */
using UnityEngine;

public class SelectLevelDlg : Dialog
{
	/*============================== CONST/DATA ==============================*/
    private LevelButton[]   _Buttons;
    /// <summary>
    /// Set in OnLevel and read by LoadLevel_Transition, because the transition callback takes no
    /// arguments.
    /// </summary>
    private int             _LoadLevel;
	/*============================= FUNCTIONS ================================*/
    public SelectLevelDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.SelectLevel;

        InitGUI();
    }

    public override void Show()
    {
        base.Show();

        Profile profile = Profiles.Active;
        // The first level is unlocked before the world record is read, so its button is set up
        // from the updated record.
        profile.UnlockFirstLevel();

        WorldRecord wr = profile.GetSelectedWorldRecord();

        for ( int i = 0; i < _Buttons.Length; ++i )
        {
            BonusType bt = LevelDescription.Get( profile.SelectedWorld, i ).Bonus;

            _Buttons[i].Init( bt );

            // The world record is indexed by level, so it must hold at least as many entries as
            // there are buttons.
            ScoreRecord sr = wr[i];
            _Buttons[i].Setup( i, sr );
        }
    }

    #region Back
    void OnBack()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = OnTransition_OnBack;
    }

    void OnTransition_OnBack()
    {
        // Clearing the callback means a later end of the transition cannot run this swap a second
        // time.
        _MenuAPI.Transition.OnEnded = null;

        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.SelectWorld );

        _MenuAPI.Transition.Hide();
    }
    #endregion

    #region Levels
    void OnLevel( int level )
    {
        Sound.Play( SoundName.Click );

        Profile profile = Profiles.Active;

        _LoadLevel = SceneNavigation.GetBuildLevelIndex( profile.SelectedWorld, level );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = LoadLevel_Transition;
    }

    void LoadLevel_Transition()
    {
        Application.LoadLevel( _LoadLevel );
    }
    #endregion

    private void InitGUI()
    {
        string rootName = "MenuAPI/SelectLevelDlg/";

        // Buttons
        int buttonsCount = WorldDesc.LevelsPerWorld[(int)WorldType._1];
        _Buttons = new LevelButton[buttonsCount];

        // Position of first button
        Vector2 firstBtnPos = new Vector2( 120, 480 );

        // Position offset for next buttons
        Vector2 offsetBtnPos = new Vector2( 180, 160 );

        for ( int i = 0; i < buttonsCount; ++i )
        {
            _Buttons[i] = (LevelButton)GameObject.Find( rootName + "Level_" + ( i + 1 ).ToString() ).GetComponent( typeof( LevelButton ) );
            // The button calls its handler by this method name, which is why each OnLevel_N method
            // exists; Level_3 calls OnLevel_3, which passes level 2.
            _Buttons[i].Btn.methodToInvoke = "OnLevel_" + ( i + 1 ).ToString();

            Vector3 pos = _Buttons[i].transform.localPosition;
            // Buttons form rows of five. Index 7 gives column 2 and row 1, so x = 120 + 2*180 =
            // 480 and y = 480 - 1*160 = 320.
            pos.x = firstBtnPos.x + ( i % 5 ) * offsetBtnPos.x;
            pos.y = firstBtnPos.y - ( i / 5 ) * offsetBtnPos.y;

            _Buttons[i].transform.localPosition = pos;
        }
    }

    #region Level handlers
    void OnLevel_1()
    {
        OnLevel( 0 );
    }

    void OnLevel_2()
    {
        OnLevel( 1 );
    }

    void OnLevel_3()
    {
        OnLevel( 2 );
    }

    void OnLevel_4()
    {
        OnLevel( 3 );
    }

    void OnLevel_5()
    {
        OnLevel( 4 );
    }

    void OnLevel_6()
    {
        OnLevel( 5 );
    }

    void OnLevel_7()
    {
        OnLevel( 6 );
    }

    void OnLevel_8()
    {
        OnLevel( 7 );
    }

    void OnLevel_9()
    {
        OnLevel( 8 );
    }

    void OnLevel_10()
    {
        OnLevel( 9 );
    }

    void OnLevel_11()
    {
        OnLevel( 10 );
    }

    void OnLevel_12()
    {
        OnLevel( 11 );
    }

    void OnLevel_13()
    {
        OnLevel( 12 );
    }

    void OnLevel_14()
    {
        OnLevel( 13 );
    }

    void OnLevel_15()
    {
        OnLevel( 14 );
    }
    #endregion
}
