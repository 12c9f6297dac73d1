// Part of the XtraReports stand-in (DevExpress 13.2, not served): writes the laid-out pages of a report to a PDF
// file, each page drawn (by the same drawing as the preview and printer) into a 150 dpi picture that the PDF page
// shows.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Writes report pages to PDF.</summary>
    internal static class PdfExport
    {
        private const float Dpi = 150F;

        public static void Write(ReportDocument document, string path)
        {
            using (var output = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                var offsets = new List<long>();
                void Text(string value)
                {
                    var bytes = Encoding.ASCII.GetBytes(value);
                    output.Write(bytes, 0, bytes.Length);
                }

                void BeginObject(int number)
                {
                    while (offsets.Count < number)
                    {
                        offsets.Add(0);
                    }

                    offsets[number - 1] = output.Position;
                    Text(number + " 0 obj\n");
                }

                int pages = document.Pages.Count;
                float width = document.PageSize.Width * 0.72F;
                float height = document.PageSize.Height * 0.72F;
                Text("%PDF-1.4\n");
                BeginObject(1);
                Text("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                BeginObject(2);
                var kids = new StringBuilder();
                for (int i = 0; i < pages; i++)
                {
                    kids.Append(3 + i * 3).Append(" 0 R ");
                }

                Text("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>\nendobj\n");
                for (int i = 0; i < pages; i++)
                {
                    int pageObject = 3 + i * 3;
                    byte[] jpeg;
                    // Each page becomes one JPEG picture at 150 dpi that fills the PDF page, so
                    // the file holds no text or vector drawing and nothing in it can be selected
                    // or searched, unlike the PDF export of XtraReports, which writes texts, lines
                    // and pictures as such.
                    int pixelWidth = (int)(document.PageSize.Width * Dpi / 100F);
                    int pixelHeight = (int)(document.PageSize.Height * Dpi / 100F);
                    using (var bitmap = new Bitmap(pixelWidth, pixelHeight))
                    using (var stream = new MemoryStream())
                    {
                        bitmap.SetResolution(Dpi, Dpi);
                        using (var graphics = Graphics.FromImage(bitmap))
                        {
                            graphics.Clear(Color.White);
                            PrintItem.Prepare(graphics);
                            PrintItem.DrawPage(graphics, document, i + 1);
                        }

                        bitmap.Save(stream, ImageFormat.Jpeg);
                        jpeg = stream.ToArray();
                    }

                    string size = string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##}", width, height);
                    BeginObject(pageObject);
                    Text("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + size + "] /Resources << /XObject << /Im0 " + (pageObject + 1) + " 0 R >> >> /Contents " + (pageObject + 2) + " 0 R >>\nendobj\n");
                    BeginObject(pageObject + 1);
                    Text("<< /Type /XObject /Subtype /Image /Width " + pixelWidth + " /Height " + pixelHeight + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>\nstream\n");
                    output.Write(jpeg, 0, jpeg.Length);
                    Text("\nendstream\nendobj\n");
                    string content = "q " + string.Format(CultureInfo.InvariantCulture, "{0:0.##} 0 0 {1:0.##} 0 0", width, height) + " cm /Im0 Do Q";
                    BeginObject(pageObject + 2);
                    Text("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n");
                }

                long xref = output.Position;
                Text("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var offset in offsets)
                {
                    Text(offset.ToString("0000000000", CultureInfo.InvariantCulture) + " 00000 n \n");
                }

                Text("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }
    }
}
