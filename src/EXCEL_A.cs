/*
 * Builds three worksheets in an EPPlus package: a one-page cover, a one-page explainer with three
 * GDI+ diagrams, and a multi-page list with one bordered block per policy. Each public method adds
 * its own sheet to the package it is given, so sheet tabs appear in the order the methods are
 * called. Cover and list content comes from the static MyDoc data (MakeLepo, Pitems, Hitems,
 * PLists) and from Validation and PrintMath. Each diagram is drawn into a Bitmap, embedded with
 * AddPicture, and only then disposed. Sheet names are fixed, so calling a method twice on the same
 * package would repeat a sheet name.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;

namespace VisualSeiho2
{
    /// <summary>
    /// Holds no fields, so each method depends only on the package argument and the static data it
    /// reads.
    /// </summary>
    class EXCEL_A
    {
        /// <summary>
        /// Adds the cover sheet, prints it on one A4 page, and overlays a generated bar graphic
        /// below the title block.
        /// </summary>
        public void Hyosi(ExcelPackage package)
        {
            ExcelWorksheet ws = package.Workbook.Worksheets.Add("表紙");
            ws.PrinterSettings.PaperSize = ePaperSize.A4;
            // EPPlus margin settings are decimals, so the double literals are converted.
            ws.PrinterSettings.TopMargin = Convert.ToDecimal(0.8);
            ws.PrinterSettings.BottomMargin = Convert.ToDecimal(0.8);
            ws.PrinterSettings.FooterMargin = Convert.ToDecimal(0.8);
            ws.PrinterSettings.LeftMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.RightMargin = Convert.ToDecimal(0.4);
            ws.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            ws.DefaultRowHeight = 19.5;
            // FitToPage with width and height both 1 shrinks the whole cover onto one printed
            // page.
            ws.PrinterSettings.FitToPage = true;
            ws.PrinterSettings.FitToHeight = 1;
            ws.PrinterSettings.FitToWidth = 1;

            //列の設定
            for (int i = 1; i < 256; i++)
            {
                ws.Column(i).Width = 5.4;
            }

            //行の設定

            //1行
            ws.Row(1).Height = 19.5;
            // Row 1, columns 15 to 18, merged so the date sits right-aligned over the last four
            // grid columns.
            ExcelRange Rng = ws.Cells[1, 15, 1, 18];
            Rng.Merge = true;
            Rng.Value = MyDoc.MakeLepo.MakeDate;
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            // This date format only applies when MakeDate is stored as a date or number; a string
            // value is shown as entered.
            Rng.Style.Numberformat.Format = "yyyy年m月d日";

            //３行
            ws.Row(3).Height = 28.5;
            Rng = ws.Cells[3, 2];
            // The full-width space keeps the honorific apart from the name.
            Rng.Value = string.Format("{0}　様", MyDoc.MakeLepo.CliName);
            Rng.Style.Font.Size = 24;
            Rng.Style.Font.Bold = true;
            Rng.Style.Font.UnderLine = true;

            //7行
            ws.Row(7).Height = 40.5;
            // Rows 7 and 8 both span columns 5 to 13, so the two title boxes line up, and
            // BorderAround outlines only the outside edge of each merged range.
            Rng = ws.Cells[7, 5, 7, 13];
            Rng.Merge = true;
            Rng.Value = "生　命　保　険";
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            Rng.Style.Font.Size = 36;
            Rng.Style.Font.Bold = true;
            Rng.Style.Font.Color.SetColor(Color.White);
            Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
            Rng.Style.Fill.BackgroundColor.SetColor(Color.SteelBlue);
            Rng.Style.Border.BorderAround(ExcelBorderStyle.Thick, Color.SteelBlue);

            //8行
            ws.Row(8).Height = 40.5;
            Rng = ws.Cells[8, 5, 8, 13];
            Rng.Merge = true;
            Rng.Value = "契約内容レポート";
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            Rng.Style.Font.Size = 28;
            Rng.Style.Font.Bold = true;
            Rng.Style.Font.Color.SetColor(Color.SteelBlue);
            Rng.Style.Border.BorderAround(ExcelBorderStyle.Thick, Color.SteelBlue);

            //32行
            ws.Row(32).Height = 19.5;
            // Column 18 is the last grid column; right-aligned text in it spills leftward into the
            // empty cells, so the sender lines end at the right edge.
            Rng = ws.Cells[32, 18];
            Rng.Value = MyDoc.MakeLepo.AgName;
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            Rng.Style.Font.Size = 14;

            //33行
            ws.Row(33).Height = 19.5;
            Rng = ws.Cells[33, 18];
            Rng.Value = string.Format("{0}　{1}", MyDoc.MakeLepo.Katagaki, MyDoc.MakeLepo.ChaName);
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            Rng.Style.Font.Size = 12;

            //34行
            ws.Row(34).Height = 19.5;
            Rng = ws.Cells[34, 18];
            // A null Denwa concatenates as empty, leaving just the prefix.
            Rng.Value = "TEL " + MyDoc.MakeLepo.Denwa;
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            //35行
            ws.Row(35).Height = 19.5;
            // A thin bottom border across columns 1 to 18 draws a rule between the sender block
            // and the notes in rows 36 and 37.
            ws.Cells[35, 1, 35, 18].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

            //36行
            ws.Row(36).Height = 19.5;
            ws.Cells[36, 1].Value = "★このレポートは、お客様にお聞きしたデータをもとに一定の条件で計算した内容をグラフや表にまとめたものです。";

            //37行
            ws.Row(37).Height = 19.5;
            ws.Cells[37, 1].Value = "　また、将来の予測値は、経済情勢の変化等により変わる場合があります。";

            //画像
            // Create a new image.
            Bitmap bm = new Bitmap(343, 414);
            Graphics gr = Graphics.FromImage(bm);

            // Prepare to draw a gradient.
            GraphicsPath path = new GraphicsPath();
            Rectangle rect = new Rectangle(0, 0, 343, 414);
            path.AddRectangle(rect);
            // The path gradient runs from CenterColor at the middle of the rectangle to the single
            // surround color at its edges.
            PathGradientBrush b = new PathGradientBrush(path);

            // Set the PathGradientBrush's
            // CenterColor property.
            b.CenterColor = Color.LightGray;

            // Set the PathGradientBrush's
            // SurroundColor property.
            Color[] colors = new Color[] { Color.Gray };
            b.SurroundColors = colors;

            // Draw a rectangle.
            gr.FillRectangle(b, gr.VisibleClipBounds);

            //矩形の作成
            Rectangle r;
            //線形グラデーションブラシオブジェクトを作成
            LinearGradientBrush lgb;

            //青
            r = new Rectangle(231, 36, 92, 343);
            lgb = new LinearGradientBrush(r, Color.White, Color.FromArgb(0, 176, 240), LinearGradientMode.Horizontal);
            // The three-stop blend replaces the two end colors given to the brush, adding a middle
            // color at position 0.5.
            ColorBlend cb = new ColorBlend();
            cb.Colors = new Color[3] { Color.White, Color.FromArgb(75, 208, 255), Color.FromArgb(0, 176, 240) };
            cb.Positions = new float[3] { 0f, 0.5f, 1.0f };
            // The Positions array is kept for the next two bars; only Colors is replaced, and it
            // must keep the same count of three.
            lgb.InterpolationColors = cb;
            //塗りつぶし
            gr.FillRectangle(lgb, r);

            //緑
            r.X = 144;
            r.Y = 197;
            r.Width = 107;
            r.Height = 182;
            // The previous brush is disposed before the variable is overwritten, otherwise its
            // handle would be lost.
            lgb.Dispose();
            // The green bar spans x 144 to 251 and overlaps the blue bar's left side from x 231 to
            // 251; it is filled later, so it paints over that strip.
            lgb = new LinearGradientBrush(r, Color.White, Color.FromArgb(0, 176, 80), LinearGradientMode.Horizontal);
            cb.Colors = new Color[3] { Color.White, Color.FromArgb(45, 255, 140), Color.FromArgb(0, 176, 80) };
            lgb.InterpolationColors = cb;
            //塗りつぶし
            gr.FillRectangle(lgb, r);

            //オレンジ
            r.X = 34;
            r.Y = 290;
            r.Width = 150;
            r.Height = 89;
            lgb.Dispose();
            // The orange bar spans x 34 to 184 and overlaps the green bar from x 144 to 184, again
            // drawn on top.
            lgb = new LinearGradientBrush(r, Color.White, Color.FromArgb(228, 108, 10), LinearGradientMode.Horizontal);
            cb.Colors = new Color[3] { Color.White, Color.FromArgb(248, 157, 82), Color.FromArgb(228, 108, 10) };
            lgb.InterpolationColors = cb;
            //塗りつぶし
            gr.FillRectangle(lgb, r);

            //メモリ解放
            b.Dispose();
            path.Dispose();
            lgb.Dispose();
            gr.Dispose();

            ExcelPicture pic1;

            pic1 = ws.Drawings.AddPicture("sikaku", bm);
            //画像位置
            pic1.SetPosition(11, 0, 4, 0);
            //画像サイズ
            pic1.SetSize(343, 414);
            //メモリ解放
            bm.Dispose();

        }

        /// <summary>
        /// Adds the explainer sheet: for each of three policy types it writes a heading and bullet
        /// rows, then embeds a diagram between or after them, all on one page.
        /// </summary>
        public void Iroha(ExcelPackage package)
        {
            ExcelWorksheet ws = package.Workbook.Worksheets.Add("いろは");
            ws.PrinterSettings.PaperSize = ePaperSize.A4;
            ws.PrinterSettings.TopMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.BottomMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.FooterMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.LeftMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.RightMargin = Convert.ToDecimal(0.4);
            ws.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            // Rows given 16.5 below match this default, so those explicit settings keep the same
            // height.
            ws.DefaultRowHeight = 16.5;
            ws.PrinterSettings.FitToPage = true;
            ws.PrinterSettings.FitToHeight = 1;
            ws.PrinterSettings.FitToWidth = 1;

            //列の設定

            for (int i = 1; i < 256; i++)
            {
                ws.Column(i).Width = 5.4;
            }

            //行の設定

            //1行
            ws.Row(1).Height = 35.25;
            // Title and subtitle are merged across columns 1 to 18, the same grid width used on
            // the cover.
            ExcelRange Rng = ws.Cells[1, 1, 1, 18];
            Rng.Merge = true;
            Rng.Value = "生命保険のいろは";
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            Rng.Style.Font.Size = 30;
            Rng.Style.Font.UnderLine = true;

            //2行
            Rng = ws.Cells[2, 1, 2, 18];
            Rng.Merge = true;
            Rng.Value = "（３つの基本型）";
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            Rng.Style.Font.Size = 20;

            //4行
            ws.Row(4).Height = 16.5;
            ws.Row(5).Height = 16.5;
            Rng = ws.Cells[4, 3];
            Rng.Value = "数多くの保険会社から多種多様の保険商品が販売され、一見複雑で難しく見える生命保険も、";
            Rng.Style.Font.Size = 10;
            Rng = ws.Cells[5, 3];
            Rng.Value = "実は全て下記の3種類の単純な保険の組み合わせ（変形）からできています。";
            Rng.Style.Font.Size = 10;

            //7行
            Rng = ws.Cells[7, 1];
            Rng.Value = "①定期保険";
            Rng.Style.Font.Size = 20;

            //8行
            ws.Row(8).Height = 16.5;
            ws.Row(9).Height = 16.5;
            ws.Row(10).Height = 16.5;
            ws.Row(11).Height = 16.5;
            ws.Row(12).Height = 16.5;
            Rng = ws.Cells[8, 2];
            Rng.Value = "●期間中に亡くなった時に死亡保険金が支払われます。";
            // Bullet text uses a separate font name; the heading cells keep the sheet's default
            // font.
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //9行
            Rng = ws.Cells[9, 2];
            Rng.Value = "●満期まで生存すると返戻金はありません。いわゆる掛け捨て型の保険です。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //10行
            Rng = ws.Cells[10, 2];
            Rng.Value = "●その分保険料が割安なので、大型の保障が必要なときに適しています。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //11行
            Rng = ws.Cells[11, 2];
            Rng.Value = "●途中解約しても、解約返戻金はわずかです。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //12行
            Rng = ws.Cells[12, 2];
            Rng.Value = "(ただし、保険期間が長期のものや保険金額が逓増していくタイプの中には、解約返戻金が結構多いものもあります。)";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;

            //描画
            Font font1 = new Font("ＭＳ Ｐゴシック", 20, FontStyle.Regular);
            Font font2 = new Font("ＭＳ Ｐゴシック", 10, FontStyle.Regular);
            // sf centers a single unwrapped line within a rectangle and is used for the horizontal
            // period labels.
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.LineAlignment = System.Drawing.StringAlignment.Center;
            sf.Alignment = System.Drawing.StringAlignment.Center;
            // sf2 draws text vertically, centered in the narrow 40-wide rectangles at the left of
            // each diagram.
            StringFormat sf2 = new StringFormat(StringFormatFlags.DirectionVertical);
            sf2.LineAlignment = System.Drawing.StringAlignment.Center;
            sf2.Alignment = System.Drawing.StringAlignment.Center;

            // Left = 50 leaves room for the vertical label and arrow at the left, and Top = 40
            // leaves a band above the box for the period label and arrows.
            Bitmap bm = new Bitmap(360, 150);
            Graphics g = Graphics.FromImage(bm);

            //定期保険の図
            float Left = 50;
            float Top = 40;
            // With Left 50 and Top 40 the curve runs from (50,140) to (350,140) with controls
            // (200,135) and (300,120), so it bulges upward mostly toward the right.
            PointF point1 = new PointF(Left + 300, Top + 100);
            PointF point2 = new PointF(Left, Top + 100);
            PointF point3 = new PointF(Left + 150, Top + 95);
            PointF point4 = new PointF(Left + 250, Top + 80);
            GraphicsPath graphicsPath = new GraphicsPath();
            //ベジエ曲線を追加
            graphicsPath.AddBezier(point2, point3, point4, point1);
            //点を追加
            graphicsPath.AddLine(point1, point2);
            // The fill is drawn before the rectangle so the black outline stays visible on top.
            g.FillPath(Brushes.Gold, graphicsPath);
            // 四角を描く
            g.DrawRectangle(Pens.Black, Left, Top, 300, 100);
            // 文字を描く
            string drawString = "保険期間";
            // The label occupies x 160 to 240; the arrows run outward from its edges to x 50 and x
            // 350 at y 20, so together they span the box width.
            RectangleF rectf = new RectangleF(Left + 110, Top - 40, 80, 40);
            g.DrawString(drawString, font2, Brushes.Black, rectf, sf);
            Pen pen = new Pen(Color.Black, 6);
            // Only the end cap is an arrow, so each line's arrowhead is at its second point: the
            // box edge.
            pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor; //← 終点
            // 線を描く
            g.DrawLine(pen, Left + 110, Top - 20, Left, Top - 20);
            g.DrawLine(pen, Left + 190, Top - 20, Left + 300, Top - 20);
            drawString = "保険金額";
            // With Top 40 the vertical label covers y 50 to 130; the arrows at x 20 point from y
            // 60 up to 40 and from y 120 down to 140, marking the box height.
            rectf = new RectangleF(Left - 50, Top + 10, 40, 80);
            g.DrawString(drawString, font2, Brushes.Black, rectf, sf2);
            g.DrawLine(pen, Left - 30, Top + 20, Left - 30, Top);
            g.DrawLine(pen, Left - 30, Top + 80, Left - 30, Top + 100);
            drawString = "解約返戻金";
            g.DrawString(drawString, font2, Brushes.Black, Left + 150, Top + 75);
            //メモリ解放
            g.Dispose();
            graphicsPath.Dispose();

            ExcelPicture pic1;

            // Placed at zero-based row 12, column 3, below bullet rows 8 to 12; SetSize draws the
            // 360-pixel-wide bitmap at 320 wide, so it is compressed horizontally while the height
            // stays 150.
            pic1 = ws.Drawings.AddPicture("teiki", bm);
            //画像位置
            pic1.SetPosition(12, 00, 3, 0);
            //画像サイズ
            pic1.SetSize(320, 150);
            //メモリ解放
            bm.Dispose();

            //21行
            ws.Row(21).Height = 16.5;
            ws.Row(22).Height = 16.5;
            Rng = ws.Cells[21, 2];
            Rng.Value = "★満了時に自動更新するタイプの場合、保険料は更新時の年齢によりますので更新する度に高くなります。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //22行
            Rng = ws.Cells[22, 2];
            Rng.Value = "★保険金額が逓増するタイプや逓減するタイプ、また保険金を遺族年金のように支給するタイプなどもあります。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;

            //25行
            Rng = ws.Cells[25, 1];
            Rng.Value = "②終身保険";
            Rng.Style.Font.Size = 20;

            //26行
            ws.Row(26).Height = 16.5;
            ws.Row(27).Height = 16.5;
            ws.Row(28).Height = 16.5;
            Rng = ws.Cells[26, 2];
            Rng.Value = "●保険期間が終身続きますので、解約しないかぎり必ず死亡保険金が支払われます。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //27行
            Rng = ws.Cells[27, 2];
            Rng.Value = "●将来の保険金支払いに備えて準備金を貯めていきますので、解約するとそれが解約返戻金として戻ってきます。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //28行
            Rng = ws.Cells[28, 2];
            Rng.Value = "●その分、上記の定期保険に比べて保険料は高くなります。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;

            //描画
            bm = new Bitmap(596, 120);
            g = Graphics.FromImage(bm);

            //終身保険の図

            Top = 10;
            PointF point0 = new PointF(Left, Top);
            PointF point_1 = new PointF(Left + 400, Top);
            point1 = new PointF(Left + 450, Top + 50);
            point2 = new PointF(Left + 400, Top + 100);
            PointF point5 = new PointF(Left, Top + 100);
            // 400 × 33 / 32 = 412.5 and 10 × 10 / 8 = 12.5, giving (462.5, 22.5), which lies on
            // the upper slanted edge from (450,10) to (500,60) because that edge rises one pixel
            // per pixel.
            PointF point7 = new PointF(Left + 400f * 33 / 32, Top + 10f * 10 / 8);
            point3 = new PointF(Left + 150, Top + 85);
            point4 = new PointF(Left + 300, Top + 80);
            graphicsPath = new GraphicsPath();
            //ベジエ曲線を追加
            graphicsPath.AddBezier(point5, point3, point4, point7);
            //点を追加
            graphicsPath.AddLine(point7, point1);
            graphicsPath.AddLine(point1, point2);
            graphicsPath.AddLine(point2, point5);
            g.FillPath(Brushes.Gold, graphicsPath);
            // 五角形を描く
            PointF[] P = new PointF[]{
                   point0, point_1, point1, point2, point5
                                 };
            g.DrawPolygon(Pens.Black, P);

            // 文字を描く
            drawString = "終身";
            // The label sits at (520, 50) to the right of the tip, which is why this bitmap is 596
            // wide.
            g.DrawString(drawString, font1, Brushes.Black, Left + 470, Top + 40);

            // 線を描く
            drawString = "保険金額";
            // The same amount label and arrows as the first diagram, shifted up by the smaller
            // Top: label y 20 to 100, arrows ending at y 10 and 110.
            rectf = new RectangleF(Left - 50, Top + 10, 40, 80);
            g.DrawString(drawString, font2, Brushes.Black, rectf, sf2);
            g.DrawLine(pen, Left - 30, Top + 20, Left - 30, Top);
            g.DrawLine(pen, Left - 30, Top + 80, Left - 30, Top + 100);
            drawString = "解約返戻金";
            g.DrawString(drawString, font2, Brushes.Black, Left + 300, Top + 70);
            //メモリ解放
            g.Dispose();
            graphicsPath.Dispose();

            ExcelPicture pic2;

            // Placed at zero-based row 28, column 3, below bullets 26 to 28; SetSize narrows the
            // 596-pixel bitmap to 531 pixels and keeps the height of 120.
            pic2 = ws.Drawings.AddPicture("syusin", bm);
            //画像位置
            pic2.SetPosition(28, 00, 3, 0);
            //画像サイズ
            pic2.SetSize(531, 120);
            bm.Dispose();

            //36行
            ws.Row(36).Height = 24;
            Rng = ws.Cells[36, 1];
            Rng.Value = "③養老保険";
            Rng.Style.Font.Size = 20;

            //37行
            ws.Row(37).Height = 16.5;
            ws.Row(38).Height = 16.5;
            ws.Row(39).Height = 16.5;
            ws.Row(40).Height = 16.5;
            Rng = ws.Cells[37, 2];
            Rng.Value = "●期間中に亡くなった場合は、死亡保険金が支払われます。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //38行
            Rng = ws.Cells[38, 2];
            Rng.Value = "●満期時に生存していた場合は、死亡保険金と同額の満期保険金が支払われます。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //39行
            Rng = ws.Cells[39, 2];
            Rng.Value = "●保険料が高いので大型保障には向きませんが、貯蓄性は極めて高くなります。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;
            //40行
            Rng = ws.Cells[40, 2];
            Rng.Value = "●満期になった場合、更新はできません。";
            Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
            Rng.Style.Font.Size = 10;

            //描画
            bm = new Bitmap(390, 150);
            g = Graphics.FromImage(bm);

            //養老保険の図
            Top = 40;
            point7 = new PointF(Left + 300, Top);
            point1 = new PointF(Left + 300, Top + 100);
            point2 = new PointF(Left, Top + 100);
            point5 = new PointF(Left + 130, Top + 70);
            point4 = new PointF(Left + 180, Top + 60);
            graphicsPath = new GraphicsPath();
            //ベジエ曲線を追加
            graphicsPath.AddBezier(point2, point5, point4, point7);
            //点を追加
            graphicsPath.AddLine(point1, point2);
            g.FillPath(Brushes.Gold, graphicsPath);

            // 四角を描く
            g.DrawRectangle(Pens.Black, Left, Top, 300, 100);
            // The maturity bar spans x 352 to 382, 2 pixels right of the box and as tall as it;
            // the 390-wide bitmap leaves room for it.
            rectf = new RectangleF(Left + 302, Top, 30, 100);
            g.FillRectangle(Brushes.Gold, rectf);
            // 文字を描く
            drawString = "満期保険金";
            // The bar is filled, labeled with vertical text, and then outlined, so the outline is
            // drawn on top.
            g.DrawString(drawString, font2, Brushes.Black, rectf, sf2);
            g.DrawRectangle(Pens.Black, Left + 302, Top, 30, 100);

            drawString = "保険期間";
            rectf = new RectangleF(Left + 110, Top - 40, 80, 40);
            g.DrawString(drawString, font2, Brushes.Black, rectf, sf);
            // 線を描く
            g.DrawLine(pen, Left + 110, Top - 20, Left, Top - 20);
            g.DrawLine(pen, Left + 190, Top - 20, Left + 300, Top - 20);
            drawString = "保険金額";
            rectf = new RectangleF(Left - 50, Top + 10, 40, 80);
            g.DrawString(drawString, font2, Brushes.Black, rectf, sf2);
            g.DrawLine(pen, Left - 30, Top + 20, Left - 30, Top);
            g.DrawLine(pen, Left - 30, Top + 80, Left - 30, Top + 100);
            drawString = "解約返戻金";
            g.DrawString(drawString, font2, Brushes.Black, Left + 200, Top + 60);
            //メモリ解放
            g.Dispose();
            graphicsPath.Dispose();
            // The shared arrow pen is released only here, after its last use in the third diagram.
            pen.Dispose();

            ExcelPicture pic3;

            // Placed at zero-based row 40, column 3, below bullets 37 to 40; the 390-pixel bitmap
            // is drawn 345 wide.
            pic3 = ws.Drawings.AddPicture("yoro", bm);
            //画像位置
            pic3.SetPosition(40, 0, 3, 0);
            //画像サイズ
            pic3.SetSize(345, 150);
            //メモリ解放
            bm.Dispose();
            font1.Dispose();
            font2.Dispose();
            sf.Dispose();
            sf2.Dispose();
        }

        /// <summary>
        /// Adds the policy list sheet: a title row, then one four-row block for each entry of
        /// MyDoc.Pitems, separated by thin spacer rows, printed one page wide over as many pages as
        /// needed.
        /// </summary>
        public void Itiran(ExcelPackage package)
        {
            ExcelWorksheet ws = package.Workbook.Worksheets.Add("証券一覧");
            ws.PrinterSettings.PaperSize = ePaperSize.A4;
            ws.PrinterSettings.TopMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.BottomMargin = Convert.ToDecimal(0.44);
            ws.PrinterSettings.FooterMargin = Convert.ToDecimal(0.20);
            ws.PrinterSettings.LeftMargin = Convert.ToDecimal(0.4);
            ws.PrinterSettings.RightMargin = Convert.ToDecimal(0.4);
            // Rows 1 and 2 repeat at the top of every printed page, so the title appears on each
            // page.
            ws.PrinterSettings.RepeatRows = ws.Cells["1:2"];
            ws.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            ws.Cells.Style.Font.Size = 10;
            // &P and &N are the header/footer codes for the current page and the total page count,
            // giving e.g. "2 / 5".
            ws.HeaderFooter.OddFooter.CenteredText = "" + "&P" + " / " + "&N";
            ws.PrinterSettings.FitToPage = true;
            ws.PrinterSettings.FitToWidth = 1;
            // FitToHeight 0 leaves the page count open while FitToWidth 1 keeps the nine columns
            // on one page width.
            ws.PrinterSettings.FitToHeight = 0;

            //列の設定
            for (int i = 1; i < 10; i++)
            {
                double width = 8.38;
                if (i == 1)
                {
                    width = 4.65;
                }
                switch (i)
                {
                    case 2: width = 8.65; break;
                    case 4: width = 8.65; break;
                    case 6: width = 8.65; break;
                    case 8: width = 8.65; break;
                }
                if (i == 3)
                {
                    width = 18.65;
                }
                if (i == 5)
                {
                    width = 10.4;
                }
                if (i == 7 || i == 9)
                {
                    width = 14.53;
                }
                ws.Column(i).Width = width;
            }

            //行の設定
            ws.Row(1).Height = 24;
            ExcelRange Rng = ws.Cells[1, 1, 1, 9];
            Rng.Merge = true;
            Rng.Value = "保　険　証　券　一　覧";
            Rng.Style.Font.Size = 12;
            Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
            Rng.Style.Fill.BackgroundColor.SetColor(Color.LightSeaGreen);
            // n is the 1-based number shown for the policy, and n - 1 is its position used with
            // the helper methods and PLists; p is the row last written, starting at the 4.5-high
            // spacer row 3.
            int n = 1;
            int p = 3;
            ws.Row(p).Height = 4.5;
            foreach (PolicyItem aPol in MyDoc.Pitems)
            {
                // Each block uses rows p to p + 3 and then a spacer, five rows per policy: the
                // first block fills rows 4 to 7 with spacer 8, the second rows 9 to 12 with spacer
                // 13.
                p = p + 1;
                ws.Row(p).Height = 19.5;
                // Column 1 is merged down all four rows of the block to hold the policy number.
                Rng = ws.Cells[p, 1, p + 3, 1];
                Rng.Merge = true;
                Rng.Value = n;
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 2];
                Rng.Value = "保険会社";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 3, p, 5];
                Rng.Merge = true;
                Rng.Value = aPol.CompName;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 6];
                Rng.Value = "商品名";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 7, p, 9];
                Rng.Merge = true;
                Rng.Value = aPol.TradName;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                p = p + 1;
                ws.Row(p).Height = 19.5;
                Rng = ws.Cells[p, 2];
                Rng.Value = "契約者名";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 3, p, 5];
                Rng.Merge = true;
                Rng.Value = aPol.PlName + "　様";
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 6];
                Rng.Value = "保険期間";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 7];
                // Every per-policy lookup below uses position n - 1, so these helpers and
                // MyDoc.PLists are read at the same position as the current Pitems entry.
                Rng.Value = Validation.GetMankiStr(n - 1);
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 8];
                Rng.Value = "払込期間";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 9];
                Rng.Value = Validation.GetSumiStr(n - 1);
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                p = p + 1;
                ws.Row(p).Height = 19.5;
                // Columns 2 and 3 are merged over this row and the next, so the next row only
                // writes columns 4 to 9.
                Rng = ws.Cells[p, 2, p + 1, 2];
                Rng.Merge = true;
                Rng.Value = "被保険者";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 3, p + 1, 3];
                Rng.Merge = true;
                // The insured name comes from Hitems at the index stored on the policy, not from
                // the loop position.
                Rng.Value = MyDoc.Hitems[aPol.HiIndex].HihoName + "　様";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 4];
                Rng.Value = "契約日"; ;
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 5];
                Rng.Value = aPol.Keibi;
                // The g and e codes show the date with a Japanese era name and era year.
                Rng.Style.Numberformat.Format = "ge.m.d";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 6];
                Rng.Value = "保険金額";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 7];
                int k = PrintMath.FiastAmount(n - 1);
                // Only positive amounts are written; zero or a negative value leaves the cell
                // empty apart from its format and border. With k = 1500 the cell shows "1,500万円".
                if (k > 0)
                {
                    Rng.Value = k;
                }
                Rng.Style.Numberformat.Format = "#,#万円";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 8];
                Rng.Value = "払込方法";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 9];
                Rng.Value = Validation.HraiStr(MyDoc.PLists[n - 1].Harai);
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                p = p + 1;
                ws.Row(p).Height = 19.5;
                Rng = ws.Cells[p, 4];
                Rng.Value = "契約年齢";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 5];
                Rng.Value = Validation.GetKeiAge(n - 1);
                // Displays the age with a prefix and suffix, e.g. 35 shows as "満35歳".
                Rng.Style.Numberformat.Format = "満#歳";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 6];
                Rng.Value = "入院日額";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 7];
                // k is reused for the daily amount with the same positive-only rule; 5000 shows as
                // "5,000円".
                k = PrintMath.FiastNuin(n - 1);
                if (k > 0)
                {
                    Rng.Value = k;
                }
                Rng.Style.Numberformat.Format = "#,#円";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 8];
                Rng.Value = "保険料";
                Rng.Style.Font.Name = "ＭＳ Ｐ明朝";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                Rng = ws.Cells[p, 9];
                // The premium is a double and follows the same rule: it is written only when
                // greater than zero.
                double P = PrintMath.FiastP(n - 1);
                if (P > 0)
                {
                    Rng.Value = P;
                }
                Rng.Style.Numberformat.Format = "#,#円";
                Rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                Rng.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                // n advances to the next policy number and p moves to the spacer row under the
                // block; the next iteration starts one row below it.
                n = n + 1;
                p = p + 1;
                ws.Row(p).Height = 4.5;
            }
        }
    }
}
