/*
 * Checks the conditions and branches behind the jobs, again with a fresh Host per test. The tests
 * cover when the comment tree is rebuilt, how the editor chooses between saving and deleting, and
 * how replace and paste treat empty cells and changed sources. They also cover how a failing
 * command is logged while leaving Excel usable, when the pane refuses to open, the offsets in the
 * HTML drag format, node heights and per-window panes under Excel 16.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AddinExpress.AddIns;
using AddinExpress.AddIns.xlCommentsManager;
using DevExpress.LookAndFeel;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
	/// <summary>The rules and branches the jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void TreeIsRebuiltOnlyOnSheetWorkbookOrCountChange()
		{
			using (var host = new Host())
			{
				host.Open();
				Excel.Worksheet first = host.Sheet;
				// Changing a comment's text keeps the count at three, so the update leaves the old
				// text in the tree.
				host.Cell("A2").Comment.Text("Changed", null, null);
				host.Excel.CommandBars.RaiseOnUpdate();
				Assert.Equal("Picked in May", host.Tree.Nodes[0].GetValue("Comment"));
				// Switching to a new sheet and back rebuilds the tree with the changed text; a
				// fourth comment changes the count, so the next update rebuilds it too.
				host.Excel.ActiveWorkbook.Worksheets.Add().Activate();
				Assert.Equal("0 comments are on the current sheet", host.Count);
				first.Activate();
				Assert.Equal("Changed", host.Tree.Nodes[0].GetValue("Comment"));
				host.Cell("C1").AddComment("New");
				host.Excel.CommandBars.RaiseOnUpdate();
				Assert.Equal("4 comments are on the current sheet", host.Count);
			}
		}

		[Fact]
		public void SavingEmptyTextDeletesAndPlainEnterDoesNotSave()
		{
			using (var host = new Host())
			{
				host.Open();
				// Leaving the editor empty on C9, which has no comment, creates none; on A2 a
				// plain Enter does not save, and saving empty text deletes the comment.
				host.Cell("C9").Select();
				Host.Call(host.Editor, "OnLeave", EventArgs.Empty);
				Assert.Null(host.Cell("C9").Comment);
				host.Cell("A2").Select();
				host.Editor.Text = "Picked in June";
				Host.Call(host.Editor, "OnKeyDown", new KeyEventArgs(Keys.Return));
				Assert.Equal("Picked in May", host.Comment("A2"));
				host.Editor.Text = string.Empty;
				Host.Call(host.Editor, "OnLeave", EventArgs.Empty);
				Assert.Null(host.Cell("A2").Comment);
			}
		}

		[Fact]
		public void CellToCommentReplaceTakesCellTextAndEmptyCellDeletes()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("C5").AddComment("Old");
				host.Cell("A1:C5").Select();
				host.Click("tbReplaceToComment");
				// Over A1:C5 each cell with a value gets that value as text, 4 becoming "4"; empty
				// C5 loses its comment, and empty B2 gets none.
				Assert.Equal(new[] { "Item", "Apples", "4", null, null }, new[] { "A1", "A2", "B3", "C5", "B2" }.Select(host.Comment));
			}
		}

		[Fact]
		public void PasteWritesCopiedTextWhenSourceCommentChanged()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("A2").Select();
				host.Click("tbCopy");
				// The copy keeps the text as it was when copied, so the paste writes the old text
				// while A2 keeps its change.
				host.Cell("A2").Comment.Text("Changed", null, null);
				host.Cell("D1:D2").Select();
				host.Click("tbPaste");
				Assert.Equal(new[] { "Picked in May", "Picked in May", "Changed" }, new[] { "D1", "D2", "A2" }.Select(host.Comment));
			}
		}

		[Fact]
		public void CommentToCellWithoutCommentsIsLoggedAndRestoresExcel()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("A6:B8").Select();
				// A6:B8 holds no comments, so the command fails; the failure is logged, and screen
				// updating, the cursor and the toolbar items are restored.
				host.Click("tbAddToCell");
				string log = Path.GetTempFileName();
				Log.Save(log);
				Assert.Contains("MainControls.CopyCommentsToCell exception", File.ReadAllText(log));
				Assert.True(host.Excel.ScreenUpdating);
				Assert.Equal(Excel.XlMousePointer.xlDefault, host.Excel.Cursor);
				Assert.True(host.Get<DevExpress.XtraBars.BarItem>("tbCopyFromCell").Enabled);
			}
		}

		[Fact]
		public void PaneStaysClosedOnTrialCancelAndUnsupportedVersion()
		{
			using (var host = new Host())
			{
				// Cancelling the trial form leaves the pane unopened; under Excel 11.0 a message
				// titled with the product name appears and no pane is created.
				Host.Answer(DialogResult.Cancel, () => host.Module.ClickRibbonControl(Host.Ribbon));
				Assert.Null(host.Pane);
			}
			using (var host = new Host("11.0"))
			{
				Host.Answer(DialogResult.OK, () => host.Module.ClickRibbonControl(Host.Ribbon));
				Assert.Equal("Comments Manager for Microsoft Excel", Host.Shown.Last());
				Assert.Null(host.Pane);
			}
		}

		[Fact]
		public void HtmlFragmentOffsetsPointAtBodyAndFragment()
		{
			string html = MainControls.ConvertToHtmlFragment("Price per kilo");
			// Each offset is the number after its name in the header: StartHTML lands on the meta
			// tag, EndHTML at the end of the string, and the two fragment offsets enclose the
			// text.
			Func<string, int> offset = name => int.Parse(Regex.Match(html, name + @":\s*(\d+)").Groups[1].Value);
			Assert.StartsWith("<meta", html.Substring(offset("StartHTML")));
			Assert.Equal(html.Length, offset("EndHTML"));
			Assert.Equal("Price per kilo", html.Substring(offset("StartFragment"), offset("EndFragment") - offset("StartFragment")));
		}

		[Fact]
		public void NodeHeightFollowsLinesWithinBounds()
		{
			using (var host = new Host())
			{
				// The texts are set before the pane opens, so the tree is built with one, two and
				// five lines.
				host.Cell("A2").Comment.Text("one line", null, null);
				host.Cell("B3").Comment.Text("two\nlines", null, null);
				host.Cell("B4").Comment.Text("1\n2\n3\n4\n5", null, null);
				host.Open();
				float scale = host.Tree.CreateGraphics().DpiX / 96f;
				// A node's height is the number of pixel rows from 0 to 999 that hit-test to it.
				int[] heights = host.Tree.Nodes.Select(n => Enumerable.Range(0, 1000).Count(y => host.Tree.CalcHitInfo(new Point(5, y)).Node == n)).ToArray();
				// At 96 dpi the heights are 28, 40 and 60; at the 12-pixel step from one line to
				// two, five lines would need 76, so 60 is the cap; all of them scale with DpiX.
				Assert.Equal(new[] { 28, 40, 60 }.Select(h => Convert.ToInt32(h * scale)), heights);
			}
		}

		[Fact]
		public void Excel16UsesMetroSkinAndPaneOfItsOwnWindow()
		{
			using (var host = new Host("16.0"))
			{
				host.Open();
				Assert.Equal("Ixnenex_MetroXL", UserLookAndFeel.Default.SkinName);
				Assert.Same(ResourcesManager.SkinBmpMetro, ResourcesManager.GetSkinBmp());
				Assert.Equal(Color.White.ToArgb(), host.Get<Control>("standaloneBarDockControl").BackColor.ToArgb());
				MainControls controls = host.Controls;
				// The new workbook's window has no pane, while the first pane's tree, held in
				// controls, still lists Book1's three comments.
				host.Excel.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
				host.Cell("A1").AddComment("Other book");
				host.Cell("A1").Select();
				Assert.Null(host.Pane);
				Assert.Equal(3, Host.Field<DevExpress.XtraTreeList.TreeList>(controls, "CommentsTree").Nodes.Count);
			}
		}
	}
}
