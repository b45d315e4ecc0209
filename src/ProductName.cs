/*
 * Lists two products; the trailing Count member equals their number.
 */
using UnityEngine;

public enum ProductName
{
	FullVersion,
	UnlockBonusLevels,
	Count
}
