/*
 * Drives each user-facing job of the add-in end to end against a fresh Host. Each test opens the
 * pane through the ribbon and works through toolbar items and through editor and tree handlers
 * called by reflection. It then checks the comments, cells and dialogs that result. The licence
 * component shown here always refuses, so each start and each pane button click shows the trial
 * form, which the tests answer with OK and count through Host.Shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.AddIns.xlCommentsManager;
using AddinExpress.MSO;
using DevExpress.LookAndFeel;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
	/// <summary>One test a job, each driven as Excel and its user drive the add-in.</summary>
	public class JobTests
	{
		private const string Trial = "IxneNex.com Comments Manager for Microsoft Excel";

		[Fact]
		public void RegistersAndUnregisters()
		{
			// Registration writes this key under the current user's Office add-ins; LoadBehavior 3
			// makes Excel load the add-in at startup, and unregistering removes the whole key.
			const string key = @"Software\Microsoft\Office\Excel\Addins\xlCommentsManager.AddinModule";
			AddinModule.AddinRegister(typeof(AddinModule));
			using (RegistryKey addin = Registry.CurrentUser.OpenSubKey(key))
			{
				Assert.Equal(3, addin.GetValue("LoadBehavior"));
				Assert.Equal("Comments Manager for Microsoft Excel", addin.GetValue("FriendlyName"));
			}
			AddinModule.AddinUnregister(typeof(AddinModule));
			Assert.Null(Registry.CurrentUser.OpenSubKey(key));
		}

		[Fact]
		public void LoadsIntoExcel()
		{
			using (var host = new Host(firstStart: true))
			{
				// With FirstStart set, startup shows the About form before the trial form and
				// opens the first-start help page; the thread culture then matches Excel's UI
				// language id.
				Assert.Equal(new[] { "About " + Trial, Trial }, Host.Shown);
				Assert.Contains("help.chm::/first-start.html", Host.HelpOpened());
				Assert.Equal(host.Excel.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI),
					System.Threading.Thread.CurrentThread.CurrentCulture.LCID);
			}
			// A second start without the flag shows only the trial form; this Host's constructor
			// cleared Shown.
			using (var host = new Host())
				Assert.Equal(new[] { Trial }, Host.Shown);
		}

		[Fact]
		public void ButtonsOpenAndClosePane()
		{
			using (var host = new Host())
			{
				Assert.True(host.Open().Visible);
				// The command bar button closes the open pane and the menu button opens it again;
				// each of the three clicks shows the trial form, so together with startup Shown
				// holds four titles.
				Host.Answer(DialogResult.OK, () => host.Module.ClickCommandBarControl(Host.CommandBarButton));
				Assert.False(host.Pane.Visible);
				Host.Answer(DialogResult.OK, () => host.Module.ClickCommandBarControl(Host.MenuButton));
				Assert.True(host.Pane.Visible);
				Assert.Equal(Enumerable.Repeat(Trial, 4), Host.Shown);
			}
		}

		[Fact]
		public void ButtonsFollowExcel()
		{
			using (var host = new Host())
			{
				// Distinct collapses the three buttons' Enabled flags, so a one-element array
				// means that all of them agree.
				Func<bool[]> enabled = () => new[] { "rbCommentsManager", "cbCommentsManager", "mbCommentsManager" }
					.Select(n => Host.Field<ADXOfficeControl>(host.Module, n).Enabled).Distinct().ToArray();
				host.Excel.ActiveWindow.WindowState = Excel.XlWindowState.xlMinimized;
				Assert.Equal(new[] { false }, enabled());
				// No form is answered here, so this click on the disabled button must show no
				// trial form and create no pane.
				host.Module.ClickRibbonControl(Host.Ribbon);
				Assert.Null(host.Pane);
				host.Excel.ActiveWindow.WindowState = Excel.XlWindowState.xlNormal;
				Assert.Equal(new[] { true }, enabled());
				// Closing the only workbook disables the buttons, and adding a new one enables
				// them again.
				host.Excel.ActiveWorkbook.Close();
				Assert.Equal(new[] { false }, enabled());
				host.Excel.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
				Assert.Equal(new[] { true }, enabled());
			}
		}

		[Fact]
		public void PaneListsSheetComments()
		{
			using (var host = new Host())
			{
				host.Open();
				// Nodes come in row-then-column order, with absolute addresses.
				Assert.Equal(new object[] { "Picked in May", "Price per kilo", "Twice the price" }, host.Nodes("Comment"));
				Assert.Equal(new object[] { "$A$2", "$B$3", "$B$4" }, host.Nodes("Cell"));
				Assert.Equal("3 comments are on the current sheet", host.Count);
				// Adding a comment raises no event; the tree catches up on the command bars'
				// update because the count changed, and A1 sorts first.
				host.Cell("A1").AddComment("Header");
				host.Excel.CommandBars.RaiseOnUpdate();
				Assert.Equal(new object[] { "$A$1", "$A$2", "$B$3", "$B$4" }, host.Nodes("Cell"));
				// The new chart becomes the active sheet, which has no comments, so the count
				// drops to 0.
				host.Excel.ActiveWorkbook.Charts.Add();
				Assert.Equal("0 comments are on the current sheet", host.Count);
			}
		}

		[Fact]
		public void SelectingCellShowsItsComment()
		{
			using (var host = new Host())
			{
				host.Open();
				// A commented cell loads its text into the editor and focuses its node; a cell
				// without a comment hides the editor and clears the focus.
				host.Cell("B3").Select();
				Assert.Equal("Price per kilo", host.Editor.Text);
				Assert.True(host.Editor.Visible);
				Assert.Equal("$B$3", host.Tree.FocusedNode.GetValue("Cell"));
				host.Cell("C9").Select();
				Assert.False(host.Editor.Visible);
				Assert.Null(host.Tree.FocusedNode);
			}
		}

		[Fact]
		public void EditorWritesComment()
		{
			using (var host = new Host())
			{
				host.Open();
				// The editor saves in three ways: leaving it, Ctrl+Enter and the Save button; C9
				// starts without a comment, so the first save creates one.
				host.Cell("C9").Select();
				host.Editor.Text = "Call back";
				Host.Call(host.Editor, "OnLeave", EventArgs.Empty);
				Assert.Equal("Call back", host.Comment("C9"));
				host.Editor.Text = "Call" + Environment.NewLine + "back";
				Host.Call(host.Editor, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Return));
				// The stored text has \n between its lines.
				Assert.Equal("Call\nback", host.Comment("C9"));
				host.Editor.Text = "Done";
				host.Click("tbSave");
				Assert.Equal("Done", host.Comment("C9"));
			}
		}

		[Fact]
		public void ClickingNodeSelectsItsCell()
		{
			using (var host = new Host())
			{
				host.Open();
				// Scans pixel rows 0 to 399 at x = 5 for the first one that hit-tests to the third
				// node, then presses the left button there.
				int y = Enumerable.Range(0, 400).First(i => host.Tree.CalcHitInfo(new Point(5, i)).Node == host.Tree.Nodes[2]);
				Host.Call(host.Tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
				Assert.Equal("$B$4", host.Selection);
				Assert.Equal("Twice the price", host.Editor.Text);
			}
		}

		[Fact]
		public void DeletesFocusedComment()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("B3").Select();
				// The focused comment is deleted both from the toolbar and with the Delete key on
				// the tree; with one comment left, the label turns singular.
				host.Click("tbDelete");
				Assert.Null(host.Comment("B3"));
				Assert.Equal("2 comments are on the current sheet", host.Count);
				host.Cell("A2").Select();
				Host.Call(host.Tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
				Assert.Null(host.Comment("A2"));
				Assert.Equal(new object[] { "$B$4" }, host.Nodes("Cell"));
				Assert.Equal("1 comment is on the current sheet", host.Count);
			}
		}

		[Fact]
		public void CopiesAndPastesComment()
		{
			using (var host = new Host())
			{
				host.Open();
				// Text put on the clipboard first is still there after the copy and paste, so the
				// copied comment is held by the add-in and not on the system clipboard.
				Clipboard.SetText("user text");
				host.Cell("A2").Select();
				host.Click("tbCopy");
				Assert.True(host.Get<DevExpress.XtraBars.BarItem>("tbPaste").Enabled);
				host.Cell("D1:E2").Select();
				// Pasting over D1:E2 gives each of the four cells the copied comment.
				host.Click("tbPaste");
				Assert.All(new[] { "D1", "E1", "D2", "E2" }, a => Assert.Equal("Picked in May", host.Comment(a)));
				Assert.Equal("user text", Clipboard.GetText());
			}
		}

		[Fact]
		public void CommentToCell()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("A2").Select();
				// Add appends the comment to the cell value with no separator.
				host.Click("tbAddToCell");
				Assert.Equal("ApplesPicked in May", host.Cell("A2").Value);
				host.Cell("A1:B4").Select();
				// Replace over A1:B4 writes the comments into A2 and B3, while B4 keeps its
				// formula despite its comment and A1, which has none, keeps its value.
				host.Click("tbReplaceToCell");
				Assert.Equal("Picked in May", host.Cell("A2").Value);
				Assert.Equal("Price per kilo", host.Cell("B3").Value);
				Assert.Equal("=B3*2", host.Cell("B4").Value);
				Assert.Equal("Item", host.Cell("A1").Value);
			}
		}

		[Fact]
		public void CellToComment()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("A1:A2").Select();
				// A1 had no comment and gets one holding its value; A2's value is appended to its
				// comment on a new line, and the tree node shows the new text.
				host.Click("tbAddToComment");
				Assert.Equal("Item", host.Comment("A1"));
				Assert.Equal("Picked in May\nApples", host.Comment("A2"));
				Assert.Equal("Picked in May\nApples", host.Tree.FindNodeByFieldValue("Cell", "$A$2").GetValue("Comment"));
			}
		}

		[Fact]
		public void InsertsPictureIntoComment()
		{
			// A 40 by 30 pixel bitmap in the temp folder is the picture to insert.
			string file = Path.Combine(Path.GetTempPath(), "xlcm-picture.png");
			using (var image = new Bitmap(40, 30))
				image.Save(file);
			using (var host = new Host())
			{
				host.Open();
				host.Cell("C9").Select();
				Host.Answer(form =>
				{
					// The dialog is answered by typing the path into its first empty ComboBox of
					// exactly that type, derived types skipped, and clicking its accept button.
					form.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == string.Empty).Text = file;
					((Button)form.AcceptButton).PerformClick();
				}, () => host.Click("tbInsertPicture"));
				Excel.Shape shape = host.Cell("C9").Comment.Shape;
				Assert.Equal(file, shape.Fill.Picture);
				// The comment shape takes the picture's pixel size, and the comment text becomes a
				// single space.
				Assert.Equal(new SizeF(40, 30), new SizeF(shape.Width, shape.Height));
				Assert.Equal(" ", host.Comment("C9"));
			}
		}

		[Fact]
		public void InsertsAuthorDateAndTime()
		{
			using (var host = new Host())
			{
				host.Open();
				host.Cell("A2").Select();
				// With the caret at the end, each insertion appends, and author, date and time
				// each land on a new line.
				host.Editor.SelectionStart = host.Editor.Text.Length;
				host.Click("tbInsertAuthor");
				host.Click("tbInsertDate");
				host.Click("tbInsertTime");
				string[] lines = host.Comment("A2").Split('\n');
				Assert.Equal(new[] { "Picked in May", host.Excel.UserName, DateTime.Now.ToShortDateString() }, lines.Take(3));
				// Only the length of the time is compared, since the clock may pass a minute
				// between the click and the assert.
				Assert.Equal(DateTime.Now.ToShortTimeString().Length, lines[3].Length);
			}
		}

		[Fact]
		public void PreviousAndNextMoveThroughComments()
		{
			using (var host = new Host())
			{
				host.Open();
				// The selection starts on A1, so Next goes to A2, the first comment in row order,
				// then to B3, and Previous returns to A2.
				host.Click("tbNext");
				Assert.Equal("$A$2", host.Selection);
				host.Click("tbNext");
				Assert.Equal("$B$3", host.Selection);
				host.Click("tbPrevious");
				Assert.Equal("$A$2", host.Selection);
			}
		}

		[Fact]
		public void ExportsCommentsToNewWorkbook()
		{
			using (var host = new Host())
			{
				host.Open();
				// Export opens a new workbook, Book2, with a bold header row and one row per
				// comment: row 2 for A2, row 4 for B4.
				Host.Call(host.Get<DevExpress.XtraEditors.SimpleButton>("bExport"), "OnClick", EventArgs.Empty);
				Assert.Equal("Book2", host.Excel.ActiveWorkbook.Name);
				Assert.Equal(new object[] { "Cell address", "Comment text", "$A$2", "Picked in May", "$B$4", "Twice the price" },
					new[] { "A1", "B1", "A2", "B2", "A4", "B4" }.Select(a => host.Cell(a).Value));
				Assert.Equal(true, host.Cell("A1").Font.Bold);
				// Each exported address links back to its cell in Book1, with the address as its
				// screen tip; three comments give three links.
				Excel.Hyperlink link = host.Sheet.Hyperlinks[1];
				Assert.Equal(new object[] { "$A$2", "[Book1]Sheet1!$A$2", "$A$2" },
					new[] { link.Anchor.get_Address(null, null, Excel.XlReferenceStyle.xlA1, null, null), link.SubAddress, link.ScreenTip });
				Assert.Equal(3, host.Sheet.Hyperlinks.Count);
				// Calculation and screen updating are back to normal after the export.
				Assert.Equal(Excel.XlCalculation.xlCalculationAutomatic, host.Excel.Calculation);
				Assert.True(host.Excel.ScreenUpdating);
			}
		}

		[Fact]
		public void DraggedNodeCarriesTextAndHtml()
		{
			using (var host = new Host())
			{
				host.Open();
				// The drag data holds the comment both as plain text and as an HTML fragment
				// between its start and end markers.
				var data = (DataObject)Host.Call(host.Controls, "CreateDataFormats", "Price per kilo");
				Assert.Equal("Price per kilo", data.GetData(DataFormats.StringFormat));
				Assert.Contains("<!--StartFragment-->Price per kilo<!--EndFragment-->", (string)data.GetData(DataFormats.Html));
			}
		}

		[Fact]
		public void TemplateButtons()
		{
			using (var host = new Host())
			{
				host.Open();
				var template = host.Get<AddinExpress.AddIns.Templates.TaskPaneTemplate>("MainTemplate");
				Func<string, Button> button = name => (Button)template.Controls.Find(name, true)[0];
				// About opens the About form, and Help passes the product help file to the viewer
				// script.
				Host.Answer(DialogResult.OK, button("bAbout").PerformClick);
				Assert.Equal("About " + Trial, Host.Shown.Last());
				button("bHelp").PerformClick();
				Assert.Equal(Consts.ProductHelpFilePath, Host.HelpOpened());
				// No URL opener runs under Mono here, so Process.Start refuses the mail and page links.
				Assert.Contains("AdxSupportClick", Assert.Throws<System.ComponentModel.Win32Exception>(button("bSupport").PerformClick).StackTrace);
				var logo = (LinkLabel)template.Controls.Find("lLogo", true)[0];
				// Host.Call invokes by reflection, so the logo handler's exception arrives wrapped
				// in TargetInvocationException.
				Assert.Contains("AdxLogoClick", Assert.Throws<System.Reflection.TargetInvocationException>(
					() => Host.Call(logo, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(logo.Links[0]))).InnerException.StackTrace);
				// Activation fails with the licence component shown here, so the Activate button
				// stays visible.
				button("bActivate").PerformClick();
				Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, template.ShowActivateButton);
			}
		}

		[Fact]
		public void ColourSchemePicksSkinAndFrame()
		{
			// Excel 14.0 starts on the blue scheme; the frame colour is read from the top-left
			// pixel of the frame's corner image.
			using (var host = new Host("14.0"))
			{
				host.Open();
				var frame = host.Get<CommentPicture>("commentPicture");
				Func<Color> frameColour = () => ((Bitmap)Host.Field<PictureBox>(frame, "picTopLeft").Image).GetPixel(0, 0);
				Assert.Equal("Ixnenex_Blue1", UserLookAndFeel.Default.SkinName);
				Assert.Same(ResourcesManager.SkinBmpBlue, ResourcesManager.GetSkinBmp());
				Assert.Equal(Color.FromArgb(101, 145, 191).ToArgb(), frameColour().ToArgb());
				// Setting the scheme to black changes the skin, the skin bitmap, the frame colour
				// and the toolbar's back colour at once.
				host.Module.OfficeColorScheme = OfficeColorScheme.Black;
				Assert.Equal("Ixnenex_Black1", UserLookAndFeel.Default.SkinName);
				Assert.Same(ResourcesManager.SkinBmpBlack, ResourcesManager.GetSkinBmp());
				Assert.Equal(Color.FromArgb(123, 123, 123).ToArgb(), frameColour().ToArgb());
				Assert.Equal(Color.FromArgb(123, 123, 123), host.Get<Control>("standaloneBarDockControl").BackColor);
			}
		}

		[Fact]
		public void PaneKeepsMinimumWidthAndExpiredTrialDisablesIt()
		{
			using (var host = new Host())
			{
				CommentsManagerTaskPane pane = host.Open();
				int width = pane.Width;
				// The pane cannot shrink below the width it opened with, but it can grow.
				pane.Width = width - 100;
				Assert.Equal(width, pane.Width);
				pane.Width = width + 100;
				Assert.Equal(width + 100, pane.Width);
				// With no trial days left the inner panel is disabled, and the trial form was the
				// last dialog shown.
				Assert.False(host.Get<AddinExpress.AddIns.Templates.TaskPaneTemplate>("MainTemplate").InnerPanel.Enabled);
				Assert.Equal(Trial, Host.Shown.Last());
			}
		}

		[Fact]
		public void ShutdownSavesLog()
		{
			string log = Path.Combine(Consts.ProductDirectory, "adxlog.txt");
			File.Delete(log);
			using (var host = new Host())
				host.Module.OnBeginShutdown();
			Assert.Contains("AddinModule.DisposeAddinComponents", File.ReadAllText(log));
			Assert.Null(ResourcesManager.SkinBmpBlue);
		}
	}
}
