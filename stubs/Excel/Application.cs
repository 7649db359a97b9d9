// Stand-in for Excel's object model (the host): the Application, in memory and without a window.
// It also plays Excel's own part: selection, sheet and window changes raise the application
// events, each followed by CommandBars.OnUpdate.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Office.Interop.Excel
{
	public class _Application
	{
		internal Range CopyBuffer;
		internal Window activeWindow;
		private readonly Workbooks workbooks;
		private readonly Microsoft.Office.Core.CommandBars commandBars = new Microsoft.Office.Core.CommandBars();
		private readonly Microsoft.Office.Core.LanguageSettings languageSettings = new Microsoft.Office.Core.LanguageSettings();

		public _Application(string version = "16.0", int build = 0)
		{
			this.Version = version;
			this.Build = build;
			this.workbooks = new Workbooks(this);
			// Unlike Excel started through automation, which has no workbooks, this stub begins
			// with one open workbook whose window is active.
			this.workbooks.Add(XlWBATemplate.xlWBATWorksheet);
		}

		public event Action<object, Range> SheetSelectionChange;
		public event Action<object> SheetActivate;
		public event Action<Workbook, Window> WindowActivate;
		public event Action<Workbook, Window> WindowDeactivate;
		public event Action<Workbook, Window> WindowResize;

		public string Version { get; }
		public int Build { get; }
		public string Name => "Microsoft Excel";
		public string UserName { get; set; } = Environment.UserName;
		public bool ScreenUpdating { get; set; } = true;
		public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;
		public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;
		public bool UserControl { get; set; } = true;
		/// <summary>
		/// Always null in this stub, while Excel returns the active Protected View window when one
		/// is open.
		/// </summary>
		public object ActiveProtectedViewWindow => null;
		public Microsoft.Office.Core.CommandBars CommandBars => this.commandBars;
		public Microsoft.Office.Core.LanguageSettings LanguageSettings => this.languageSettings;
		public Workbooks Workbooks => this.workbooks;
		public Window ActiveWindow => this.activeWindow;
		public Workbook ActiveWorkbook => this.activeWindow?.Workbook;
		public object ActiveSheet => this.ActiveWorkbook?.activeSheet;
		public object Selection => (this.ActiveWorkbook?.activeSheet as Worksheet)?.selection;

		public Range Union(Range Arg1, Range Arg2, object Arg3, object Arg4, object Arg5, object Arg6, object Arg7,
			object Arg8, object Arg9, object Arg10, object Arg11, object Arg12, object Arg13, object Arg14, object Arg15,
			object Arg16, object Arg17, object Arg18, object Arg19, object Arg20, object Arg21, object Arg22, object Arg23,
			object Arg24, object Arg25, object Arg26, object Arg27, object Arg28, object Arg29, object Arg30)
		{
			var areas = new List<System.Drawing.Rectangle>(Arg1.areas);
			foreach (object arg in new object[] { Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13,
				Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 })
				if (arg is Range range)
					areas.AddRange(range.areas);
			return new Range(Arg1.Worksheet, areas);
		}

		internal void RaiseSelectionChange(Worksheet sheet, Range target)
		{
			this.SheetSelectionChange?.Invoke(sheet, target);
			this.commandBars.RaiseOnUpdate();
		}

		internal void RaiseSheetActivate(object sheet)
		{
			this.SheetActivate?.Invoke(sheet);
			this.commandBars.RaiseOnUpdate();
		}

		internal void RaiseWindowResize(Window window)
		{
			this.WindowResize?.Invoke(window.Workbook, window);
			this.commandBars.RaiseOnUpdate();
		}

		/// <summary>Makes the window the active one, or none when null, as the user switching windows does.</summary>
		internal void ActivateWindow(Window window)
		{
			Window old = this.activeWindow;
			if (old == window)
				return;
			if (old != null)
				this.WindowDeactivate?.Invoke(old.Workbook, old);
			this.activeWindow = window;
			if (window != null)
				this.WindowActivate?.Invoke(window.Workbook, window);
			this.commandBars.RaiseOnUpdate();
		}
	}

	public class Application : _Application
	{
		public Application(string version = "16.0", int build = 0) : base(version, build)
		{
		}
	}
}

namespace Microsoft.Office.Core
{
	public delegate void _CommandBarsEvents_OnUpdateEventHandler();

	public enum MsoAppLanguageID
	{
		msoLanguageIDInstall = 1,
		msoLanguageIDUI = 2,
		msoLanguageIDHelp = 3
	}

	/// <summary>Stand-in for Office's command bars: only the OnUpdate event that Excel raises as its UI changes.</summary>
	public class CommandBars
	{
		public event _CommandBarsEvents_OnUpdateEventHandler OnUpdate;

		public void RaiseOnUpdate()
		{
			this.OnUpdate?.Invoke();
		}
	}

	/// <summary>Stand-in for Office's language settings, read from the installed culture.</summary>
	public class LanguageSettings
	{
		public int get_LanguageID(MsoAppLanguageID id)
		{
			// The requested kind is ignored: install, UI and help all give the installed UI
			// culture, while Office reports each separately.
			return CultureInfo.InstalledUICulture.LCID;
		}
	}
}
