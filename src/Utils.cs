/*
 * Holds two helpers. AdxThreadInfo wraps a CMRThreadClass instance. Its constructor creates and
 * initializes that instance, or shows an error box and leaves it null when creation fails; in that
 * case the status properties return false or zero and Activate does nothing. It also builds a
 * support mailto link with product, Excel and system details and passes it to the about and trial
 * dialogs. ClipboardDataSaver keeps a clipboard snapshot in a static dictionary: Save copies each
 * readable format, and Restore writes them back as one data object and then empties the snapshot.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using AddinExpress.XL;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Common.Windows;
using AddinExpress.AddIns.Common.XL;
using AddinExpress.AddIns.Templates;

namespace AddinExpress.AddIns.xlCommentsManager
{
	#region ADXAdxCMRThread
	internal class AdxThreadInfo : IDisposable
	{
		/// <summary>
		/// Null when construction failed; each member that calls into it checks for this first.
		/// </summary>
		private AdxCMRThread.CMRThreadClass appObject;

		internal AdxCMRThread.CMRThreadClass AppObject
		{
			get { return this.appObject; }
		}

		internal string HelpString
		{
			get { return Consts.ProductHelpFilePath; }
		}

		internal bool ActivatedVersion
		{
			get
			{
				return (appObject != null) && appObject.Property4;
			}
		}

		internal bool RegisteredVersion
		{
			get
			{
				return (appObject != null) && appObject.Property3;
			}
		}

		internal int TrialDays
		{
			get
			{
				return (appObject != null) ? appObject.Property7: 0;
			}
		}

		internal AdxThreadInfo()
		{
			try
			{
				this.appObject = new AdxCMRThread.CMRThreadClass();
			}
			catch
			{
				MessageBox.Show(Consts.msgAdxThreadError, Consts.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				this.appObject = null;
			}
			// Method1 runs only after a successful creation; a failed load has already been
			// reported to the user.
			if (this.appObject != null)
			{
				appObject.Method1(Consts.ProtKey, Consts.ProductKeyPrefix);
			}
		}

		/// <summary>
		/// Method3 is called before the COM reference is released; both steps are skipped when
		/// creation failed.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (appObject != null)
			{
				appObject.Method3();
				adxUtils.ReleaseComObject(appObject);
			}
		}

		internal string GenerateSupportMail()
		{
			// With a non-empty collection name, the collection name is appended in parentheses;
			// otherwise the company prefix is put in front of the product name.
			string productName = (Consts.CollectionNameFull.Length > 0) ? Consts.ProductName + " (" + Consts.CollectionNameFull + ")" : Consts.CompanyNameProduct + Consts.ProductName;
			string ret = string.Empty;
			System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
			string version = a.GetName().Version.ToString();
			bool activated = ActivatedVersion;
			string mailToStr = Consts.SupportEmailRequestURI;
			string mailAddr = Consts.SupportMailAddress;
			// The subject holds the product name, the version with its status suffix, and the
			// Excel version after a slash. It is URI-escaped because it goes into a mailto link.
			string mailSubj = Uri.EscapeUriString(string.Format("{0} version {1}/{2}", productName, version + Consts.RegSuffixes[activated], adxExcelUtils.Application.ProductVersion));
			// Ten placeholders are filled from arrInfo in order. Slots {3} and {6} become empty
			// text when Excel is 32-bit or the install and UI languages match, so no extra words
			// appear.
			string userInfoFormat = "{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}";
			object[] arrInfo = new object[10];
			arrInfo[0] = productName;
			arrInfo[1] = version + Consts.RegSuffixes[activated];
			arrInfo[2] = adxExcelUtils.Application.ProductName;
			arrInfo[3] = adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty;
            arrInfo[4] = adxExcelUtils.Application.ProductVersion;
            arrInfo[5] = adxExcelUtils.Application.ProductServicePack;
			// A MUI Pack note is added only when the installed language differs from the user
			// interface language.
			arrInfo[6] = adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)
				 ? "MUI Pack " : string.Empty;
			arrInfo[7] = adxExcelUtils.Application.excelCulture.EnglishName;
			arrInfo[8] = Environment.OSVersion.VersionString;
			// Converts the user's default locale ID from Windows into a culture name, kept
			// separate from Excel's own culture at index 7.
			arrInfo[9] = new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName;
			ret = string.Format(mailToStr, mailAddr, mailSubj, Uri.EscapeUriString(string.Format(userInfoFormat, arrInfo)));
			return ret;
		}

		internal DialogResult ShowAboutForm()
		{
			System.Reflection.Assembly asmExecuting = System.Reflection.Assembly.GetExecutingAssembly();
			string version = asmExecuting.GetName().Version.ToString();
			RegistratorInfo info = new RegistratorInfo(Consts.CompanyNameProduct + Consts.ProductName, GenerateSupportMail(),
						Consts.ProductHomePage, Consts.ProductBuyPage, version, HelpString, this.appObject);
			AddinExpress.AddIns.Templates.aboutForm aboutForm = new AddinExpress.AddIns.Templates.aboutForm(info);
            DialogResult ret = aboutForm.ShowDialog();
			aboutForm.Dispose();
			aboutForm = null;
			return ret;
		}

		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			System.Reflection.Assembly asmExecuting = System.Reflection.Assembly.GetExecutingAssembly();
			string version = asmExecuting.GetName().Version.ToString();
			RegistratorInfo info = new RegistratorInfo(Consts.CompanyNameProduct + Consts.ProductName, GenerateSupportMail(),
				Consts.ProductHomePage, Consts.ProductBuyPage, version, HelpString, this.appObject);
			AddinExpress.AddIns.Templates.aboutForm aboutForm = new AddinExpress.AddIns.Templates.aboutForm(info);
			aboutForm.StartPosition = FormStartPosition.CenterParent;
			// Passing centerInControl as owner lets CenterParent place the dialog over that
			// control.
			DialogResult ret = aboutForm.ShowDialog(centerInControl);
			aboutForm.Dispose();
			aboutForm = null;
			return ret;
		}

		internal DialogResult ShowTrialForm()
		{
			RegistratorInfo info = new RegistratorInfo(Consts.CompanyNameProduct + Consts.ProductName, GenerateSupportMail(),
				Consts.ProductHomePage, Consts.ProductBuyPage, Consts.ProductUnInstall, HelpString, this.appObject);
			AddinExpress.AddIns.Templates.trialForm activateForm = new AddinExpress.AddIns.Templates.trialForm(info);
			DialogResult ret = activateForm.ShowDialog();
			activateForm = null;
			return ret;
		}

		internal void Activate()
		{
			if (appObject == null)
				return;
            // Calls Method2 by reflection with the product name, help path and host name; returns
            // quietly when the object failed to load.
            appObject.GetType().InvokeMember("Method2", System.Reflection.BindingFlags.InvokeMethod, null, appObject, new object[] { Consts.ProductName, Consts.ProductHelpFilePath, "Excel" });
        }
	}
	#endregion ADXAdxCMRThread
	#region ClipboardDataSaver
	static class ClipboardDataSaver
	{

		/// <summary>
		/// Keyed by clipboard format name. The dictionary is shared static state, so each Save
		/// replaces any earlier snapshot.
		/// </summary>
		static private Dictionary<string, object> clipboardData = new Dictionary<string, object>();

		internal static void Save() 
		{
			// Cleared first so that formats from an earlier snapshot never mix into this one.
			clipboardData.Clear();
			IDataObject clipboardDataObject = null;
			try
			{
				clipboardDataObject = Clipboard.GetDataObject();
			}
			catch (Exception e)
			{
				Log.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetDataObject", e.Message);
			}
			if (clipboardDataObject == null)
				return;
			try
			{
				string[] formats = clipboardDataObject.GetFormats();
				foreach (var format in formats)
				{
					// The per-format try keeps one unreadable format from stopping the others; a
					// failing format is logged and left out of the snapshot.
					try
					{
						// Enhanced metafiles are skipped, so they are never restored.
						if (format == DataFormats.EnhancedMetafile)
							continue;
						if (clipboardDataObject.GetDataPresent(format))
						{
							var data = clipboardDataObject.GetData(format);
							clipboardData.Add(format, data);
						}
					}
					catch (Exception e)
					{
						Log.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetData", e.Message);
					}
				}
			}
			catch (Exception e)
			{
				Log.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetFormats", e.Message);
			}
		}

		internal static void Restore()
		{
			try
			{
				DataObject dataObject = new DataObject();
				if (dataObject != null)
				{
					try
					{
						// All formats go into one new DataObject, so a single SetDataObject call
						// puts them back together.
						foreach (var format in clipboardData.Keys)
						{
							var data = clipboardData[format];
							dataObject.SetData(format, data);
						}
					}
					catch (Exception e)
					{
						Log.AddException(" #### ClipboardDataSaver.RestoreClipboardData() SetData", e.Message);
					}
				}
				// Runs even if some SetData calls failed, so whatever was added still reaches the
				// clipboard.
				Clipboard.SetDataObject(dataObject);
			}
			catch (Exception e)
			{
				Log.AddException(" #### ClipboardDataSaver.RestoreClipboardData()", e.Message);
			}
			finally
			{
				// The snapshot is emptied in every case, so a second Restore without a new Save
				// places an empty data object on the clipboard.
				clipboardData.Clear();
			}
		}
	}
	#endregion ClipboardDataSaver
}
