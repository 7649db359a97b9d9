using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.AddIns.Common
{
	public static class adxUtils
	{
		public static string GetAssemblyDirectory(Assembly assembly)
		{
			return Path.GetDirectoryName(assembly.Location);
		}

		/// <summary>
		/// Releases a runtime COM wrapper; null and objects that are not COM wrappers are left alone.
		/// </summary>
		public static void ReleaseComObject(object obj)
		{
			if (obj != null && Marshal.IsComObject(obj))
				Marshal.ReleaseComObject(obj);
		}
	}

	public static class adxHtmlHelp
	{
		public static void ShowHelp(string helpFile)
		{
			Help.ShowHelp(null, helpFile);
		}

		public static void ShowHelp(string helpFile, string topic)
		{
			Help.ShowHelp(null, helpFile, topic);
		}
	}

	public static class adxSkinUtils
	{
		/// <summary>The add-in's skin for an Office colour scheme; Blue and unknown schemes get the blue skin.</summary>
		public static string GetSkinName(OfficeColorScheme scheme)
		{
			switch (scheme)
			{
				case OfficeColorScheme.Silver:
					return "Ixnenex_Silver1";
				case OfficeColorScheme.Black:
					return "Ixnenex_Black1";
				default:
					return "Ixnenex_Blue1";
			}
		}
	}
}
