/*
 * Builds a one-page report of a record and writes it either to a PDF file or to the default
 * printer. Both outputs share ComposePage, which lays the page out in 150 dpi pixels. It renders
 * the title and header lines into a white bitmap through DrawHeader, then places the chart below
 * the height DrawHeader returned, keeping the chart's aspect ratio. ComposePage only hands each
 * bitmap and its pixel rectangle to a callback, so Save converts the pixels to PDF points and
 * Print scales them to the paper width. GetTitle and GetHeaderLines supply the same text to the
 * document metadata and to the drawn header.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using CLUCommand;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ReportControl
{
    /// <summary>
    /// 記録データのレポート(1ページ)を作成する。
    /// ページには表題、記録のヘッダー情報(シリアル番号、開始・終了日時、データ数、記録間隔、適用回路の設定)
    /// とグラフ画像を並べる。Save は PDF ファイルに、Print は標準プリンタに出力する。
    /// </summary>
    public class CLUViewerReportControl
    {
        /// <summary>
        /// PDF のページ画像の解像度 (A4, 150dpi)
        /// </summary>
        private const int PAGE_DPI = 150;
        /// <summary>
        /// An A4 sheet in pixels at PAGE_DPI: 8.27 in × 150 ≈ 1240 and 11.69 in × 150 ≈ 1754.
        /// </summary>
        private const int PAGE_WIDTH = 1240;
        private const int PAGE_HEIGHT = 1754;

        /// <summary>
        /// レポートを PDF ファイルに保存する
        /// </summary>
        /// <param name="inTitle">表題 (空文字なら既定の表題)</param>
        /// <param name="inData">記録データ</param>
        /// <param name="inChartImage">グラフ画像</param>
        /// <param name="fileName">保存先ファイル名</param>
        public void Save(string inTitle, CLUData inData, Bitmap inChartImage, string fileName)
        {
            PdfDocument document = new PdfDocument();
            // ヘッダーは画像として載せるので、記録の内容は文書情報にも残す
            document.Info.Title = GetTitle(inTitle);
            // The header lines are joined with " / " into a single line of document metadata.
            document.Info.Subject = String.Join(" / ", GetHeaderLines(inData));
            PdfPage pdfPage = document.AddPage();
            // The page size follows from the pixel size: 1240 / 150 ≈ 8.27 in wide and 1754 / 150
            // ≈ 11.69 in high, so the pixel layout maps onto the page without distortion.
            pdfPage.Width = XUnit.FromInch(PAGE_WIDTH / (double)PAGE_DPI);
            pdfPage.Height = XUnit.FromInch(PAGE_HEIGHT / (double)PAGE_DPI);
            // 1ピクセルあたりのポイント数
            double scale = 72.0 / PAGE_DPI;
            using (XGraphics xg = XGraphics.FromPdfPage(pdfPage))
            {
                ComposePage(inTitle, inData, inChartImage, (image, rect) =>
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The bitmap goes through a PNG stream because XImage is created from a
                        // stream here. The position is reset afterwards because Save leaves it at
                        // the end, where FromStream would find no data.
                        image.Save(stream, ImageFormat.Png);
                        stream.Position = 0;
                        using (XImage xImage = XImage.FromStream(stream))
                        {
                            // Pixels become points: with scale 72 / 150 = 0.48, the
                            // 1090-pixel-wide header becomes 523.2 pt.
                            xg.DrawImage(xImage, rect.X * scale, rect.Y * scale, rect.Width * scale, rect.Height * scale);
                        }
                    }
                });
            }
            document.Save(fileName);
        }

        /// <summary>
        /// レポートを標準プリンタに出力する
        /// </summary>
        /// <param name="inTitle">表題 (空文字なら既定の表題)</param>
        /// <param name="inData">記録データ</param>
        /// <param name="inChartImage">グラフ画像</param>
        public void Print(string inTitle, CLUData inData, Bitmap inChartImage)
        {
            using (PrintDocument printDocument = new PrintDocument())
            {
                printDocument.DocumentName = GetTitle(inTitle);
                printDocument.PrintPage += (sender, e) =>
                {
                    // PDF と同じページ配置を用紙の幅に合わせる
                    float scale = e.PageBounds.Width / (float)PAGE_WIDTH;
                    // PageBounds is given in hundredths of an inch. On A4 that is about 827, so
                    // scale ≈ 827 / 1240 ≈ 0.667, and the layout fills the sheet's full width.
                    ComposePage(inTitle, inData, inChartImage, (image, rect) =>
                        e.Graphics.DrawImage(image, rect.X * scale, rect.Y * scale, rect.Width * scale, rect.Height * scale));
                    // The report is always exactly one page, so printing stops after this handler.
                    e.HasMorePages = false;
                };
                printDocument.Print();
            }
        }

        /// <summary>
        /// ページ(PAGE_WIDTH × PAGE_HEIGHT ピクセル)を組み立てる。上部にヘッダー画像、その下にグラフ画像を
        /// 縦横比を保って置き、それぞれを drawImage に渡す。
        /// </summary>
        private static void ComposePage(string inTitle, CLUData inData, Bitmap inChartImage, Action<Bitmap, RectangleF> drawImage)
        {
            // The margin is half an inch (75 px), which leaves a 1090 × 1604 pixel content area.
            int margin = PAGE_DPI / 2;
            Rectangle bounds = new Rectangle(margin, margin, PAGE_WIDTH - margin * 2, PAGE_HEIGHT - margin * 2);
            // The header bitmap takes the top third of the content area (1604 / 3 = 534 px).
            // Header text drawn below that height is not kept.
            using (Bitmap header = new Bitmap(bounds.Width, bounds.Height / 3))
            {
                // The bitmap's resolution is set to 150 dpi so that point-sized fonts come out at
                // their printed size in pixels.
                header.SetResolution(PAGE_DPI, PAGE_DPI);
                float chartTop;
                using (Graphics g = Graphics.FromImage(header))
                {
                    g.Clear(Color.White);
                    // chartTop is the header's drawn height in pixels. The chart starts there
                    // rather than at the bottom of the header bitmap.
                    chartTop = DrawHeader(g, inTitle, inData);
                }
                drawImage(header, new RectangleF(bounds.Left, bounds.Top, header.Width, header.Height));

                if (inChartImage != null)
                {
                    float width = bounds.Width;
                    // Fit to width first, keeping the aspect ratio. For an 800×600 chart: width
                    // 1090 and height 817.5, which fits whenever chartTop ≤ 786.5.
                    float height = width * inChartImage.Height / inChartImage.Width;
                    // If the chart would run past the bottom, its height is capped at the
                    // remaining space and the width is derived from that, so the chart narrows
                    // rather than stretches.
                    if (height > bounds.Height - chartTop)
                    {
                        height = bounds.Height - chartTop;
                        width = height * inChartImage.Width / inChartImage.Height;
                    }
                    drawImage(inChartImage, new RectangleF(bounds.Left, bounds.Top + chartTop, width, height));
                }
            }
        }

        /// <summary>
        /// 表題を取得する
        /// </summary>
        private static string GetTitle(string inTitle)
        {
            // A null or empty title both fall back to the default title.
            return String.IsNullOrEmpty(inTitle) ? "Clamp Logger Utility レポート" : inTitle;
        }

        /// <summary>
        /// 記録のヘッダー情報を1項目1行で取得する
        /// </summary>
        private static string[] GetHeaderLines(CLUData inData)
        {
            CLUDataHeader header = inData.Header;
            DeviceSettingInformation setting = header.DeviceSetting;
            // Whether the DC case applies comes from the device kind held in CLUDeviceInfo, not
            // from anything in inData. In that case Type, PF and Freq show "---".
            bool isDC = CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11);
            return new string[] {
                "Serial No. : " + header.SerialNo,
                "Start : " + header.StartDateTime.ToString("yyyy/MM/dd HH:mm:ss"),
                "End : " + header.EndDateTime.ToString("yyyy/MM/dd HH:mm:ss"),
                "Count : " + header.DataCount.ToString(),
                "Interval(sec) : " + setting.IntervalSecond.ToString(),
                "Type : " + (isDC ? "---" : DeviceSettingInformation.TypeTStr(setting.Type)),
                "Voltage(V) : " + setting.Voltage.ToString("F1"),
                "PF : " + (isDC ? "---" : setting.PF.ToString("F2")),
                "Freq(Hz) : " + (isDC ? "---" : DeviceSettingInformation.FreqTStr(setting.Freq)),
                "LowCut : " + setting.LowCut.ToString("F1")
            };
        }

        /// <summary>
        /// 表題とヘッダー情報を描画し、描画した高さを返す
        /// </summary>
        private static float DrawHeader(Graphics g, string inTitle, CLUData inData)
        {
            float y = 0;
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            using (Font textFont = new Font(FontFamily.GenericSansSerif, 10))
            {
                g.DrawString(GetTitle(inTitle), titleFont, Brushes.Black, 0, y);
                // A gap of one extra title-line height separates the title from the header lines.
                y += titleFont.GetHeight(g) * 2;
                foreach (string line in GetHeaderLines(inData))
                {
                    g.DrawString(line, textFont, Brushes.Black, 0, y);
                    // The header lines are spaced at 1.3 times the font height.
                    y += textFont.GetHeight(g) * 1.3f;
                }
                // One blank text line is added after the last header line, before the chart.
                y += textFont.GetHeight(g);
            }
            return y;
        }
    }
}
