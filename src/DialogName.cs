/*
 * Names menu dialogs and in-game dialogs as two enums, each ending in a Count member equal to its
 * entry count.
 */
using UnityEngine;

public enum DialogName
{
    MainMenu,
	Options,
	SelectWorld,
	SelectLevel,
	Collection,
	Credits,
	ResetGame,
	MessageBox,
	Purchase,
    MoreGames,
    GameCompleted,
    QuitGame,
    CreateProfile,
    ManageProfiles,
    DeleteProfile,
    Settings,
    Rate,
    Count
}

public enum GameDialogName
{
    Game,
    Pause,
    Win,
    Count
}
