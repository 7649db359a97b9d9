// Stand-in for Excel's object model (the host): ranges of one or more rectangular areas, their
// A1 addresses, cells, comments, copy and paste of comments.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	public class Range
	{
		private enum Kind { Cells, Columns, Rows }

		/// <summary>Each area as X = first column, Y = first row, Width = columns, Height = rows.</summary>
		internal readonly Rectangle[] areas;
		private readonly Kind kind;

		internal Range(Worksheet sheet, IEnumerable<Rectangle> areas) : this(sheet, areas, Kind.Cells)
		{
		}

		private Range(Worksheet sheet, IEnumerable<Rectangle> areas, Kind kind)
		{
			this.Worksheet = sheet;
			this.areas = areas.ToArray();
			this.kind = kind;
		}

		public Worksheet Worksheet { get; }
		private Rectangle First => this.areas[0];
		private IEnumerable<Point> Points => this.areas.SelectMany(a =>
			Enumerable.Range(a.Y, a.Height).SelectMany(r => Enumerable.Range(a.X, a.Width).Select(c => new Point(c, r))));
		private Cell TopCell(bool create) => this.Worksheet.CellAt(this.First.Location, create);

		public int Count => this.kind == Kind.Columns ? this.First.Width
			: this.kind == Kind.Rows ? this.First.Height : this.areas.Sum(a => a.Width * a.Height);

		/// <summary>A cell relative to the first area, or with Columns and Rows the column or row at that index.</summary>
		public object this[object RowIndex, object ColumnIndex]
		{
			get
			{
				int index = Convert.ToInt32(RowIndex);
				Rectangle a = this.First;
				if (this.kind == Kind.Columns)
					return new Range(this.Worksheet, new[] { new Rectangle(a.X + index - 1, a.Y, 1, a.Height) });
				if (this.kind == Kind.Rows)
					return new Range(this.Worksheet, new[] { new Rectangle(a.X, a.Y + index - 1, a.Width, 1) });
				return new Range(this.Worksheet, new[] { new Rectangle(a.X + Convert.ToInt32(ColumnIndex) - 1, a.Y + index - 1, 1, 1) });
			}
		}

		public Range Cells => new Range(this.Worksheet, this.areas);
		public Range Columns => new Range(this.Worksheet, this.areas, Kind.Columns);
		public Range Rows => new Range(this.Worksheet, this.areas, Kind.Rows);
		public Areas Areas => new Areas(this.areas.Select(a => new Range(this.Worksheet, new[] { a })).ToList());
		public Font Font => new Font(this);

		public object Value
		{
			// Gives only the top-left cell's value, while Excel returns a two-dimensional array
			// for a range of several cells.
			get { return this.TopCell(false)?.Value; }
			set { this.ForEachCell(c => c.Value = value); }
		}

		public object Value2
		{
			get { return this.Value; }
			set { this.Value = value; }
		}

		/// <summary>A formula is a value that starts with "="; it is kept, not evaluated.</summary>
		public object Formula
		{
			get { return this.Value; }
			set { this.Value = value; }
		}

		public object HasFormula => this.Value is string s && s.StartsWith("=");
		/// <summary>
		/// The value as a plain string, unlike Excel, which returns the cell's displayed,
		/// number-formatted text.
		/// </summary>
		public object Text => Convert.ToString(this.Value);

		public object HorizontalAlignment
		{
			get { return this.TopCell(false)?.HorizontalAlignment; }
			set { this.ForEachCell(c => c.HorizontalAlignment = value); }
		}

		public object VerticalAlignment
		{
			get { return this.TopCell(false)?.VerticalAlignment; }
			set { this.ForEachCell(c => c.VerticalAlignment = value); }
		}

		/// <summary>The comment of the range's top-left cell, or null.</summary>
		public Comment Comment => this.TopCell(false)?.Comment;

		public Comment AddComment(object Text)
		{
			var comment = new Comment(new Range(this.Worksheet, new[] { new Rectangle(this.First.Location, new Size(1, 1)) }),
				Text is System.Reflection.Missing ? string.Empty : (string)Text);
			this.TopCell(true).Comment = comment;
			return comment;
		}

		/// <summary>The cells of this range that hold a comment; throws when there are none, as Excel does.</summary>
		public Range SpecialCells(XlCellType Type, object Value)
		{
			var found = this.Worksheet.cells.Where(c => c.Value.Comment != null && this.areas.Any(a => a.Contains(c.Key)))
				.OrderBy(c => c.Key.Y).ThenBy(c => c.Key.X).Select(c => new Rectangle(c.Key, new Size(1, 1))).ToList();
			if (found.Count == 0)
				throw new COMException("No cells were found.");
			return new Range(this.Worksheet, found);
		}

		public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
		{
			// RowAbsolute, ColumnAbsolute and ReferenceStyle are ignored: the address is always
			// absolute A1, as in $B$2:$C$3, while Excel gives relative parts or R1C1 when asked.
			string address = string.Join(",", this.areas.Select(a => a.Width == 1 && a.Height == 1 ? CellName(a.Location)
				: CellName(a.Location) + ":" + CellName(new Point(a.Right - 1, a.Bottom - 1))));
			if (External is bool external && external)
				address = "[" + this.Worksheet.Parent.Name + "]" + this.Worksheet.Name + "!" + address;
			return address;
		}

		public object Select()
		{
			this.Worksheet.selection = this;
			_Application app = this.Worksheet.Parent.app;
			if (app.ActiveSheet == this.Worksheet)
				app.RaiseSelectionChange(this.Worksheet, this);
			return true;
		}

		public object Copy(object Destination)
		{
			// Destination is ignored: the range is only remembered for PasteSpecial, while Excel
			// copies straight into a given destination.
			this.Worksheet.Parent.app.CopyBuffer = this;
			return true;
		}

		/// <summary>Pastes the copied cells' comments, the copied block repeated over every cell of this range.</summary>
		public object PasteSpecial(XlPasteType Paste, XlPasteSpecialOperation Operation, object SkipBlanks, object Transpose)
		{
			Range source = this.Worksheet.Parent.app.CopyBuffer;
			Rectangle from = source.First;
			foreach (Rectangle area in this.areas)
				foreach (Point p in new Range(this.Worksheet, new[] { area }).Points.ToList())
				{
					var at = new Point(from.X + (p.X - area.X) % from.Width, from.Y + (p.Y - area.Y) % from.Height);
					Comment comment = source.Worksheet.CellAt(at, false)?.Comment;
					if (comment == null)
						continue;
					var target = new Range(this.Worksheet, new[] { new Rectangle(p, new Size(1, 1)) });
					(target.Comment ?? target.AddComment(string.Empty)).Text(comment.Text(System.Reflection.Missing.Value, null, null), null, null);
				}
			return true;
		}

		/// <summary>Fits the width or height to the contents; there is no renderer, so nothing changes.</summary>
		public object AutoFit()
		{
			return true;
		}

		internal void ForEachCell(Action<Cell> action)
		{
			foreach (Point p in this.Points)
				action(this.Worksheet.CellAt(p, true));
		}

		internal static string CellName(Point p)
		{
			string column = string.Empty;
			for (int c = p.X; c > 0; c = (c - 1) / 26)
				column = (char)('A' + (c - 1) % 26) + column;
			return "$" + column + "$" + p.Y;
		}

		internal static List<Rectangle> ParseAddress(string address)
		{
			var areas = new List<Rectangle>();
			foreach (string part in address.Replace("$", string.Empty).Split(','))
			{
				Point[] corners = part.Split(':').Select(ParseCell).ToArray();
				Point a = corners[0], b = corners[corners.Length - 1];
				areas.Add(Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X) + 1, Math.Max(a.Y, b.Y) + 1));
			}
			return areas;
		}

		private static Point ParseCell(string cell)
		{
			int i = 0, column = 0;
			for (cell = cell.Trim().ToUpperInvariant(); i < cell.Length && char.IsLetter(cell[i]); i++)
				column = column * 26 + cell[i] - 'A' + 1;
			if (column == 0 || i == cell.Length)
				throw new COMException("Bad cell reference " + cell);
			return new Point(column, int.Parse(cell.Substring(i)));
		}
	}

	public class Areas
	{
		private readonly List<Range> items;

		internal Areas(List<Range> items)
		{
			this.items = items;
		}

		public int Count => this.items.Count;
		public Range this[int index] => this.items[index - 1];
	}

	public class Font
	{
		private readonly Range range;

		internal Font(Range range)
		{
			this.range = range;
		}

		public object Bold
		{
			get { return this.range.Worksheet.CellAt(this.range.areas[0].Location, false)?.Bold ?? false; }
			set { this.range.ForEachCell(c => c.Bold = (bool)value); }
		}
	}
}
