// Printers are devices, which can't be had here: this stand-in "prints" a docket by keeping a copy of it in a
// spool folder named after the printer, AppDataPath/Printers/<printer name>.
using GenLib.Utils;
using System;
using System.IO;

namespace WeighbridgeModule.JasperPrinting
{
    static class DocketPrinter
    {
        private static readonly string LogSource = "DocketPrinter";

        /// <summary>
        /// Prints the PDF on the printer; returns null, or the error.
        /// </summary>
        public static string Print(string pdfFilename, string printerName)
        {
            try
            {
                string spool = Path.Combine(Program.AppDataPath, "Printers", printerName);
                Directory.CreateDirectory(spool);
                File.Copy(pdfFilename, Path.Combine(spool, string.Format("{0:yyyyMMddHHmmss}_{1}", DateTime.Now, Path.GetFileName(pdfFilename))), true);
                Logger.Info(LogSource, string.Format("Printed \"{0}\" on \"{1}\".", pdfFilename, printerName));
                return null;
            }
            catch (Exception ex)
            {
                string error = string.Format("Failed to print on \"{0}\": {1}", printerName, ex.Message);
                Logger.Error(LogSource, error);
                return error;
            }
        }
    }
}
