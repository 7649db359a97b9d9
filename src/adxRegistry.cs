/*
 * Wraps two current-user registry keys. One is a Settings subkey under the path given to the
 * constructor, which holds the FirstStart flag. The other is the key named by
 * Consts.ADXRegistryKey, which holds boolean flags stored as DWORD 1 or 0.
 */
using System;
using Microsoft.Win32;

namespace AddinExpress.AddIns.xlCommentsManager
{
	public class adxRegistry
	{
// ReSharper disable InconsistentNaming
		private RegistryKey RegKey;
		private RegistryKey RegKeyADX;

		public bool FirstStart
		{
			get
			{
                // If the value is absent, it reads as 1, so FirstStart is true until it is
                // explicitly set to false.
                return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true)));
			}
			set
			{
				RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public adxRegistry(string ARegistryPath)
		{
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
			
			// Settings is created only when the given path already exists; otherwise RegKey stays
			// null.
			if (regKey != null)
			{
				RegKey = regKey.CreateSubKey(@"Settings");
				regKey.Close();
			}

			RegKeyADX = Registry.CurrentUser.OpenSubKey(Consts.ADXRegistryKey, true);
			if (RegKeyADX == null)
				RegKeyADX = Registry.CurrentUser.CreateSubKey(Consts.ADXRegistryKey);
		}

		public bool GetBoolRegistryValue(string ValueName)
		{
			if(RegKeyADX != null)
			{
				var tmpVal = RegKeyADX.GetValue(ValueName);
				if (tmpVal == null)
				{
					// A missing flag is first written as 1, so it reads true and keeps that value
					// afterwards. Any stored value other than 1 reads false.
					RegKeyADX.SetValue(ValueName, Convert.ToInt16(true), RegistryValueKind.DWord);
				}
				return (Convert.ToInt16(RegKeyADX.GetValue(ValueName)) == 1);
			}
			return false;
		}

// ReSharper restore InconsistentNaming

	}
	
}
