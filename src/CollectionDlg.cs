/*
 * Drives the bonus-world collection screen: a four-page scroll list where each page holds three
 * shelves, each shelf with three big bonus sprites and one level button. InitGUI looks up every
 * sprite, button and page dot by scene path once, and Show then runs Setup to fill them from the
 * active profile and jump to the remembered page. Snapping to a page updates the dots, the
 * next/previous buttons and _LastPage. Leaving for another dialog or loading a level waits for the
 * shared transition, whose OnEnded callback finishes the switch.
 */
using UnityEngine;

public class CollectionDlg : Dialog
{
    public  UIButton    PrevBtn;
    public  UIButton    NextBtn;

	/*============================== CONST/DATA ==============================*/
    private const   float   ScrollTime = 0.8f;

    /// <summary>
    /// Build index of the scene to load, stored by OnLevel so LoadLevel_Transition can use it once
    /// the transition ends.
    /// </summary>
    private int             _LoadLevel;

    // Components
    UIScrollList    _ScrollList;
    /// <summary>
    /// One sprite per bonus type, indexed by the BonusType value; InitGUI fills it page by page,
    /// shelf by shelf.
    /// </summary>
    PackedSprite[]  _BigItems;
    /// <summary>
    /// One button per bonus level, indexed by 0-based level number; there are three per page, one
    /// per shelf.
    /// </summary>
    LevelButton[]   _Buttons;
    /// <summary>
    /// Four page indicator dots; the array length also serves as the page count for the
    /// next/previous limits.
    /// </summary>
    PackedSprite[]  _PageDots;

    UIButton    _UnlockBtn;

    /// <summary>
    /// Page the list returns to on Show; OnItemSnapped keeps it current and Setup overrides it with
    /// the page of the last played bonus level.
    /// </summary>
    int         _LastPage;
	
	/*=================================== INIT ===============================*/
    public CollectionDlg()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        _DialogName = DialogName.Collection;

        InitGUI();
    }

    public override void Show()
    {
        base.Show();

        // To disable swipes during transitions
        _ScrollList.controlIsEnabled = false;

        Setup();
        SetupNextPrev();

        // The purchase handler is attached here, and Hide, OnLevel and OnPurchaseSuccess each
        // remove it again.
        if ( !Options.UnlockBonusLevels )
            StoreKit.OnPurchaseSuccess += OnPurchaseSuccess;

        Options.UnlockBonusLevels = false;
        _UnlockBtn.gameObject.active = false;
    }

    public override void Hide()
    {
        StoreKit.OnPurchaseSuccess -= OnPurchaseSuccess;

        base.Hide();
    }

    private void Setup()
    {
        // Big Items
        bool[] bonusOpened = new bool[(int)BonusType.Count];

        for ( int i = 0; i < (int)BonusType.Count; ++i )
        {
            bonusOpened[i] = Profiles.Active.HasBonus( (BonusType)i );

            // Animation 0 gives the opened look and 1 the unopened one; the frame then picks which
            // item is drawn, e.g. i = 5 shows the sixth item.
            _BigItems[i].PlayAnim( bonusOpened[i] ? 0 : 1 );
            _BigItems[i].SetCurFrame( i );
        }

        // Buttons
        int collectedStars = 0;

        bool unlockBonusLevels = Options.UnlockBonusLevels;
        bool allBonuses = true;

        WorldRecord wr = Profiles.Active.Table[(int)WorldType.Bonus];

        for ( int i = 0; i < _Buttons.Length; ++i )
        {
            ScoreRecord sr = wr[i];
            int stars = sr.Stars;

            if ( stars > 0 )
                collectedStars += stars;

            // A stars value of -1 marks a locked level; with the unlock flag set it is shown as
            // open with zero stars instead.
            if ( unlockBonusLevels )
            {
                if ( stars == -1 )
                    stars = 0;
            }

            // Any level still at -1 makes allBonuses false, so the flag below is raised only when
            // every level is open.
            bool levelOpened = stars >= 0;
            allBonuses = allBonuses && levelOpened;

            BonusType bt = LevelDescription.Get( WorldType.Bonus, i ).Bonus;

            _Buttons[i].Init( bt );
            _Buttons[i].Setup( i, levelOpened, stars, sr.Bonus );
        }

        if ( allBonuses )
            Options.UnlockBonusLevels = true;

        Profile profile = Profiles.Active;

        // Three levels per page, so last played bonus level 7 gives page 7 / 3 = 2; -1 means no
        // level is recorded and keeps the page left by OnItemSnapped.
        if ( profile.LastPlayedWorld == WorldType.Bonus && profile.LastPlayedLevel != -1 )
            _LastPage = profile.LastPlayedLevel / 3;

        // A time of zero jumps straight to the page without animating.
        _ScrollList.ScrollToItem( _LastPage, 0f );

        if ( Options.UnlockBonusLevels )
            _UnlockBtn.gameObject.active = false;
    }

    #region Purchase
    void OnBack()
    {
        Sound.Play( SoundName.Click );

        _MenuAPI.Transition.Show();
        // The dialog swap waits until the transition calls OnEnded.
        _MenuAPI.Transition.OnEnded = OnTransition_OnBack;
    }

    void OnBuy()
    {
        StoreKit.Buy( ProductName.UnlockBonusLevels );
    }

    void OnPurchaseSuccess( ProductName name )
    {
        // Ignores other products and purchases arriving while hidden; on success it stops
        // listening and rebuilds the buttons from the profile.
        if ( _Visible && name == ProductName.UnlockBonusLevels )
        {
            StoreKit.OnPurchaseSuccess -= OnPurchaseSuccess;
            Setup();
        }
    }

    void OnTransition_OnBack()
    {
        // Clears the callback first so a later transition end does not run this swap again.
        _MenuAPI.Transition.OnEnded = null;

        _MenuAPI.HideDialog( _DialogName );
        _MenuAPI.ShowDialog( DialogName.SelectWorld );

        _MenuAPI.Transition.Hide();
    }
    #endregion

    #region Levels
    void OnLevel( int level )
    {
        StoreKit.OnPurchaseSuccess -= OnPurchaseSuccess;
        Sound.Play( SoundName.Click );

        Profile profile = Profiles.Active;

        // Maps the profile's selected world and the 0-based level to the scene index loaded after
        // the transition.
        _LoadLevel = SceneNavigation.GetBuildLevelIndex( profile.SelectedWorld, level );

        _MenuAPI.Transition.Show();
        _MenuAPI.Transition.OnEnded = LoadLevel_Transition;
    }

    void LoadLevel_Transition()
    {
        Application.LoadLevel( _LoadLevel );
    }
    #endregion

    #region Next/Prev
    void OnNext()
    {
        Sound.Play( SoundName.Click );

        // Both arrows stay disabled while the list scrolls; OnItemSnapped re-enables them through
        // SetupNextPrev once the new page settles.
        PrevBtn.controlIsEnabled = false;
        NextBtn.controlIsEnabled = false;

        _ScrollList.ScrollToItem( _ScrollList.SnappedItem.Index + 1, ScrollTime );
    }

    void OnPrev()
    {
        Sound.Play( SoundName.Click );

        PrevBtn.controlIsEnabled = false;
        NextBtn.controlIsEnabled = false;

        _ScrollList.ScrollToItem( _ScrollList.SnappedItem.Index - 1, ScrollTime );
    }

    void SetupNextPrev()
    {
        // Page 0 has no previous page, and the page of the last dot (index 3) has no next one.
        PrevBtn.controlIsEnabled = ( _ScrollList.SnappedItem.Index != 0 );
        NextBtn.controlIsEnabled = ( _ScrollList.SnappedItem.Index != _PageDots.Length - 1 );
    }

    void OnItemSnapped( IUIListObject item )
    {
        SetupNextPrev();
        _LastPage = item.Index;

        // Frame 0 highlights the current page's dot and frame 1 dims the others.
        for ( int i = 0; i < _PageDots.Length; ++i )
            _PageDots[i].SetCurFrame( i == item.Index ? 0 : 1 );

    }
    #endregion

    private void InitGUI()
    {
        string rootName = "MenuAPI/CollectionDlg/";
        // Every lookup uses a fixed scene path under the dialog's root object, so renaming an
        // object in the scene breaks it.
        _UnlockBtn = (UIButton)GameObject.Find( rootName + "BuyBtn" ).GetComponent( typeof( UIButton ) );

        _ScrollList = (UIScrollList)GameObject.Find( rootName + "ScrollList" ).GetComponent( typeof( UIScrollList ) );
        _ScrollList.AddItemSnappedDelegate( OnItemSnapped );

        // Buttons
        int buttonsCount = WorldDesc.LevelsPerWorld[(int)WorldType.Bonus];
        // The loops below assign 12 buttons and 36 big sprites by running index, so these arrays
        // must be at least that long.
        _Buttons = new LevelButton[buttonsCount];

        // BonusItems
        _BigItems = new PackedSprite[(int)BonusType.Count];

        int idx = 0;
        int btIndex = 0;

        // Pages
        for ( int i = 1; i <= 4; ++i )
        {
            string pageName = "Page_" + i.ToString();

            for ( int j = 1; j <= 3; ++j )
            {
                string shelfName = "/Shelf_" + j.ToString();

                for ( int k = 1; k <= 3; ++k )
                {
                    string itemName = "/BigItem_" + k.ToString();

                    string path = rootName + pageName + shelfName + itemName;

                    // For example, i = 2, j = 1, k = 3 gives
                    // MenuAPI/CollectionDlg/Page_2/Shelf_1/BigItem_3, stored at the next idx.
                    _BigItems[idx] = (PackedSprite)GameObject.Find( path ).GetComponent( typeof( PackedSprite ) );

                    ++idx;
                }

                string btPath = rootName + pageName + shelfName + "/LevelBtn";

                _Buttons[btIndex] = (LevelButton)GameObject.Find( btPath ).GetComponent( typeof( LevelButton ) );
                // The button calls its handler by name, so button index 0 calls OnLevel_1, which
                // forwards level 0; the twelve handlers below must match these names.
                _Buttons[btIndex].Btn.methodToInvoke = "OnLevel_" + ( btIndex + 1 ).ToString();
                ++btIndex;
            }
        }

        // Dots
        _PageDots = new PackedSprite[4];

        for ( int i = 0; i < _PageDots.Length; ++i )
        {
            _PageDots[i] = (PackedSprite)GameObject.Find( rootName + "Dot_" + ( i + 1 ).ToString() ).GetComponent( typeof( PackedSprite ) );
        }
    }

    #region Level handlers
    /// <summary>
    /// Each handler is a target of the name-based button call set in InitGUI and passes its 1-based
    /// suffix minus one.
    /// </summary>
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
    #endregion
}
