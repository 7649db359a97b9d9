// Stand-in for Excel's object model (the host): workbooks, their sheets and their windows.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
	public class Workbooks
	{
		private readonly _Application app;
		internal readonly List<Workbook> books = new List<Workbook>();
		private int made;

		internal Workbooks(_Application app)
		{
			this.app = app;
		}

		public int Count => this.books.Count;

		public Workbook this[object index] => index is string name
			? this.books.Find(b => b.Name == name) ?? throw new ArgumentException("No workbook " + name)
			: this.books[Convert.ToInt32(index) - 1];

		/// <summary>Makes a workbook with one worksheet and activates its window.</summary>
		public Workbook Add(object Template)
		{
			this.made++;
			var book = new Workbook(this.app, "Book" + this.made, 0x10000 + this.made);
			this.books.Add(book);
			this.app.ActivateWindow(book.Window);
			return book;
		}

		internal void Close(Workbook book)
		{
			if (this.app.ActiveWindow == book.Window)
			{
				Window next = this.books.Count > 1 ? this.books.Find(b => b != book).Window : null;
				this.app.ActivateWindow(next);
			}
			this.books.Remove(book);
		}
	}

	public class Workbook
	{
		internal readonly _Application app;
		internal object activeSheet;
		private readonly Sheets sheets;

		internal Workbook(_Application app, string name, int hwnd)
		{
			this.app = app;
			this.Name = name;
			this.sheets = new Sheets(this);
			this.activeSheet = this.sheets.Add();
			this.Window = new Window(this, hwnd);
		}

		public string Name { get; }
		public string FullName => this.Name;
		public Sheets Worksheets => this.sheets;
		public Charts Charts => new Charts(this);
		public Window Window { get; }

		public void Close()
		{
			// Just removes the workbook; this stub keeps no unsaved state, while Excel asks to
			// save unsaved changes.
			this.app.Workbooks.Close(this);
		}
	}

	public class Sheets
	{
		private readonly Workbook book;
		private readonly List<Worksheet> sheets = new List<Worksheet>();

		internal Sheets(Workbook book)
		{
			this.book = book;
		}

		public int Count => this.sheets.Count;

		public object this[object index] => index is string name
			? this.sheets.Find(s => s.Name == name) ?? throw new ArgumentException("No sheet " + name)
			: this.sheets[Convert.ToInt32(index) - 1];

		/// <summary>Adds a worksheet at the end; Excel names it after the count.</summary>
		public Worksheet Add()
		{
			// Excel inserts a sheet before the active one when no position is given; this stub
			// always appends it.
			var sheet = new Worksheet(this.book, "Sheet" + (this.sheets.Count + 1));
			this.sheets.Add(sheet);
			return sheet;
		}
	}

	/// <summary>Chart sheets. Add makes one and activates it, as Excel does; a chart sheet has no cells or comments.</summary>
	public class Charts
	{
		private readonly Workbook book;

		internal Charts(Workbook book)
		{
			this.book = book;
		}

		public Chart Add()
		{
			var chart = new Chart();
			this.book.activeSheet = chart;
			this.book.app.RaiseSheetActivate(chart);
			return chart;
		}
	}

	public class Chart
	{
	}

	public class Window
	{
		private XlWindowState windowState = XlWindowState.xlNormal;

		internal Window(Workbook book, int hwnd)
		{
			this.Workbook = book;
			this.Hwnd = hwnd;
		}

		internal Workbook Workbook { get; }
		public int Hwnd { get; }
		public object ActiveSheet => this.Workbook.activeSheet;

		public XlWindowState WindowState
		{
			get { return this.windowState; }
			set
			{
				this.windowState = value;
				this.Workbook.app.RaiseWindowResize(this);
			}
		}

		public void Activate()
		{
			this.Workbook.app.ActivateWindow(this);
		}
	}
}
