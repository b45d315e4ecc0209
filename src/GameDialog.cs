// The in-game counterpart of Dialog
public class GameDialog : Dialog
{
	protected GameAPI	_GameAPI;

	public override void Initialize()
	{
		base.Initialize();

		_GameAPI	= GameAPI.Instance;
	}
}
