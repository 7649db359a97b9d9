// Stand-in for the Windows API calls the add-in makes.
namespace AddinExpress.AddIns.Common.Windows
{
	public static class WinAPI
	{
		/// <summary>The user's default locale id, from the process's installed culture.</summary>
		public static int GetUserDefaultLCID()
		{
			return System.Globalization.CultureInfo.InstalledUICulture.LCID;
		}
	}
}
