using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Common.XL;
using AddinExpress.MSO;
using AddinExpress.XL;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;


namespace AddinExpress.AddIns.xlCommentsManager;

public enum SkinParts
{
	None,
	NodeLeft,
	NodeCenter,
	NodeRight,
	FocusedNodeLeft,
	FocusedNodeCenter,
	FocusedNodeRight,
	OveredNodeLeft,
	OveredNodeCenter,
	OveredNodeRight,
	CommentTopLeft,
	CommentTopCenter,
	CommentTopRight,
	CommentBottomLeft,
	CommentBottomCenter,
	CommentBottomRight,
	CommentCenterLeft,
	CommentCenterCenter,
	CommentCenterRight
}

[ProgId("xlCommentsManager.AddinModule")]
[Guid("D3BC8B65-866C-4E78-A3FF-3C36AB3587A8")]
public partial class AddinModule : ADXAddinModule
{
	public int excelVersion;

	internal adxRegistry Reg;

	#region Environment information
	private CultureInfo OldCulture;
	#endregion

	#region AddinExpress Automatically Generated Declarations Section
	// NOTE: The following procedure is required by AddinExpress Add-in Designer
	// it can be modified using AddinExpress Add-in Designer only
	// DO NOT EDIT THIS FUNCTION WITH CODE EDITOR
	private ADXExcelTaskPanesCollectionItem adxCommentsManagerTaskPane;
	private ADXCommandBar cmdIxnenexMenu;
	private ADXCommandBarPopup cmdIxnenexPopupMenu;
	private ADXCommandBarPopup cmdIxnenexToolboxPopupMenu;
	private ADXCommandBarButton mbCommentsManager;
	private CultureInfo newCulture;
	private ADXExcelTaskPanesManager ExcelTaskPanesManager;
	private ADXRibbonTab adxRibbonTab;
	private ADXRibbonGroup rgCommentsManager;
	private ADXRibbonButton rbCommentsManager;
	private DefaultLookAndFeel defaultLookAndFeel;

	private ADXCommandBar adxCommandBar;
	private ADXCommandBarButton cbCommentsManager;
	private ADXExcelAppEvents adxExcelEvents;
	private ImageList imageList32;
	private ImageList imageList16;

	private IContainer components;

	private void InitializeComponent()
	{
		components = new Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
		this.ExcelTaskPanesManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
		this.adxCommentsManagerTaskPane = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
		this.adxRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
		this.rgCommentsManager = new AddinExpress.MSO.ADXRibbonGroup(this.components);
		this.rbCommentsManager = new AddinExpress.MSO.ADXRibbonButton(this.components);
		this.imageList32 = new System.Windows.Forms.ImageList(this.components);
		this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
		this.adxCommandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
		this.cbCommentsManager = new AddinExpress.MSO.ADXCommandBarButton(this.components);
		this.imageList16 = new System.Windows.Forms.ImageList(this.components);
		this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
		this.cmdIxnenexMenu = new AddinExpress.MSO.ADXCommandBar(this.components);
		this.cmdIxnenexPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
		this.cmdIxnenexToolboxPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
		this.mbCommentsManager = new AddinExpress.MSO.ADXCommandBarButton(this.components);
		// 
		// ExcelTaskPanesManager
		// 
		this.ExcelTaskPanesManager.Items.Add(this.adxCommentsManagerTaskPane);
		this.ExcelTaskPanesManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.ExcelTaskPanesManager_ADXBeforeTaskPaneInstanceCreate);
		this.ExcelTaskPanesManager.SetOwner(this);
		// 
		// adxCommentsManagerTaskPane
		// 
		this.adxCommentsManagerTaskPane.AllowedDropPositions = AddinExpress.XL.ADXExcelAllowedDropPositions.Left | AddinExpress.XL.ADXExcelAllowedDropPositions.Right;
		this.adxCommentsManagerTaskPane.AlwaysShowHeader = true;
		this.adxCommentsManagerTaskPane.CloseButton = true;
		this.adxCommentsManagerTaskPane.IsDragDropAllowed = true;
		this.adxCommentsManagerTaskPane.IsHiddenStateAllowed = false;
		this.adxCommentsManagerTaskPane.Position = AddinExpress.XL.ADXExcelTaskPanePosition.RightPane;
		this.adxCommentsManagerTaskPane.TaskPaneClassName = "AddinExpress.AddIns.xlCommentsManager.CommentsManagerTaskPane";
		this.adxCommentsManagerTaskPane.UseOfficeThemeForBackground = true;
		// 
		// adxRibbonTab
		// 
		this.adxRibbonTab.Caption = "IxneNex.com Toolbox";
		this.adxRibbonTab.Controls.Add(this.rgCommentsManager);
		this.adxRibbonTab.Id = "IXNENEX-TOOLBOX.TAB";
		this.adxRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.xmlExcelWorkbookRibbon;
		this.adxRibbonTab.Shared = true;
		// 
		// rgCommentsManager
		// 
		this.rgCommentsManager.Caption = "Comments";
		this.rgCommentsManager.Controls.Add(this.rbCommentsManager);
		this.rgCommentsManager.Id = "IXNENEX-TOOLBOX.TAB.GROUPS.COMMENTS";
		this.rgCommentsManager.ImageTransparentColor = System.Drawing.Color.Transparent;
		this.rgCommentsManager.Ribbons = AddinExpress.MSO.ADXRibbons.xmlExcelWorkbookRibbon;
		// 
		// rbCommentsManager
		// 
		this.rbCommentsManager.Caption = "Comments Manager";
		this.rbCommentsManager.Id = "IXNENEX-TOOLBOX.RIBBON.COMMENTSMANAGER";
		this.rbCommentsManager.Image = 0;
		this.rbCommentsManager.ImageList = this.imageList32;
		this.rbCommentsManager.ImageTransparentColor = System.Drawing.Color.Transparent;
		this.rbCommentsManager.Ribbons = AddinExpress.MSO.ADXRibbons.xmlExcelWorkbookRibbon;
		this.rbCommentsManager.ScreenTip = "Comments Manager for Microsoft Excel";
		this.rbCommentsManager.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
		this.rbCommentsManager.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCommentsManager_OnClick);
		// 
		// imageList32
		// 
		this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
		this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList32.Images.SetKeyName(0, "Comments-Manager-32.png");
		// 
		// defaultLookAndFeel
		// 
		this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
		// 
		// adxCommandBar
		// 
		this.adxCommandBar.CommandBarName = "IxneNex.com Toolbox";
		this.adxCommandBar.CommandBarTag = "45c7454e-aea1-4346-8705-a26f1eadf0cd";
		this.adxCommandBar.Controls.Add(this.cbCommentsManager);
		this.adxCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
		this.adxCommandBar.UpdateCounter = 36;
		// 
		// cbCommentsManager
		// 
		this.cbCommentsManager.BeginGroup = true;
		this.cbCommentsManager.Caption = "Comments Manager";
		this.cbCommentsManager.ControlTag = "03a34522-1c78-417f-8df0-5573e3887a67";
		this.cbCommentsManager.Image = 0;
		this.cbCommentsManager.ImageList = this.imageList16;
		this.cbCommentsManager.ImageTransparentColor = System.Drawing.Color.Fuchsia;
		this.cbCommentsManager.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
		this.cbCommentsManager.TooltipText = "Comments Manager for Microsoft Excel";
		this.cbCommentsManager.UpdateCounter = 26;
		this.cbCommentsManager.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbCommentsManager_Click);
		// 
		// imageList16
		// 
		this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
		this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList16.Images.SetKeyName(0, "Comments-Manager-16.bmp");
		// 
		// adxExcelEvents
		// 
		this.adxExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.adxExcelEvents_SheetSelectionChange);
		this.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.OnExcelEventsSheetActivate);
		this.adxExcelEvents.WindowResize += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.OnExcelEventsWindowResize);
		this.adxExcelEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.OnExcelEventsWindowActivate);
		this.adxExcelEvents.WindowDeactivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.OnExcelEventsWindowDeactivate);
		// 
		// cmdIxnenexMenu
		// 
		this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
		this.cmdIxnenexMenu.CommandBarTag = "10485555-c5ce-4b86-83f3-6e390a5d168a";
		this.cmdIxnenexMenu.Controls.Add(this.cmdIxnenexPopupMenu);
		this.cmdIxnenexMenu.UpdateCounter = 9;
		// 
		// cmdIxnenexPopupMenu
		// 
		this.cmdIxnenexPopupMenu.AfterID = 30010;
		this.cmdIxnenexPopupMenu.Caption = "IxneNex.com";
		this.cmdIxnenexPopupMenu.Controls.Add(this.cmdIxnenexToolboxPopupMenu);
		this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
		this.cmdIxnenexPopupMenu.UpdateCounter = 4;
		// 
		// cmdIxnenexToolboxPopupMenu
		// 
		this.cmdIxnenexToolboxPopupMenu.Caption = "IxneNex.com Toolbox";
		this.cmdIxnenexToolboxPopupMenu.Controls.Add(this.mbCommentsManager);
		this.cmdIxnenexToolboxPopupMenu.ControlTag = "G=5/OG=10";
		this.cmdIxnenexToolboxPopupMenu.UpdateCounter = 3;
		// 
		// mbCommentsManager
		// 
		this.mbCommentsManager.Caption = "Comments Manager for Excel";
		this.mbCommentsManager.ControlTag = "2689b81a-d67d-43fa-b846-f51af177a8b9";
		this.mbCommentsManager.Image = 0;
		this.mbCommentsManager.ImageList = this.imageList16;
		this.mbCommentsManager.ImageTransparentColor = System.Drawing.Color.Fuchsia;
		this.mbCommentsManager.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
		this.mbCommentsManager.UpdateCounter = 9;
		this.mbCommentsManager.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.mbCommentsManager_Click);
		// 
		// AddinModule
		// 
		this.AddinName = "Comments Manager for Microsoft Excel";
		this.Description = "Ixnenex.com Comments Manager for Microsoft Excel";
		this.Namespace = "http://schemas.add-in-express.com/excel/customui";
		this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
		this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
		this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
		this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
		this.OnError += new AddinExpress.MSO.ADXError_EventHandler(this.AddinModule_OnError);
		this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
	}
	
	// required method for Add-in Express - do not remove
	public override System.ComponentModel.IContainer GetContainer()
	{
		if (components == null)
			components = new System.ComponentModel.Container();
		return components;
	}
	
	// Add-in Express automatically generated COM Register Function, please do not remove
	[System.Runtime.InteropServices.ComRegisterFunction()]
	public static void AddinRegister( System.Type t )
	{
		AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
	}
	
	// Add-in Express automatically generated COM Unregister Function, please do not remove
	[System.Runtime.InteropServices.ComUnregisterFunction()]
	public static void AddinUnregister( System.Type t )
	{
		AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
	}
	
	public override void UninstallControls()
	{
		base.UninstallControls();
	}
	#endregion

	#region Component designer default constructor
	public AddinModule()
	{
		Application.EnableVisualStyles();
		SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
		InitializeComponent();
		RegisterForAllUsers = false;
	}
	#endregion

	public static new AddinModule CurrentInstance => ADXAddinModule.CurrentInstance as AddinModule;

	public Excel._Application ExcelApp => (HostApplication as Excel._Application);

	internal bool IsProtectedView()
	{
		bool result = false;
		try
		{
			var protectedView = ExcelApp.GetType().InvokeMember("ActiveProtectedViewWindow", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, ExcelApp, null);
			if (protectedView != null)
			{
				result = true;

				Marshal.ReleaseComObject(protectedView);
			}
		}
		catch
		{
		}

		return result;
	}

	private void ChangeSkin()
	{
		Log.AddMessage(" #### AddinModule.ChangeSkin");
		if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel14)
			UserLookAndFeel.Default.SetSkinStyle("Ixnenex_MetroXL");
		else
		{
			UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(OfficeColorScheme));
			ResourcesManager.SetOfficeColorScheme();
			if (adxCommentsManagerTaskPane.TaskPaneInstance != null)
			{
				(adxCommentsManagerTaskPane.TaskPaneInstance as CommentsManagerTaskPane).ChangeSkin(OfficeColorScheme);
			}
		}
	}

	public bool CheckForSupportedExcelVersion()
	{
		Log.AddMessage(" #### AddinModule.CheckForSupportedExcelVersion");
		if (adxExcelUtils.Application.appVersion == ExcelVersion.UnknownVersion)
		{
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			string productVersion = currentAssembly.GetName().Version.ToString();

			XtraMessageBox.Show(
				string.Format(" Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\r" +
				              "Please go to vendor.example website to check for updates or email to support@vendor.example.",
				              Consts.ProductName,
				              productVersion),
				Consts.ProductName,
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);

			return false;
		}

		return true;
	}

	private void DisposeAddinComponents()
	{
		Log.AddMessage(" #### AddinModule.DisposeAddinComponents");

		if (cBars != null)
		{
			adxUtils.ReleaseComObject(cBars);
		}

		cBars = null;

		ResourcesManager.Dispose();

		Log.Save(Path.Combine(Consts.ProductDirectory, "adxlog.txt"));
	}

	private void ShowHelpAbout()
	{
		Log.AddMessage(" #### AddinModule.ShowHelpAbout");
		if (Reg.FirstStart)
		{
			Reg.FirstStart = false;

			using (var ai = new AdxThreadInfo())
				ai.ShowAboutForm();

			adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath, "/first-start.html");
		}
	}

	private bool TrialFormShown = false;

	private Office.CommandBars cBars;

	private void ShowTrialForm()
	{
		if (TrialFormShown)
			return;

		using (var ai = new AdxThreadInfo())
		{
			if (!ai.ActivatedVersion && ai.TrialDays <= 15)
			{
				ai.ShowTrialForm();
				TrialFormShown = true;
			}
		}
	}

	#region event procedures

	private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
	{
		if (ExcelApp == null)
			return;

		DisposeAddinComponents();
	}

	private void AddinModule_AddinInitialize(object sender, EventArgs e)
	{
		if (ExcelApp == null)
			return;

		if (ExcelApp.UserControl == false)
			return;

		OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

		// Get a CultureInfo for Excel's UI language.
		newCulture = new CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(
			Office.MsoAppLanguageID.msoLanguageIDUI));

		// Change the current thread's current culture.
		System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;

		// setup adxExcelUtils

		adxExcelUtils.Initialize(ExcelApp);

		ChangeSkin();
	}

	private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
	{
		if (ExcelApp == null)
			return;

		Reg = new adxRegistry(Consts.ADXRegistryKey);
		ResourcesManager.Initialize();

		cBars = ExcelApp.CommandBars;
		cBars.OnUpdate += ExcelCommandBarsOnUpdate;

		ShowHelpAbout();
		ShowTrialForm();
	}

	private void ExcelCommandBarsOnUpdate()
	{
		if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel14)
		{
			if (adxCommentsManagerTaskPane.TaskPaneInstances == null)
				return;

			foreach (ADXExcelTaskPane pane in adxCommentsManagerTaskPane.TaskPaneInstances)
			{
				if (pane != null)
				{
					Excel.Window activeWindow = ExcelApp.ActiveWindow;
					int hwnd = (int)(activeWindow.GetType().InvokeMember("Hwnd", BindingFlags.GetProperty, null, activeWindow, null));
					adxUtils.ReleaseComObject(activeWindow);
					IntPtr hHostWnd = (IntPtr)(pane.GetType().InvokeMember("HostHandle", BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.Instance, null, pane, null));
					if ((IntPtr)hwnd == hHostWnd)
						(pane as CommentsManagerTaskPane).ExcelCommandBarsOnUpdate();
				}
			}
		}
		else
		{
			if (adxCommentsManagerTaskPane.TaskPaneInstance == null)
				return;

			(adxCommentsManagerTaskPane.TaskPaneInstance as CommentsManagerTaskPane).ExcelCommandBarsOnUpdate();
		}
	}

	private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
	{
		if (ExcelApp == null)
			return;

		Log.AddMessage(" #### AddinModule.OnAddinModuleOfficeColorSchemeChanged");
		ChangeSkin();
	}

	private void AddinModule_OnError(ADXErrorEventArgs e)
	{
		e.Handled = true;
		Log.AddException(" #### OnAddinModuleOnError", e.ADXError.Message);
	}

	#endregion

	#region Ribbon

	private void rbCommentsManager_OnClick(object sender, IRibbonControl control, Boolean pressed)
	{
		DoButtonClick();
	}

	private void cbCommentsManager_Click(object sender)
	{
		DoButtonClick();
	}

	private void mbCommentsManager_Click(object sender)
	{
		DoButtonClick();
	}

	private void SetButtonsPressed(bool APressed)
	{
		rbCommentsManager.Pressed = APressed;
		cbCommentsManager.State = APressed ? ADXMsoButtonState.msoButtonDown : ADXMsoButtonState.msoButtonUp;
		mbCommentsManager.State = APressed ? ADXMsoButtonState.msoButtonDown : ADXMsoButtonState.msoButtonUp;
	}

	public bool ButtonPressed
	{
		get
		{
			if (HostMajorVersion >= 12)
				return rbCommentsManager.Pressed;
			else
			{
				if (cbCommentsManager.State == ADXMsoButtonState.msoButtonDown)
					return true;
				return false;
			}
		}
		set
		{
			SetButtonsPressed(value);
		}
	}

	#endregion

	private void ExcelTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
	{
		e.Cancel = true;
	}

	private void DoButtonClick()
	{
		if (!CheckForSupportedExcelVersion())
			return;

		bool activate = ActivateTaskPane(true);
		ShowPane(activate);
	}

	private bool ActivateTaskPane(bool Activate)
	{
		if (Activate)
		{
			using (var ai = new AdxThreadInfo())
			{
				if (ai != null)
				{
					if (!ai.ActivatedVersion && ai.TrialDays <= 5)
					{
						if (ai.ShowTrialForm() == DialogResult.OK)
							return true;

						return false;
					}
					else
						return true;
				}
				else
				{
					return false;
				}
			}
		}
		else
			return false;
	}

	private void ShowPane(bool Show)
	{
		if (Show)
		{
			if (adxCommentsManagerTaskPane.TaskPaneInstance == null)
			{
				// instantiate the UserControl

				ADXExcelTaskPanesCollectionItem newPane = this.adxCommentsManagerTaskPane;
				newPane.GetType().InvokeMember("CreateTaskPane",
				   BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				   null, newPane, null);

			}
			if (adxCommentsManagerTaskPane.TaskPaneInstance.Active
				&& adxCommentsManagerTaskPane.TaskPaneInstance.Visible)
			{
				adxCommentsManagerTaskPane.TaskPaneInstance.Hide();
			}
			else
			{
				ExcelTaskPanesManager.Items[0].TaskPaneInstance.Show();
				ExcelTaskPanesManager.Items[0].TaskPaneInstance.Activate();
			}
		}
		else
		{
			if (adxCommentsManagerTaskPane.TaskPaneInstance != null)
			{
				adxCommentsManagerTaskPane.TaskPaneInstance.Hide();
			}
		}
	}

	#region EnableButtons
	private void EnableButtons(Boolean AEnabled)
	{
		rbCommentsManager.Enabled = AEnabled;
		cbCommentsManager.Enabled = AEnabled;
		mbCommentsManager.Enabled = AEnabled;
	}
	#endregion

	private void adxExcelEvents_SheetSelectionChange(object sender, object sheet, object range)
	{
		if (ExcelApp == null)
			return;

		if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel14)
		{
			if (adxCommentsManagerTaskPane.TaskPaneInstances == null)
				return;

			foreach (ADXExcelTaskPane pane in adxCommentsManagerTaskPane.TaskPaneInstances)
			{
				if (pane != null)
				{
					Excel.Window activeWindow = ExcelApp.ActiveWindow;
					int hwnd = (int)(activeWindow.GetType().InvokeMember("Hwnd", BindingFlags.GetProperty, null, activeWindow, null));
					adxUtils.ReleaseComObject(activeWindow);
					IntPtr hHostWnd = (IntPtr)(pane.GetType().InvokeMember("HostHandle", BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.Instance, null, pane, null));
					if ((IntPtr)hwnd == hHostWnd)
						(pane as CommentsManagerTaskPane).ExcelSelectionChange();
				}
			}
		}
		else
		{
			if (adxCommentsManagerTaskPane.TaskPaneInstance == null)
				return;
			(adxCommentsManagerTaskPane.TaskPaneInstance as CommentsManagerTaskPane).ExcelSelectionChange();
		}
	}

	#region Excel Events


	private void OnExcelEventsSheetActivate(object sender, object hostObj)
	{
		if (ExcelApp == null)
			return;

		EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
	}

	private void OnExcelEventsWindowActivate(object sender, object hostObj, object window)
	{
		if (ExcelApp == null)
			return;

		object sheet = null;

		try
		{
			Excel.XlWindowState ws = (Excel.XlWindowState)window.GetType().InvokeMember("WindowState", BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
			sheet = (window as Excel.Window).ActiveSheet;
			EnableButtons((ws != Excel.XlWindowState.xlMinimized)
				&& (adxWorksheetUtils.IsWorksheet(sheet)));
		}
		finally
		{
			adxUtils.ReleaseComObject(sheet);
		}
	}

	private void OnExcelEventsWindowDeactivate(object sender, object hostObj, object window)
	{
		if (ExcelApp == null)
			return;

		Excel.Workbooks books = null;

		try
		{
			books = ExcelApp.Workbooks;
			if (books.Count <= 1)
			{
				EnableButtons(false);
			}
		}
		finally
		{
			adxUtils.ReleaseComObject(books);
		}
	}

	private void OnExcelEventsWindowResize(object sender, object hostObj, object window)
	{
		if (ExcelApp == null)
			return;

		object sheet = null;
		try
		{
			Excel.XlWindowState ws = (Excel.XlWindowState)window.GetType().InvokeMember("WindowState", BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
			sheet = (window as Excel.Window).ActiveSheet;
			EnableButtons((ws != Excel.XlWindowState.xlMinimized)
				&& (adxWorksheetUtils.IsWorksheet(sheet)));
		}
		finally
		{
			adxUtils.ReleaseComObject(sheet);
		}
	}
	#endregion


}
