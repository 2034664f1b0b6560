// Stand-in for HiQPdf: HtmlToPdf hands the HTML to Debian's wkhtmltopdf (stdin to stdout).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace HiQPdf
{
    public enum PdfPageOrientation { Portrait, Landscape }

    public class PdfPageSize
    {
        /// <summary>
        /// Only Letter and A4 exist here, while HiQPdf's PdfPageSize offers many more predefined
        /// sizes.
        /// </summary>
        public static readonly PdfPageSize Letter = new PdfPageSize("Letter"), A4 = new PdfPageSize("A4");
        internal readonly string Name;
        PdfPageSize(string name) { Name = name; }
    }

    /// <summary>Page margins in points.</summary>
    public class PdfMargins
    {
        internal readonly float All;
        public PdfMargins(float all) { All = all; }
    }

    public class PdfDocumentControl
    {
        internal PdfDocumentControl() { }
        public PdfPageSize PageSize { get; set; } = PdfPageSize.A4;
        public PdfPageOrientation PageOrientation { get; set; }
        public PdfMargins Margins { get; set; } = new PdfMargins(0);
    }

    public class HtmlToPdf
    {
        public PdfDocumentControl Document { get; } = new PdfDocumentControl();
        /// <summary>Width in pixels the HTML is laid out at before it is fitted to the page.</summary>
        public int BrowserWidth { get; set; } = 1200;
        /// <summary>Seconds allowed for loading the HTML.</summary>
        public int HtmlLoadedTimeout { get; set; } = 120;
        /// <summary>Seconds to wait after loading (for scripts) before converting.</summary>
        public int WaitBeforeConvert { get; set; }

        public byte[] ConvertHtmlToMemory(string html, string baseUrl)
        {
            var head = string.IsNullOrEmpty(baseUrl) ? "" : "<base href=\"" + WebUtility.HtmlEncode(baseUrl) + "\">";
            // BrowserWidth only becomes a CSS min-width on the html element here, whereas HiQPdf
            // uses it as the width of its HTML viewer.
            if (BrowserWidth > 0) head += "<style>html{min-width:" + BrowserWidth + "px}</style>";
            html = html ?? "";
            int at = html.IndexOf("<head", StringComparison.OrdinalIgnoreCase);
            at = at < 0 ? 0 : html.IndexOf('>', at) + 1;
            html = html.Insert(at, head);

            var m = (Document.Margins ?? new PdfMargins(0)).All.ToString(CultureInfo.InvariantCulture) + "pt";
            var psi = new ProcessStartInfo("wkhtmltopdf", string.Format(
                "--quiet --encoding utf-8 --page-size {0} --orientation {1} -T {2} -B {2} -L {2} -R {2} --javascript-delay {3} - -",
                (Document.PageSize ?? PdfPageSize.A4).Name, Document.PageOrientation, m, Math.Max(0, WaitBeforeConvert) * 1000))
            {
                UseShellExecute = false, CreateNoWindow = true,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            using (var pdf = new MemoryStream())
            {
                var copy = p.StandardOutput.BaseStream.CopyToAsync(pdf);
                var errors = p.StandardError.ReadToEndAsync();
                var bytes = new UTF8Encoding(false).GetBytes(html);
                using (var stdin = p.StandardInput.BaseStream) stdin.Write(bytes, 0, bytes.Length);
                if (!p.WaitForExit((Math.Max(1, HtmlLoadedTimeout) + Math.Max(0, WaitBeforeConvert)) * 1000))
                {
                    p.Kill();
                    throw new TimeoutException("wkhtmltopdf did not finish in time.");
                }
                copy.Wait();
                // wkhtmltopdf exits 1 on a missing resource yet still writes the PDF.
                if (pdf.Length == 0) throw new InvalidOperationException("wkhtmltopdf failed (exit " + p.ExitCode + "): " + errors.Result);
                return pdf.ToArray();
            }
        }
    }
}
