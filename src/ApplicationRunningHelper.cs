using System.IO;

// A copy of the game holds a lock on a file in its settings folder while it runs
public static class ApplicationRunningHelper
{
	private static FileStream _Lock;

	public static bool AlreadyRunning()
	{
		try
		{
			_Lock = new FileStream( Version.RootPath + "running.lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None );

			return false;
		}
		catch ( IOException )
		{
			return true;
		}
	}
}
