// Plays Excel's part, and no more: registers the add-in as an installer would, makes a workbook
// with a few cells and comments, loads the add-in, clicks its ribbon button and runs the message
// loop while its pane is open, then unloads the add-in.
using System.Linq;
using AddinExpress.AddIns.xlCommentsManager;
using AddinExpress.XL;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using Forms = System.Windows.Forms;

static class Program
{
	[System.STAThread]
	static void Main()
	{
		AddinModule.AddinRegister(typeof(AddinModule));
		Registry.CurrentUser.CreateSubKey(Consts.ADXRegistryKey).Close();

		var excel = new Excel.Application();
		var sheet = (Excel.Worksheet)excel.ActiveSheet;
		sheet.get_Range("A1", null).Value = "Item";
		sheet.get_Range("B1", null).Value = "Price";
		sheet.get_Range("A2", null).Value = "Apples";
		sheet.get_Range("B2", null).Value = 3;
		sheet.get_Range("A3", null).Value = "Pears";
		sheet.get_Range("B3", null).Value = 4;
		sheet.get_Range("B4", null).Formula = "=SUM(B2:B3)";
		sheet.get_Range("A2", null).AddComment("Picked in May");
		sheet.get_Range("B3", null).AddComment("Price per kilo");
		sheet.get_Range("B4", null).AddComment("Total of both");

		var module = new AddinModule();
		module.OnConnection(excel);
		module.OnStartupComplete();
		module.ClickRibbonControl("IXNENEX-TOOLBOX.RIBBON.COMMENTSMANAGER");

		ADXExcelTaskPane pane = Forms.Application.OpenForms.OfType<ADXExcelTaskPane>().FirstOrDefault(p => p.Visible);
		if (pane != null)
		{
			pane.VisibleChanged += (sender, e) => Forms.Application.ExitThread();
			Forms.Application.Run();
		}

		module.OnBeginShutdown();
		module.OnDisconnection();
	}
}
