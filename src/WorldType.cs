/// <summary>
/// Lists a bonus world, four numbered worlds, then a Count member.
/// </summary>
public enum WorldType {
	Bonus,
	_1,
	_2,
	_3,
	_4,
	/// <summary>
	/// Count is 5, the number of members above it.
	/// </summary>
	Count
}
