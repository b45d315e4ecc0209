// Stand-ins for two plug-ins: RageSpline (a spline whose points are kept; no mesh is drawn) and the
// maker's native plug-in DalvetraPlagins (it only reports which page was asked for).
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	readonly List<Vector3> _Points = new List<Vector3>();

	public void SetPoint(int index, Vector3 position)
	{
		while (_Points.Count <= index) _Points.Add(Vector3.zero);
		_Points[index] = position;
	}

	public Vector3 GetPointPos(int index) { return _Points[index]; }

	// The mesh would be rebuilt from the points here; nothing is drawn
	public void RefreshMesh() { }
}

public static class DalvetraPlagins
{
	public static void ShowMoreGames() { Debug.Log("DalvetraPlagins: more games page asked for"); }
	public static void ShowNewsLetters() { Debug.Log("DalvetraPlagins: newsletter page asked for"); }
}
