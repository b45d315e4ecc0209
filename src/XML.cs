/*
 * Reads and writes objects as XML with XmlSerializer: Load reads the whole file and parses it,
 * Save overwrites the file through File.Create.
 */
using System.IO;
using System.Xml.Serialization;

public static class XML
{
	public static T Parse<T>( byte[] bytes )
	{
		using ( MemoryStream stream = new MemoryStream( bytes ) )
		{
			return (T)new XmlSerializer( typeof( T ) ).Deserialize( stream );
		}
	}

	public static T Load<T>( string path )
	{
		return Parse<T>( File.ReadAllBytes( path ) );
	}

	public static void Save( string path, object obj )
	{
		using ( FileStream stream = File.Create( path ) )
		{
			new XmlSerializer( obj.GetType() ).Serialize( stream, obj );
		}
	}
}
