/*
 * Keeps the players and the active one's index, read by Init from Profiles.xml under
 * Version.RootPath and written back whole by Save. Setting ActiveIndex saves at once and then
 * raises OnActiveChanged; AddProfile makes the new profile active. Active gives null while the
 * index is -1, where a fresh Data starts.
 */
using System.Collections.Generic;
using System.IO;

// The players, saved as XML in Version.RootPath
public static class Profiles
{
	public delegate void Action();

	public static event Action	OnActiveChanged;

	public class Data
	{
		public int				Active	= -1;
		public List<Profile>	Items	= new List<Profile>();
	}

	private static Data	_Data	= new Data();

	private static string FileName
	{
		get { return Version.RootPath + "Profiles.xml"; }
	}

	public static void Init()
	{
		_Data	= File.Exists( FileName ) ? XML.Load<Data>( FileName ) : new Data();
	}

	public static void Save()
	{
		XML.Save( FileName, _Data );
	}

	public static int Count
	{
		get { return _Data.Items.Count; }
	}

	public static Profile Get( int index )
	{
		return _Data.Items[index];
	}

	public static Profile Active
	{
		get { return _Data.Active < 0 ? null : _Data.Items[_Data.Active]; }
	}

	public static int ActiveIndex
	{
		get { return _Data.Active; }
		set
		{
			_Data.Active	= value;

			Save();

			if ( OnActiveChanged != null )
			{
				OnActiveChanged();
			}
		}
	}

	public static bool Exists( string name )
	{
		return _Data.Items.Exists( p => p.Name == name );
	}

	public static void AddProfile( string name )
	{
		_Data.Items.Add( new Profile( name ) );

		ActiveIndex	= Count - 1;
	}

	public static void RemoveActive()
	{
		_Data.Items.RemoveAt( _Data.Active );

		// Keeps the index, or the new last one: removing index 2 of 3 gives 1, index 0 of 3 gives
		// 0, the only profile gives -1, none active.
		ActiveIndex	= System.Math.Min( _Data.Active, Count - 1 );
	}
}
