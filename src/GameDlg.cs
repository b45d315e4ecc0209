// The playing screen: its menu and restart buttons call GameAPI's OnMenu and OnRestart
public class GameDlg : GameDialog
{
}
