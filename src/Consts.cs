/*
 * Collects the add-in's fixed values: registry and protection keys, product and company names,
 * help and license file names, web and support addresses, user messages, and the minimum task pane
 * width. The two path properties are computed on each read from the folder of the assembly that
 * contains this class. RegSuffixes maps a boolean status flag to the one-letter suffix appended to
 * the version string in support mail.
 */
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.xlCommentsManager
{
	public static class Consts
	{
		public const string ADXRegistryKey = "Software\\Add-in Express\\Comments Manager for Excel";
		/// <summary>
		/// Base width in pixels at 96 DPI. The task pane scales it by the screen DPI both for its
		/// starting width and as the floor when its splitter is dragged.
		/// </summary>
		public const int MinTaskPaneWidth = 300;
		/// <summary>
		/// Uses standard file-dialog filter syntax: display text, a pipe, then semicolon-separated
		/// patterns.
		/// </summary>
		public const string OpenImageFilter = "Picture Files|*.BMP;*.JPG;*.GIF;*.PNG";
		public const string OpenImageCaption = "Select Picture";
		public const string BackgroundEditorText = "Enter text here to automatically add it as a comment";
		public const string HelpFilename = "help.chm";
		public static string ProductDirectory
		{
			get
			{
				return adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly);
			}
		}
		public static string ProductHelpFilePath
		{
			// GetFileName strips any folder from HelpFilename, so the help file is always looked
			// up beside the assembly.
			get { return System.IO.Path.Combine(ProductDirectory, System.IO.Path.GetFileName(Consts.HelpFilename)); }
		}
		public const string ProductUnInstall = "{9A13C51F-0AD0-4706-A3A0-F0FD2B5C00AA}";
		public const string CollectionNameFull = "";
		public const bool ProductCollection_State = false;
		public const string ProductCollection_StateSuffixName = "";
		public const string ProductCollection_Name = "";
		public const string ProductKeyPrefix = "ECMN2";
		public const string ProtKey = "Add-in Express\\Comments Manager for Excel";
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@ixnenex.com";
		public const string ProductBuyPage = @"http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=xl-comments-manager&r3=about";
		public const string ProductHomePage = @"http://www.ixnenex.com/excel-comments-manager/index.php?r1=visitsite&r2=xl-comments-manager&r3=about";
		public const string msgErrorProtectedSheet = "";
		public const string CompanyName = "Add-in Express";
		public const string CompanyNameProduct = "IxneNex.com ";
		public const string ProductName = "Comments Manager for Microsoft Excel";
		public const string ProductNameShort = "Comments Manager for Excel";
		public const string SupportMailAddress = "support@ixnenex.com";
		/// <summary>
		/// The placeholders are address, subject and body; callers URI-escape the subject and body
		/// before substituting them.
		/// </summary>
		public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
		internal static string msgProtectViewMode = "This command is not available in Protected View.";
		/// <summary>
		/// Keyed by the ActivatedVersion flag. Both boolean keys are present, so indexing with
		/// either value never throws.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<bool, string> RegSuffixes = new System.Collections.Generic.Dictionary<bool, string>
		{
			{ false, "T" },
			{ true, "R" }
		};
		public const string msgTrialExpired = "Your trial period has expired.";
		public const string ProductLicense = "license.rtf";
		/// <summary>
		/// Placeholder {0} takes a product name and {1} a version; the line-break pairs produce
		/// blank lines in the message box.
		/// </summary>
		public const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.";
		public const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.";
	}
}
