/*
 * Keeps what the add-in reads of the running Excel in one static adxExcelApplication, which
 * Initialize fills from the host's version, name, build, process bitness and UI language. It also
 * offers small range and sheet helpers. RangeByAddressLocal reads the stored Excel application, so
 * Initialize must run first; before that, the lookup fails inside its try block and returns null.
 */
using System;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace AddinExpress.AddIns.Common.XL
{
	/// <summary>Excel major versions the add-in knows; each value is the major version.</summary>
	public enum ExcelVersion
	{
		UnknownVersion = 0,
		Excel12 = 12,
		Excel14 = 14,
		Excel15 = 15,
		Excel16 = 16
	}

	/// <summary>What the add-in reads of the running Excel.</summary>
	public class adxExcelApplication
	{
		public Excel._Application excelApp;
		public ExcelVersion appVersion;
		public string ProductVersion;
		public string ProductName;
		public string ProductServicePack;
		public bool Is64bit;
		public CultureInfo excelCulture;
		public CultureInfo EnglishCulture = new CultureInfo("en-US");
	}

	public static class adxExcelUtils
	{
		public static adxExcelApplication Application;

		public static void Initialize(Excel._Application app)
		{
			// The major version is the part before the first dot, so "16.0" gives 16. A part that
			// is not a number makes int.Parse throw out of Initialize, and Application is left
			// unchanged.
			int major = int.Parse(app.Version.Split('.')[0], CultureInfo.InvariantCulture);
			// A major version not listed in ExcelVersion, say 17, is stored as UnknownVersion
			// rather than cast to an undefined value.
			Application = new adxExcelApplication
			{
				excelApp = app,
				appVersion = Enum.IsDefined(typeof(ExcelVersion), major) ? (ExcelVersion)major : ExcelVersion.UnknownVersion,
				ProductVersion = app.Version,
				ProductName = app.Name,
				ProductServicePack = app.Build.ToString(CultureInfo.InvariantCulture),
				Is64bit = Environment.Is64BitProcess,
				excelCulture = new CultureInfo(app.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI))
			};
		}
	}

	public static class adxRangeUtils
	{
		/// <summary>
		/// The range at an address of the active sheet ("$B$3") or of a named workbook and sheet
		/// ("[Book1]Sheet1!$B$3"); null when it can't be resolved.
		/// </summary>
		public static Excel.Range RangeByAddressLocal(string address)
		{
			try
			{
				Excel._Application app = adxExcelUtils.Application.excelApp;
				object sheet = app.ActiveSheet;
				int bang = address.LastIndexOf('!');
				if (bang >= 0)
				{
					// For example, "'[Book1]Sheet 1'!$B$3" gives the prefix "[Book1]Sheet 1", the
					// workbook "Book1", the sheet "Sheet 1" and the address "$B$3". With no
					// bracket, as in "Sheet2!A1", bookEnd is -1, so the active workbook is used
					// and the whole prefix is the sheet name.
					string prefix = address.Substring(0, bang).Trim('\'');
					int bookEnd = prefix.IndexOf(']');
					Excel.Workbook book = bookEnd > 0 ? app.Workbooks[prefix.Substring(1, bookEnd - 1)] : app.ActiveWorkbook;
					sheet = book.Worksheets[prefix.Substring(bookEnd + 1)];
					address = address.Substring(bang + 1);
				}
				// A sheet that is not a Worksheet, such as a chart sheet, becomes null here, and
				// the resulting exception ends in the catch below.
				return (sheet as Excel.Worksheet).get_Range(address, Type.Missing);
			}
			catch
			{
				return null;
			}
		}

		public static void RangeSelect(Excel.Range range)
		{
			range.Select();
		}

		public static bool IsSingleCellRange(Excel.Range range)
		{
			return range.Count == 1;
		}

		public static int ColumnsCount(Excel.Range range)
		{
			return range.Columns.Count;
		}

		public static int RowsCount(Excel.Range range)
		{
			return range.Rows.Count;
		}
	}

	public static class adxWorksheetUtils
	{
		public static bool IsWorksheet(object sheet)
		{
			return sheet is Excel.Worksheet;
		}
	}
}
