/// <summary>
/// Defines two states, Normal and Big, with Normal being the default value zero.
/// </summary>
public enum SizeableEntityState
{
    Normal,
    Big
}
