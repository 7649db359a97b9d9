/*
 * Loads four skin bitmaps from embedded resources and returns the one that matches the Office
 * look. That is the metro image when Excel is newer than version 14; otherwise it is the black,
 * silver or blue image chosen by the current color scheme. Initialize must run before SkinBmp is
 * used, since the fields start null, and Dispose releases all four. GetSkinPart returns the source
 * rectangle of each skin part within that bitmap, so callers can draw tree nodes and comment
 * frames from slices of one image.
 */
using System.IO;
using System.Reflection;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Common.XL;
using AddinExpress.MSO;

namespace AddinExpress.AddIns.xlCommentsManager 
{
	public static class ResourcesManager 
	{
		public static Bitmap SkinBmpBlack = null;
		public static Bitmap SkinBmpSilver = null;
		public static Bitmap SkinBmpBlue = null;
		public static Bitmap SkinBmpMetro = null;
		/// <summary>
		/// Set from the add-in module by SetOfficeColorScheme. Any scheme other than Black or
		/// Silver falls back to the blue bitmap.
		/// </summary>
		public static MSO.OfficeColorScheme CurrentScheme;
		public static bool IsMetroStyle;

		public static Bitmap SkinBmp
		{
			get
			{
				// The metro style takes precedence over the color scheme.
				if (IsMetroStyle)
					return SkinBmpMetro;
				if (CurrentScheme == MSO.OfficeColorScheme.Black)
					return SkinBmpBlack;
				if (CurrentScheme == MSO.OfficeColorScheme.Silver)
					return SkinBmpSilver;
				return SkinBmpBlue;
			}
		}

		public static void SetOfficeColorScheme()
		{
			CurrentScheme = ADXAddinModule.CurrentInstance.OfficeColorScheme;
		}

		public static void Initialize()
		{
			SetOfficeColorScheme();
			IsMetroStyle = false;
			// Versions above Excel14 use the metro image whatever the color scheme is.
			if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel14)
				IsMetroStyle = true;
			Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			string resBlack = "AddinExpress.AddIns.xlCommentsManager.resources.skin_black.png";
			string resSilver = "AddinExpress.AddIns.xlCommentsManager.resources.skin_silver.png";
			string resBlue = "AddinExpress.AddIns.xlCommentsManager.resources.skin_blue.png";
			string resMetroskin = "AddinExpress.AddIns.xlCommentsManager.resources.skin_metro.png";
			// Resource names must match the default namespace plus folder; a missing resource
			// returns null, and Bitmap then throws.
			// Each bitmap is a copy, since one made from a stream needs that stream open for its
			// lifetime.
			System.IO.Stream resStream = thisExe.GetManifestResourceStream(resBlack);
			using (System.Drawing.Bitmap resBmp = new System.Drawing.Bitmap(resStream))
				SkinBmpBlack = new System.Drawing.Bitmap(resBmp);
			if (resStream != null)
				resStream.Dispose();

			resStream = thisExe.GetManifestResourceStream(resSilver);
			using (System.Drawing.Bitmap resBmp = new System.Drawing.Bitmap(resStream))
				SkinBmpSilver = new System.Drawing.Bitmap(resBmp);
			if (resStream != null)
				resStream.Dispose();

			resStream = thisExe.GetManifestResourceStream(resBlue);
			using (System.Drawing.Bitmap resBmp = new System.Drawing.Bitmap(resStream))
				SkinBmpBlue = new System.Drawing.Bitmap(resBmp);
			if (resStream != null)
				resStream.Dispose();

			resStream = thisExe.GetManifestResourceStream(resMetroskin);
			using (System.Drawing.Bitmap resBmp = new System.Drawing.Bitmap(resStream))
				SkinBmpMetro = new System.Drawing.Bitmap(resBmp);
			if (resStream != null)
				resStream.Dispose();

			// Only the bitmap selected at this moment is made transparent; the other three keep
			// their pixels as loaded.
			SkinBmp.MakeTransparent();
		}

		/// <summary>
		/// Each field is set to null after disposal, so a second call does nothing and SkinBmp
		/// returns null until Initialize runs again.
		/// </summary>
		public static void Dispose()
		{
			if (SkinBmpBlack != null)
				SkinBmpBlack.Dispose();
			SkinBmpBlack = null;

			if (SkinBmpBlue != null)
				SkinBmpBlue.Dispose();
			SkinBmpBlue = null;

			if (SkinBmpSilver != null)
				SkinBmpSilver.Dispose();
			SkinBmpSilver = null;

			if (SkinBmpMetro != null)
				SkinBmpMetro.Dispose();
			SkinBmpMetro = null;
		}

		public static Bitmap GetSkinBmp()
		{
			return SkinBmp;
		}


		public static Rectangle GetSkinPart(SkinParts Part)
		{
			// Node parts lie in one row at y 1, each 2 pixels wide and 26 tall. Normal parts are
			// at x 1, 5 and 9, focused at 14, 18 and 22, and hovered at 26, 30 and 34.
			switch (Part)
			{
				case SkinParts.NodeLeft :
					return new Rectangle(1, 1, 2, 26);
				case SkinParts.NodeCenter :
					return new Rectangle(5, 1, 2, 26);
				case SkinParts.NodeRight :
					return new Rectangle(9, 1, 2, 26);
				// focused
				case SkinParts.FocusedNodeLeft :
					return new Rectangle(14, 1, 2, 26);
				case SkinParts.FocusedNodeCenter:
					return new Rectangle(18, 1, 2, 26);
				case SkinParts.FocusedNodeRight :
					return new Rectangle(22, 1, 2, 26);
				//overed
				case SkinParts.OveredNodeLeft:
					return new Rectangle(26, 1, 2, 26);
				case SkinParts.OveredNodeCenter:
					return new Rectangle(30, 1, 2, 26);
				case SkinParts.OveredNodeRight:
					return new Rectangle(34, 1, 2, 26);
				//comment
				case SkinParts.CommentTopLeft:
					return new Rectangle(1, 28, 6, 6);
				case SkinParts.CommentTopCenter:
					return new Rectangle(8, 28, 55, 6);
				case SkinParts.CommentTopRight:
					return new Rectangle(65, 28, 6, 6);
				case SkinParts.CommentCenterLeft:
					return new Rectangle(1, 35, 6, 5);
				case SkinParts.CommentCenterCenter:
					return new Rectangle(8, 35, 55, 5);
				case SkinParts.CommentCenterRight:
					return new Rectangle(65, 35, 6, 5);
				// The bottom row, 28 pixels tall, splits differently: a 5-pixel center at x 8 and
				// a 56-pixel right part at x 15.
				case SkinParts.CommentBottomLeft:
					return new Rectangle(1, 42, 6, 28);
				case SkinParts.CommentBottomCenter:
					return new Rectangle(8, 42, 5, 28);
				case SkinParts.CommentBottomRight:
					return new Rectangle(15, 42, 56, 28);
				// An unknown part yields an empty rectangle rather than throwing.
				default:
					return new Rectangle(0, 0, 0, 0);
			}
		}
	}
}
