// Stand-in for Microsoft.Reporting.WebForms (ReportViewer, LocalReport, ReportDataSource): only the members the
// barcode label page uses. Render("PDF") lays each row of the first data source out as a label: a Code 128 barcode
// of the row's first column and one "column: value" line per column (the .rdlc layout itself is not read).
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportViewer : WebControl
    {
        readonly LocalReport localReport = new LocalReport();
        public LocalReport LocalReport { get { return localReport; } }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource> { }

    public class LocalReport
    {
        readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        public bool EnableExternalImages { get; set; }
        public string ReportPath { get; set; }
        public ReportDataSourceCollection DataSources { get { return dataSources; } }
        public bool IsReadyForRendering { get { return dataSources.Count > 0; } }
        /// <summary>
        /// Refresh does nothing in this stub, while the real LocalReport reprocesses the report
        /// with its current data sources and parameters.
        /// </summary>
        public void Refresh() { }

        public byte[] Render(string format)
        {
            // Any format other than PDF throws here, whereas the real LocalReport also renders
            // other formats, such as Excel, Word and Image.
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only PDF is rendered: " + format);
            DataTable table = (DataTable)dataSources[0].Value;
            const int perPage = 10, labelW = 270, labelH = 150;
            var pages = new System.Collections.Generic.List<string>();
            for (int start = 0; start < Math.Max(1, table.Rows.Count); start += perPage)
            {
                var sb = new StringBuilder();
                for (int i = start; i < Math.Min(start + perPage, table.Rows.Count); i++)
                {
                    int x = 20 + (i - start) % 2 * (labelW + 10), y = 822 - (i - start) / 2 * (labelH + 10);
                    DataRow row = table.Rows[i];
                    sb.AppendFormat(CultureInfo.InvariantCulture, "0.5 w {0} {1} {2} {3} re S\n", x, y - labelH, labelW, labelH);
                    bool[] bars = new ZXing.OneD.Code128Writer().encode(Ascii(row[0].ToString()));
                    double module = Math.Min(1.5, (labelW - 20.0) / bars.Length);
                    for (int b = 0; b < bars.Length; b++)
                        if (bars[b]) sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.###} {1} {2:0.###} 40 re f\n", x + 10 + b * module, y - 50, module);
                    for (int c = 0; c < table.Columns.Count; c++)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 9 Tf {0} {1} Td ({2}) Tj ET\n", x + 10, y - 64 - c * 12,
                            Escape(table.Columns[c].ColumnName + ": " + row[c]));
                }
                pages.Add(sb.ToString());
            }
            return WritePdf(pages);
        }

        static string Ascii(string s)
        {
            var sb = new StringBuilder();
            foreach (char ch in s) sb.Append(ch >= 32 && ch < 127 ? ch : '?');
            return sb.ToString();
        }

        static string Escape(string s)
        {
            return Ascii(s).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

        static byte[] WritePdf(System.Collections.Generic.List<string> pages)
        {
            var objects = new System.Collections.Generic.List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            var kids = new StringBuilder();
            for (int p = 0; p < pages.Count; p++) kids.AppendFormat("{0} 0 R ", 4 + p * 2);
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < pages.Count; p++)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + p * 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(pages[p]) + " >>\nstream\n" + pages[p] + "endstream");
            }
            var ms = new MemoryStream();
            var offsets = new long[objects.Count];
            Action<string> write = s => { byte[] b = Encoding.ASCII.GetBytes(s); ms.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets[i] = ms.Position;
                write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = ms.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) write(o.ToString("0000000000") + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return ms.ToArray();
        }
    }
}
