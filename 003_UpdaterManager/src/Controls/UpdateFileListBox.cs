/*
 * Owner-drawn list box that shows each entry of an IUpdateFileList as a 36-pixel row, with blue
 * captions "Update ID", "Type" and "Description" beside their values. Assigning UpdateFileList
 * switches on variable owner drawing and refills Items. OnDrawItem then reads each row's data back
 * from UpdateFileList by index rather than from Items. The protected OnGet helpers supply the
 * fonts, colours and offsets, each offset measured from the row's top-left corner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Controls
{
    public class UpdateFileListBox : ListBox
	{
		private IUpdateFileList updateFileList;

		public IUpdateFileList UpdateFileList
		{
			get { return updateFileList; }
			set
			{
				// OnMeasureItem is only called in variable owner-draw mode. Items is cleared
				// before the null check, so assigning null empties the box.
				DrawMode = DrawMode.OwnerDrawVariable;
				Items.Clear();
				updateFileList = value;
				if (updateFileList == null) return;
				foreach (var item in updateFileList)
				{
					Items.Add(item);
				}
			}
		}

		protected override void OnDrawItem( DrawItemEventArgs e )
		{
			if (UpdateFileList == null) return;
			// e.Index is -1 when there is no item to paint. Rows past the list's current Count are
			// skipped as well.
			if (e.Index < 0 || e.Index >= UpdateFileList.Count) return;
			// The anchor sits one pixel above the row top. For a row at top 72, left 0, the Update
			// ID value is drawn at (70, 75) and the description at (70, 91).
			var pt = new PointF(e.Bounds.Left, e.Bounds.Top - 1);
			var gr = e.Graphics;
			var updateFile = UpdateFileList[e.Index];
			e.DrawBackground();
			// Each font and brush is disposed right after its single DrawString, so no GDI objects
			// are kept between paints.
			using (var font = OnGetUpdateIdFont( FontStyle.Regular )) using (var brush = new SolidBrush( OnGetUpdateIdCaptionColor() ))
				gr.DrawString( "Update ID", font, brush, OnGetUpdateIdCaptionLocation( pt ) );
			using (var font = OnGetUpdateIdFont( FontStyle.Bold )) using (var brush = new SolidBrush( OnGetUpdateIdColor() ))
				gr.DrawString( updateFile.UpdateId, font, brush, OnGetUpdateIdLocation( pt ) );
			using (var font = OnGetTypeFont( FontStyle.Regular )) using (var brush = new SolidBrush( OnGetTypeCaptionColor() ))
				gr.DrawString( "Type", font, brush, OnGetTypeCaptionLocation( pt ) );
			using (var font = OnGetTypeFont( FontStyle.Bold )) using (var brush = new SolidBrush( OnGetTypeColor() ))
				gr.DrawString( updateFile.Type, font, brush, OnGetTypeLocation( pt ) );
			using (var font = OnGetDescriptionFont( FontStyle.Regular )) using (var brush = new SolidBrush( OnGetDescriptionCaptionColor() ))
				gr.DrawString( "Description", font, brush, OnGetDescriptionCaptionLocation( pt ) );
			using (var font = OnGetDescriptionFont( FontStyle.Italic )) using (var brush = new SolidBrush( OnGetDescriptionColor() ))
				gr.DrawString( updateFile.Description, font, brush, OnGetDescriptionLocation( pt ) );
			e.DrawFocusRectangle();
		}

		protected Color OnGetDescriptionCaptionColor()
		{
			return Color.Blue;
		}

		protected PointF OnGetDescriptionCaptionLocation( PointF point )
		{
			return new PointF( point.X + 4, point.Y + 20 );
		}


		protected Color OnGetDescriptionColor()
		{
			return SystemColors.ControlText;
		}

		protected Font OnGetDescriptionFont( FontStyle fontStyle )
		{
			return new Font( "Microsoft Sans Serif", 8.25f, fontStyle );
		}

		protected PointF OnGetDescriptionLocation( PointF point )
		{
			return new PointF( point.X + 70, point.Y + 20 );
		}

		protected Color OnGetTypeCaptionColor()
		{
			return Color.Blue;
		}

		protected PointF OnGetTypeCaptionLocation( PointF point )
		{
			return new PointF( point.X + 220, point.Y + 4 );
		}

		protected Color OnGetTypeColor()
		{
			return SystemColors.ControlText;
		}

		protected Font OnGetTypeFont( FontStyle fontStyle )
		{
			return new Font( "Microsoft Sans Serif", 8.25f, fontStyle );
		}

		protected PointF OnGetTypeLocation( PointF point )
		{
			return new PointF( point.X + 254, point.Y + 4 );
		}

		protected Color OnGetUpdateIdCaptionColor()
		{
			return Color.Blue;
		}

		protected PointF OnGetUpdateIdCaptionLocation( PointF point )
		{
			return new PointF( point.X + 13, point.Y + 4 );
		}

		protected Color OnGetUpdateIdColor()
		{
			return SystemColors.ControlText;
		}

		protected Font OnGetUpdateIdFont( FontStyle fontStyle )
		{
			return new Font( "Microsoft Sans Serif", 8.25f, fontStyle );
		}

		protected PointF OnGetUpdateIdLocation( PointF point )
		{
			return new PointF( point.X + 70, point.Y + 4 );
		}

		protected override void OnMeasureItem( MeasureItemEventArgs e )
		{
			// The fixed height fits both text lines, placed at +4 and +20 below the row's anchor.
			e.ItemHeight = 36;
		}
	}
}
