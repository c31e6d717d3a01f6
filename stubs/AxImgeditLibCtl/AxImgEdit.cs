// Stand-in for the Imaging Edit ActiveX control (no COM here): a plain WinForms
// control with the few members the correction forms use. It shows one image
// file (only the first page of a multi-page TIFF is shown and saved), fitted to
// the control or zoomed to a rectangle dragged with the left button, turns it
// by 90 degrees and saves it back in the file's own format. Files are read and
// written only through System.IO, so MONO_IOMAP=all can map Windows-style
// paths, and the file is never left open or locked.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace AxImgeditLibCtl
{
    public delegate void _DImgEditEvents_MouseUpEventHandler(object sender, _DImgEditEvents_MouseUpEvent e);

    public class _DImgEditEvents_MouseUpEvent
    {
        /// <summary>Button released: 1 left, 2 right, 4 middle.</summary>
        public short button;

        public _DImgEditEvents_MouseUpEvent(short button)
        {
            this.button = button;
        }
    }

    public class AxImgEdit : Control, ISupportInitialize
    {
        private string image = "";
        private Bitmap page;             // page shown, null when none
        private MemoryStream pageData;   // GDI+ wants the source stream alive as long as the bitmap
        private ImageFormat pageFormat;  // format of the file, kept for Save
        private RectangleF view;         // part of the page shown, in page pixels; empty = whole page
        private Rectangle selection;     // selection rectangle, in control pixels; empty = none
        private Point dragStart;
        private bool dragging;

        public AxImgEdit()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event _DImgEditEvents_MouseUpEventHandler MouseUpEvent;

        /// <summary>Path of the file to show; "" or null shows nothing.</summary>
        public string Image
        {
            get => image;
            set
            {
                image = value ?? "";
                if (image.Length == 0)
                    ClearDisplay();
            }
        }

        /// <summary>Kept only so that designer code can assign it.</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>Loads the file named by Image as it is now on disk and shows it whole;
        /// a missing or empty file shows nothing.</summary>
        public void Display()
        {
            ClearDisplay();
            if (image.Length == 0 || !File.Exists(image))
                return;
            byte[] bytes = File.ReadAllBytes(image);
            if (bytes.Length == 0)
                return;
            pageData = new MemoryStream(bytes);
            page = new Bitmap(pageData);
            pageFormat = page.RawFormat;
        }

        public void ClearDisplay()
        {
            FreePage();
            dragging = false;
            FitTo(0);
        }

        /// <summary>Shows the whole page fitted in the control, aspect ratio kept (option 0, the only one used).</summary>
        public void FitTo(int option)
        {
            view = RectangleF.Empty;
            selection = Rectangle.Empty;
            Invalidate();
        }

        public void RotateRight() => Rotate(true);

        public void RotateLeft() => Rotate(false);

        /// <summary>Writes the page shown back to the file named by Image, in the format it was read in.
        /// (Under Mono, libgdiplus writes TIFF as uncompressed 24-bit RGB at 72 dpi.)</summary>
        public void Save()
        {
            if (page == null || image.Length == 0)
                return;
            using (var data = new MemoryStream())
            {
                page.Save(data, pageFormat);
                File.WriteAllBytes(image, data.ToArray());
            }
        }

        /// <summary>Shows the part of the page under the selection rectangle, enlarged to fill the control.</summary>
        public void ZoomToSelection()
        {
            if (page == null || selection.Width < 2 || selection.Height < 2)
                return;
            RectangleF shown = ShownPart();
            RectangleF target = FitInControl(shown.Size);
            if (target.Width <= 0 || target.Height <= 0)
                return;
            float scale = shown.Width / target.Width;
            var zoom = new RectangleF(
                shown.X + (selection.X - target.X) * scale,
                shown.Y + (selection.Y - target.Y) * scale,
                selection.Width * scale,
                selection.Height * scale);
            zoom.Intersect(shown);
            if (zoom.Width < 1 || zoom.Height < 1)
                return;
            view = zoom;
            selection = Rectangle.Empty;
            Invalidate();
        }

        /// <summary>Sets the selection rectangle, in control pixels; all zeros removes it.</summary>
        public void DrawSelectionRect(int left, int top, int width, int height)
        {
            SetSelection(new Rectangle(left, top, width, height));
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (page != null)
            {
                RectangleF shown = ShownPart();
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                e.Graphics.DrawImage(page, FitInControl(shown.Size), shown, GraphicsUnit.Pixel);
            }
            if (selection.Width > 0 && selection.Height > 0)
            {
                using (var dashes = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                {
                    e.Graphics.DrawRectangle(Pens.White, selection);
                    e.Graphics.DrawRectangle(dashes, selection);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || page == null)
                return;
            dragging = true;
            dragStart = e.Location;
            SetSelection(Rectangle.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                DragTo(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragging && e.Button == MouseButtons.Left)
            {
                DragTo(e.Location);
                dragging = false;
            }
            base.OnMouseUp(e);
            short button = e.Button == MouseButtons.Left ? (short)1
                : e.Button == MouseButtons.Right ? (short)2
                : e.Button == MouseButtons.Middle ? (short)4 : (short)0;
            MouseUpEvent?.Invoke(this, new _DImgEditEvents_MouseUpEvent(button));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                FreePage();
            base.Dispose(disposing);
        }

        // Draws the page turned into a new bitmap: libgdiplus's RotateFlip corrupts
        // or crashes on a bitmap that has already been painted.
        private void Rotate(bool clockwise)
        {
            if (page == null)
                return;
            var turned = new Bitmap(page.Height, page.Width, PixelFormat.Format24bppRgb);
            if (page.HorizontalResolution > 0 && page.VerticalResolution > 0)
                turned.SetResolution(page.VerticalResolution, page.HorizontalResolution);
            using (Graphics g = Graphics.FromImage(turned))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.TranslateTransform(clockwise ? page.Height : 0, clockwise ? 0 : page.Width);
                g.RotateTransform(clockwise ? 90 : 270);
                g.DrawImage(page, 0, 0, page.Width, page.Height);
            }
            FreePage();
            page = turned;
            FitTo(0);
        }

        private void FreePage()
        {
            page?.Dispose();
            pageData?.Dispose();
            page = null;
            pageData = null;
        }

        private void DragTo(Point point)
        {
            SetSelection(Rectangle.FromLTRB(
                Math.Min(dragStart.X, point.X), Math.Min(dragStart.Y, point.Y),
                Math.Max(dragStart.X, point.X), Math.Max(dragStart.Y, point.Y)));
        }

        private void SetSelection(Rectangle rect)
        {
            Invalidate(Rectangle.Inflate(selection, 2, 2));
            selection = rect;
            Invalidate(Rectangle.Inflate(selection, 2, 2));
        }

        private RectangleF ShownPart()
        {
            return view.IsEmpty ? new RectangleF(0, 0, page.Width, page.Height) : view;
        }

        private RectangleF FitInControl(SizeF size)
        {
            Rectangle area = ClientRectangle;
            float scale = Math.Min(area.Width / size.Width, area.Height / size.Height);
            float width = size.Width * scale;
            float height = size.Height * scale;
            return new RectangleF(area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
        }
    }
}
