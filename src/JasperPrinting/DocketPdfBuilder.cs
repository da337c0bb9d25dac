// The Jasper report engine that filled the docket templates can't be had here: this stand-in renders a plain
// docket with PDFsharp instead, whatever the template, into AppDataPath/JasperFiles.
using GenLib.Utils;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WeighbridgeModule.Model;
using WeighbridgeModule.ViewModel;

namespace WeighbridgeModule.JasperPrinting
{
    /// <summary>
    /// Renders a ticket's docket as a one-page PDF: a title followed by a two-column list of
    /// labelled rows. The jasperFilename argument only appears in the log line.
    /// </summary>
    static class DocketPdfBuilder
    {
        private static readonly string LogSource = "DocketPdfBuilder";

        /// <summary>
        /// Writes the docket of the ticket as a PDF; returns its path, or null with the error.
        /// </summary>
        public static string CreatePdf(Session session, Ticket ticket, Customer customer, string jasperFilename, out string error)
        {
            error = null;
            string gross, tare, net;
            TicketViewModel.GetWeightQuantityText(ticket, out gross, out tare, out net);
            // The title is FIRST WEIGHT only for a weight-billed ticket whose weight out is still
            // zero. Volume and quantity tickets, and tickets already weighed out, get TAX INVOICE.
            string kind = ticket.BillingUnitType == TicketBillingType.Weight && ticket.WeightOut.IsZero ? "FIRST WEIGHT" : "TAX INVOICE";
            // Without invoice settings the tax row is labelled Tax.
            string taxName = session.InvoiceSetting != null ? session.InvoiceSetting.TaxCode : "Tax";

            // Each row is a label and a value. For Customer, the loaded customer's name is used
            // when a customer is given, otherwise the ticket's stored name, otherwise "#" and the
            // number, e.g. #1042.
            var rows = new List<string[]>
            {
                new[] { "Ticket No.", TicketViewModel.GetTicketNumberString(ticket) },
                new[] { "Date", TicketViewModel.GetTicketTimeLongString(ticket) },
                new[] { "Site", string.Format("{0} ({1})", Program.InstallationSettings.ScaleSiteName, ticket.SiteNumber) },
                new[] { "Truck", string.Format("{0} {1}", ticket.TruckNumber, ticket.TruckPlateNumber) },
                new[] { "Customer", customer != null ? customer.Name : ticket.CustomerName ?? string.Format("#{0}", ticket.CustomerNumber) },
                new[] { string.Empty, customer != null ? customer.GetFormatedAddress().Replace("\n", " ") : ticket.CustomerAddress },
                new[] { "Waste Type", ticket.WasteType },
                new[] { "Weight In", string.Format("{0:G}", ticket.WeightInTime) },
                new[] { "Weight Out", string.Format("{0:G}", ticket.WeightOutTime) },
                new[] { "Gross", gross },
                new[] { "Tare", tare },
                new[] { "Net", net },
                new[] { "Rate", string.Format("{0:c} / {1}", ticket.BillingRate, ticket.BillingUnit) },
                new[] { "Charge", string.Format("{0:c}", ticket.GrandTotalChargeExcTax) },
                new[] { taxName, string.Format("{0:c}", ticket.GrandTax) },
                new[] { "Total", string.Format("{0:c}", ticket.GrandTotalChargeIncTax) },
                new[] { "Paid", string.Format("{0:c} (cash {1:c}, card {2:c}, voucher {3:c})", ticket.PaymentAmount, ticket.CashPayment, ticket.CardPayment, ticket.VoucherPayment) },
            };

            try
            {
                // The resolver is global to PDFsharp and set once per process. After that, every
                // font is served by FontResolver below.
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new FontResolver();

                string folder = Path.Combine(Program.AppDataPath, "JasperFiles");
                Directory.CreateDirectory(folder);
                // The file is named by ticket number, so a later docket of the same ticket
                // overwrites the earlier file.
                string pdfFilename = Path.Combine(folder, string.Format("Docket_{0}.pdf", ticket.TicketNumber));

                using (var document = new PdfDocument())
                {
                    document.Info.Title = string.Format("{0} {1}", kind, ticket.TicketNumber);
                    PdfPage page = document.AddPage();
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    {
                        var titleFont = new XFont(FontResolver.Family, 16, XFontStyleEx.Bold);
                        var font = new XFont(FontResolver.Family, 11, XFontStyleEx.Regular);
                        // Positions are in points from the top-left. The title sits at 50 and the
                        // rows run from 80 down in steps of 18, so the 17 rows end at 368. Labels
                        // are at x 50 and values at x 160, with no wrapping or paging.
                        double y = 50;
                        gfx.DrawString(kind, titleFont, XBrushes.Black, 50, y);
                        y += 30;
                        foreach (string[] row in rows)
                        {
                            gfx.DrawString(row[0], font, XBrushes.Black, 50, y);
                            gfx.DrawString(row[1] ?? string.Empty, font, XBrushes.Black, 160, y);
                            y += 18;
                        }
                    }
                    document.Save(pdfFilename);
                }

                Logger.Info(LogSource, string.Format("Docket of ticket {0} ({1}) written to \"{2}\".", ticket.TicketNumber, jasperFilename, pdfFilename));
                return pdfFilename;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing font or an unwritable folder, is logged and
                // returned through error instead of being thrown.
                error = string.Format("Failed to create the docket: {0}", ex.Message);
                Logger.Error(LogSource, error);
                return null;
            }
        }

        /// <summary>
        /// Serves the docket's font from the system's font folders.
        /// </summary>
        private class FontResolver : IFontResolver
        {
            /// <summary>
            /// The name only has to match between the XFont calls and this resolver, because
            /// ResolveTypeface ignores the family it is given.
            /// </summary>
            public const string Family = "Docket";

            private static readonly string[] Folders = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" };

            /// <summary>
            /// Maps any family to one of two face names, so an italic request gets the upright
            /// face.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(isBold ? "Bold" : "Regular");
            }

            public byte[] GetFont(string faceName)
            {
                // Folders are searched in order and recursively. Within each folder the DejaVu
                // file is looked for before the Arial one.
                string[] files = faceName == "Bold" ? new[] { "DejaVuSans-Bold.ttf", "arialbd.ttf" } : new[] { "DejaVuSans.ttf", "arial.ttf" };
                // First throws when no folder holds any of the files, and CreatePdf's catch turns
                // that into its error.
                return File.ReadAllBytes(Folders.Where(Directory.Exists)
                    .SelectMany(folder => files.SelectMany(file => Directory.EnumerateFiles(folder, file, SearchOption.AllDirectories)))
                    .First());
            }
        }
    }
}
