/*
 * Plays a user of Excel for the tests. The constructor sets the add-in's first-start flag in the
 * registry, builds an Excel application with a few values, a formula and comments on A2, B3 and
 * B4, then connects and starts the add-in. Accessors reach the pane's private controls by
 * reflection, and Click and Call drive those controls. Answer runs an action while a timer records
 * and answers every modal form it opens. Shown and the help log are static, shared by all tests
 * and reset by each new Host, so test parallelization is turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.xlCommentsManager;
using AddinExpress.XL;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Plays Excel as the example does: a workbook with cells and three comments, the add-in
	/// connected and started, modal forms answered as a user would.
	/// </summary>
	internal sealed class Host : IDisposable
	{
		internal const string Ribbon = "IXNENEX-TOOLBOX.RIBBON.COMMENTSMANAGER";
		internal const string CommandBarButton = "03a34522-1c78-417f-8df0-5573e3887a67";
		internal const string MenuButton = "2689b81a-d67d-43fa-b846-f51af177a8b9";
		/// <summary>
		/// Each line holds the arguments of one help request, written by the script that the static
		/// constructor sets up; HelpOpened reads it back.
		/// </summary>
		internal static readonly string HelpLog = Path.Combine(Path.GetTempPath(), "xlcm-help.txt");
		internal static readonly List<string> Shown = new List<string>();

		public readonly Excel.Application Excel;
		public readonly AddinModule Module;

		/// <summary>
		/// Writes a shell script that appends its arguments to HelpLog, makes it executable and
		/// names it in MONO_HELP_VIEWER, so help that the add-in opens is written to the log
		/// instead of shown.
		/// </summary>
		static Host()
		{
			string viewer = Path.Combine(Path.GetTempPath(), "xlcm-help.sh");
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" >> " + HelpLog + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
		}

		public Host(string version = "16.0", bool firstStart = false)
		{
			// FirstStart is written before the add-in connects; 1 makes startup show the About
			// form and the first-start help page, as LoadsIntoExcel checks.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Consts.ADXRegistryKey + @"\Settings"))
				key.SetValue("FirstStart", firstStart ? 1 : 0, RegistryValueKind.DWord);
			// Clearing the log and Shown keeps one test's help requests and dialogs out of the
			// next test's asserts.
			File.Delete(HelpLog);
			Shown.Clear();
			this.Excel = new Excel.Application(version);
			this.Cell("A1").Value = "Item";
			this.Cell("A2").Value = "Apples";
			this.Cell("B3").Value = 4;
			this.Cell("B4").Formula = "=B3*2";
			this.Cell("A2").AddComment("Picked in May");
			this.Cell("B3").AddComment("Price per kilo");
			this.Cell("B4").AddComment("Twice the price");
			this.Module = new AddinModule();
			this.Module.OnConnection(this.Excel);
			// Startup opens its forms modally, the trial form and on first start the About form,
			// so it runs inside Answer, which closes each of them with OK.
			Answer(DialogResult.OK, this.Module.OnStartupComplete);
		}

		/// <summary>What the help viewer was started with; it runs apart, so this waits for it.</summary>
		public static string HelpOpened()
		{
			// Polls every 50 ms for up to 100 tries, about five seconds; if the file never
			// appears, ReadAllText throws FileNotFoundException.
			for (int i = 0; i < 100 && !File.Exists(HelpLog); i++)
				System.Threading.Thread.Sleep(50);
			return File.ReadAllText(HelpLog).Trim();
		}

		public Excel.Worksheet Sheet => (Excel.Worksheet)this.Excel.ActiveSheet;
		/// <summary>
		/// A1 style gives absolute addresses such as "$B$3", which the tests compare against.
		/// </summary>
		public string Selection => ((Excel.Range)this.Excel.Selection).get_Address(null, null, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, null, null);
		public ADXExcelTaskPanesCollectionItem PaneItem => Field<ADXExcelTaskPanesCollectionItem>(this.Module, "adxCommentsManagerTaskPane");
		public CommentsManagerTaskPane Pane => (CommentsManagerTaskPane)this.PaneItem.TaskPaneInstance;
		public MainControls Controls => this.Pane.mainControls;
		public DevExpress.XtraTreeList.TreeList Tree => this.Get<DevExpress.XtraTreeList.TreeList>("CommentsTree");
		public DevExpress.XtraEditors.MemoEdit Editor => this.Get<DevExpress.XtraEditors.MemoEdit>("tEdit");
		public IEnumerable<object> Nodes(string field) => this.Tree.Nodes.Select(n => n.GetValue(field));
		/// <summary>
		/// Joins the count label and its caption, giving texts such as "3 comments are on the
		/// current sheet".
		/// </summary>
		public string Count => this.Get<Label>("lTreeCounts").Text + " " + this.Get<Label>("lTreeCaption").Text;

		public Excel.Range Cell(string address) => this.Sheet.get_Range(address, null);
		public string Comment(string address) => this.Cell(address).Comment?.Text(Missing.Value, null, null);
		public T Get<T>(string field) => Field<T>(this.Controls, field);
		public void Click(string item) => this.Get<DevExpress.XtraBars.BarItem>(item).PerformClick();

		/// <summary>Clicks the ribbon button and answers the trial form with OK.</summary>
		public CommentsManagerTaskPane Open()
		{
			Answer(DialogResult.OK, () => this.Module.ClickRibbonControl(Ribbon));
			return this.Pane;
		}

		public static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

		/// <summary>
		/// Picks the private overload by the runtime types of args, so a null argument throws
		/// before the lookup, and an exception thrown by the method comes back wrapped in
		/// TargetInvocationException.
		/// </summary>
		public static object Call(object obj, string name, params object[] args) => obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance,
			null, args.Select(a => a.GetType()).ToArray(), null).Invoke(obj, args);

		public static void Answer(DialogResult result, Action action) => Answer(form => form.DialogResult = result, action);

		/// <summary>Runs the action; each modal form it opens is noted and answered by the user's act.</summary>
		public static void Answer(Action<Form> act, Action action)
		{
			// A Windows Forms timer ticks through the message loop, so while action is blocked in
			// a modal ShowDialog, whose loop keeps pumping, the tick still runs every 50 ms and
			// finds the dialog.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				// ToList copies the forms first, so act may close them while the loop runs.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
				{
					Shown.Add(form.Text);
					act(form);
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Forms opened after the action returns are not answered here.
				timer.Dispose();
			}
		}

		public void Dispose()
		{
			foreach (ADXExcelTaskPane pane in this.PaneItem.TaskPaneInstances)
				pane.Dispose();
			this.Module.OnDisconnection();
			this.Module.Dispose();
		}
	}
}
