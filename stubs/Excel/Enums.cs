// Stand-in for Excel's object model (the host): the enumerations the add-in names.
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Only the members the add-in uses; Excel's enumerations have many more.
	/// </summary>
	public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

	public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }

	public enum XlMousePointer { xlDefault = -4143, xlWait = 2 }

	public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135 }

	public enum XlCellType { xlCellTypeComments = -4144 }

	public enum XlPasteType { xlPasteComments = -4144 }

	public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }

	public enum XlWBATemplate { xlWBATWorksheet = -4167 }

	public enum XlHAlign { xlHAlignCenter = -4108 }

	public enum XlVAlign { xlVAlignCenter = -4108 }
}
