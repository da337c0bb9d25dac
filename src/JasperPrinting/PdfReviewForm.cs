/*
 * Previews a docket PDF as an image of its first page and, on Print, hands the file to
 * DocketPrinter with the default printer from the settings. Setting PdfFilename stores the path,
 * sets the caption and renders the page, so it must be set before Print is clicked. A failed print
 * shows a warning and keeps the form open, while a successful one closes it with OK. The rendered
 * bitmap is disposed when the form closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;
using GenLib.Utils;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule.JasperPrinting
{
    /// <summary>
    /// Shows the first page of a docket; Print prints it on the default printer and returns OK, Cancel returns Cancel.
    /// </summary>
    public partial class PdfReviewForm : Form
    {
        private static readonly string LogSource = "PdfReviewForm";

        private readonly FormLogger m_formLogger = new FormLogger(LogSource);
        private string _pdfFilename;

        public PdfReviewForm()
        {
            InitializeComponent();

            labPrinter.Text = string.Format("Printer: {0}", Program.Settings.DefaultPrinter);

            m_formLogger.AttachFormLifeCycleLogging(this);
            m_formLogger.AttachButtonLogging(this);
        }

        public string PdfFilename
        {
            set
            {
                _pdfFilename = value;
                Text = string.Format("Print Preview - {0}", Path.GetFileName(value));
                pictureBox1.Image = RenderFirstPage(value);
            }
        }

        /// <summary>
        /// Renders the first page at 1.5 times its size in points (108 dpi), on white.
        /// </summary>
        private static Bitmap RenderFirstPage(string pdfFilename)
        {
            Logger.Info(LogSource, string.Format("Rendering \"{0}\"", pdfFilename));

            // The 1.5 scale turns points into pixels. For example, a 595 by 842 point A4 page
            // renders at about 892 by 1263 pixels.
            using (IDocReader doc = DocLib.Instance.GetDocReader(pdfFilename, new PageDimensions(1.5)))
            using (IPageReader page = doc.GetPageReader(0))
            {
                int width = page.GetPageWidth();
                int height = page.GetPageHeight();
                // Transparent pixels are blended onto white. The bytes come out as BGRA, which is
                // the memory layout of Format32bppArgb, so they are copied without conversion.
                byte[] bgra = page.GetImage(new NaiveTransparencyRemover(255, 255, 255));

                var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                // Copies in one block, which relies on a 32-bit bitmap's stride being width times
                // 4.
                Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
                bitmap.UnlockBits(data);
                return bitmap;
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            string error = DocketPrinter.Print(_pdfFilename, Program.Settings.DefaultPrinter);
            if (!string.IsNullOrEmpty(error))
            {
                m_formLogger.ShowMessageBox(this, error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The form owns the bitmap that RenderFirstPage made for the picture box.
            pictureBox1.Image?.Dispose();
            base.OnFormClosed(e);
        }
    }
}
