/*
 * Draws three kinds of printed pages for a life insurance contract report onto the Graphics of a
 * PrintPageEventArgs: a cover page, a fixed page explaining the three basic types of life
 * insurance, and a list of insurance policies spread over pages. Each method draws one page per
 * call and sets HasMorePages itself. Text comes from MyDoc (MakeLepo for the cover; Pitems, Hitems
 * and PLists for the list), and Validation and PrintMath turn each policy index into display
 * values. All positions are absolute page coordinates. Only the list keeps state between calls:
 * the static page counter pos, which steps forward one page per call.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace VisualSeiho2
{
    class PrintDocA
    {
        /// <summary>
        /// One-based number of the list page that the next ItiranPriDoc call prints. Page p starts
        /// at entry 10*(p-1). Because it is static, every instance shares it and it outlasts a
        /// print job, so ItiranPriDoc sets it back to 1 when the list ends.
        /// </summary>
        static int pos = 1; // 一覧印刷開始ページ（ 1ページ目 ）

        /// <summary>
        /// Draws the cover page in two passes. First the text: client name, report date, agent
        /// block, phone line, rule and notice. Then the graphics: a title box and a gradient square
        /// with three bars. It ends the job with HasMorePages = false.
        /// </summary>
        public void HyousiPriDoc(PrintPageEventArgs e) // 表紙印刷
        {
            Font Mfont = new Font("ＭＳ Ｐゴシック", 24, FontStyle.Underline);
            Font Kfont1 = new Font("ＭＳ Ｐゴシック", 12, FontStyle.Regular);
            Font Kfont2 = new Font("ＭＳ Ｐゴシック", 14, FontStyle.Regular);
            Font Kfont3 = new Font("ＭＳ Ｐゴシック", 8, FontStyle.Regular);
            Font Kfont4 = new Font("ＭＳ Ｐゴシック", 10, FontStyle.Regular);
            float TelY;

            RectangleF Xpos;
            // fmt right-aligns text at the given x or within the given rectangle, and Lfmt
            // left-aligns it. Later, fmt is switched to centred for the title text.
            StringFormat fmt = new StringFormat(StringFormatFlags.NoClip);
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Far;
            StringFormat Lfmt = new StringFormat(StringFormatFlags.NoClip);
            Lfmt.LineAlignment = StringAlignment.Center;
            Lfmt.Alignment = StringAlignment.Near;
            Pen gPen;
            SolidBrush blackBrush;

            // fmt2 is the same object as Lfmt, so leaving this block disposes Lfmt. Neither may be
            // used after the block.
            using (StringFormat fmt2 = Lfmt)
            {
                gPen = new Pen(Color.Black, 0.5f);
                blackBrush = new SolidBrush(Color.Black);
                String Henkan = String.Format("{0} 様", MyDoc.MakeLepo.CliName);
                e.Graphics.DrawString(Henkan, Mfont, blackBrush, 96, 166);

                // 右上追加文字
                Xpos = new RectangleF(558, 88, 200, 20);
                // The date is right-aligned in a box spanning x 558 to 758, so its right edge
                // stays fixed whatever its length.
                Henkan = MyDoc.MakeLepo.MakeDate.ToLongDateString();
                e.Graphics.DrawString(Henkan, Kfont1, blackBrush, Xpos, fmt);

                String AgName = MyDoc.MakeLepo.AgName;
                String Katagaki = MyDoc.MakeLepo.Katagaki;
                String ChaName = MyDoc.MakeLepo.ChaName;
                String Denwa = "TEL " + MyDoc.MakeLepo.Denwa;
                float Over_zenkaku, Over_hankaku, Over_affix;
                // Width is estimated as font size times character count times 1.388888, with no
                // text measurement. For example, a 5-character agent name at size 14 gives
                // 14*5*1.388888 = 97.22216.
                Over_zenkaku = (float)Math.Round(Kfont2.Size * AgName.Length * 1.388888f, 6, MidpointRounding.AwayFromZero); // 代理店名の印刷幅（全角）
                // The title is estimated the same way at size 8. A 4-character title gives
                // 8*4*1.388888 = 44.444416.
                Over_hankaku = (float)Math.Round(Kfont3.Size * Katagaki.Length * 1.388888f, 6, MidpointRounding.AwayFromZero); // 肩書の印刷幅（半角）
                // The person's name uses size 12. A 4-character name gives 66.666624.
                Over_affix = (float)Math.Round(Kfont1.Size * ChaName.Length * 1.388888f, 6, MidpointRounding.AwayFromZero); // 担当者名の印刷幅（全角）

                // This compares the agent name with the title plus name line below it, including
                // the 4-unit gap. With the examples above, 97.22216 < 44.444416 + 66.666624 + 4 =
                // 115.11104, so the short agent name is left-aligned.
                if (Over_zenkaku < Over_hankaku + Over_affix + 4) // 代理店名が肩書と担当者名より短い場合（肩書の左端に揃える）
                {
                    // The start x, 770 - 44.444416 - 66.666624 - 4 = 654.88896 in the example, is
                    // where the right-aligned title below is estimated to begin. This makes the
                    // two left edges line up.
                    e.Graphics.DrawString(AgName, Kfont2, blackBrush, (770 - Over_hankaku - Over_affix - 4), 916, fmt2);
                    TelY = 960;
                }
                else // 代理店名が長い場合（右端に揃える）
                {
                    // A longer agent name is right-aligned at x 770, the same right edge as the
                    // person's name.
                    e.Graphics.DrawString(AgName, Kfont2, blackBrush, 770, 916, fmt);
                    TelY = 960;
                }

                // The title is right-aligned at 4 units left of the person name's estimated start,
                // so the two sit side by side ending at x 770.
                e.Graphics.DrawString(Katagaki, Kfont3, blackBrush, (770 - Over_affix - 4), 940, fmt);
                e.Graphics.DrawString(ChaName, Kfont1, blackBrush, 770, 940, fmt);

                // The phone line is drawn only when the stored number is non-empty. Otherwise
                // nothing is printed at TelY.
                if (MyDoc.MakeLepo.Denwa.Equals("") == false)
                {
                    e.Graphics.DrawString(Denwa, Kfont4, blackBrush, 770, TelY, fmt);
                }
                // A rule across the page separates the address block from the two-line notice
                // below it.
                e.Graphics.DrawLine(gPen, 30, 995, 778, 995);
                String Graph_Num = "★このレポートは、お客様にお聞きしたデータをもとに一定の条件で計算した内容を、グラフや表にまとめたものです。";
                e.Graphics.DrawString(Graph_Num, Kfont4, blackBrush, 30, 1005);
                Graph_Num = "　また、将来の予測値は、経済情勢の変化等により変わる場合があります。";
                e.Graphics.DrawString(Graph_Num, Kfont4, blackBrush, 30, 1029);
            }

            // ここからグラフ表示
            blackBrush.Dispose(); // メモリを開放

            // Title band: a 380-wide SteelBlue block whose left edge at 213.5 centres it on the
            // same axis as the text area.
            Xpos = new RectangleF(213.5f, 300, 380, 60);
            e.Graphics.FillRectangle(Brushes.SteelBlue, Xpos);
            String hyousi_name = "生　命　保　険";
            Font frFont = new Font("ＭＳ Ｐゴシック", 32, FontStyle.Regular);
            fmt.Alignment = StringAlignment.Center;
            e.Graphics.DrawString(hyousi_name, frFont, Brushes.White, Xpos, fmt);
            // The pen is reused after the black text. Its outline is 120 high, enclosing both the
            // filled band (y 300 to 360) and the subtitle area (y 360 to 420) beneath it.
            gPen.Color = System.Drawing.Color.SteelBlue;
            gPen.Width = 3;
            e.Graphics.DrawRectangle(gPen, 213.5f, 300, 380, 120);
            gPen.Dispose(); // メモリを開放
            Xpos = new RectangleF(213.5f, 360, 380, 60);
            hyousi_name = "契約内容レポート";
            Font frFont2 = new Font("ＭＳ Ｐゴシック", 26, FontStyle.Regular);
            e.Graphics.DrawString(hyousi_name, frFont2, Brushes.SteelBlue, Xpos, fmt);
            // A 340-square panel whose path gradient runs from white at its centre to silver at
            // its four corners, the points passed to the brush.
            Xpos = new RectangleF(233.5f, 480, 340, 340);
            PointF point1 = new PointF(233.5f, 480);
            PointF point2 = new PointF(573.5f, 480);
            PointF point3 = new PointF(573.5f, 820);
            PointF point4 = new PointF(233.5f, 820);

            System.Drawing.Drawing2D.PathGradientBrush pf1 = new System.Drawing.Drawing2D.PathGradientBrush(
            new PointF[] { point1, point2, point3, point4 });
            pf1.CenterColor = Color.White; // 内側の色
            Color[] surroundColors = { Color.Silver, Color.Silver, Color.Silver, Color.Silver };
            pf1.SurroundColors = surroundColors; // 外側の色
            e.Graphics.FillRectangle(pf1, Xpos);
            pf1.Dispose(); // メモリを開放
            // Three bars share the bottom edge y = 780 and halve in height, 260, 130 and 65,
            // moving left. Each later bar overlaps the left side of the bar before it and is drawn
            // on top.
            Xpos = new RectangleF(453.5f, 520, 80, 260);
            System.Drawing.Drawing2D.LinearGradientBrush p1 = new System.Drawing.Drawing2D.LinearGradientBrush(Xpos,
            Color.Azure, Color.DeepSkyBlue,
            System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(p1, Xpos);
            p1.Dispose();
            Xpos = new RectangleF(363.5f, 650, 100, 130);
            p1 = new System.Drawing.Drawing2D.LinearGradientBrush(Xpos,
            Color.Honeydew, Color.Lime, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(p1, Xpos);
            p1.Dispose();
            Xpos = new RectangleF(273.5f, 715, 120, 65);
            p1 = new System.Drawing.Drawing2D.LinearGradientBrush(Xpos,
            Color.MistyRose, Color.Tomato, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(p1, Xpos);
            p1.Dispose();
            Mfont.Dispose();
            Kfont1.Dispose();
            Kfont2.Dispose();
            Kfont3.Dispose();
            Kfont4.Dispose();
            frFont.Dispose();
            frFont2.Dispose();
            fmt.Dispose();

            // The cover is always a single page.
            e.HasMorePages = false; // ページ終了
        }

        /// <summary>
        /// Draws the fixed explanatory page on term, whole-life and endowment insurance. Each
        /// section has a heading, bullet lines and a diagram. All diagrams share the left x Sx, and
        /// each section moves Sy down. In each diagram, the gold area is the surrender value drawn
        /// under a curve.
        /// </summary>
        public void IrohaPriDoc(PrintPageEventArgs e) // 生命保険のいろは印刷
        {
            Font Mfont = new Font("ＭＳ Ｐゴシック", 32, FontStyle.Underline);
            Font Kfont1 = new Font("ＭＳ Ｐゴシック", 20, FontStyle.Regular);
            Font Kfont2 = new Font("ＭＳ Ｐゴシック", 11, FontStyle.Regular);
            Font Kfont3 = new Font("ＭＳ Ｐゴシック", 10, FontStyle.Regular);
            Font Kfont4 = new Font("ＭＳ Ｐ明朝", 10, FontStyle.Regular);

            // fmt centres a label in its box on one line. fmtt draws text vertically for the
            // labels beside the diagrams.
            StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Center;
            StringFormat fmtt = new StringFormat(StringFormatFlags.DirectionVertical);
            fmtt.LineAlignment = StringAlignment.Center;
            fmtt.Alignment = StringAlignment.Center;

            float x0 = 49, y0 = 49;
            RectangleF Xpos = new RectangleF(x0, y0, 709, 50);
            String name1 = "生命保険のいろは";
            e.Graphics.DrawString(name1, Mfont, Brushes.Black, Xpos, fmt);
            Xpos.Y += 50;
            Xpos.Height = 30;
            name1 = "（３つの基本型）";
            e.Graphics.DrawString(name1, Kfont1, Brushes.Black, Xpos, fmt);

            name1 = "数多くの保険会社から多種多様の保険商品が販売され、一見複雑で難しく見える生命保険も、";
            e.Graphics.DrawString(name1, Kfont2, Brushes.Black, x0 + 50, y0 + 100);
            name1 = "実は全て下記の3種類の単純な保険の組み合わせ（変形）からできています。";
            e.Graphics.DrawString(name1, Kfont2, Brushes.Black, x0 + 50, y0 + 117);
            name1 = "①定期保険";
            e.Graphics.DrawString(name1, Kfont1, Brushes.Black, x0, y0 + 155);
            name1 = "●期間中に亡くなった時に死亡保険金が支払われます。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 186);
            name1 = "●満期まで生存すると返戻金はありません。いわゆる掛け捨て型の保険です。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 203);
            name1 = "●その分保険料が割安なので、大型の保障が必要なときに適しています。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 220);
            name1 = "●途中解約しても、解約返戻金はわずかです。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 237);
            name1 = "(ただし、保険期間が長期のものや保険金額が逓増していくタイプの中には、解約返戻金が結構多いものもあります。)";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 254);

            // Term diagram origin: Sx = 199 and Sy = 359 from x0 = y0 = 49. The box is 300 wide
            // and 100 high.
            float Sx = x0 + 150, Sy = y0 + 310;
            PointF p1 = new PointF(Sx + 300, Sy + 100);
            PointF p2 = new PointF(Sx, Sy + 100);
            PointF p3 = new PointF(Sx + 150, Sy + 95);
            PointF p4 = new PointF(Sx + 250, Sy + 80);
            // The curve runs along the bottom edge from the bottom-left to the bottom-right
            // corner, rising at most 20 units. The closing line back to the start makes a low hump
            // that returns to zero at the end of the term.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddBezier(p2, p3, p4, p1);
            path.AddLine(p1, p2);
            e.Graphics.FillPath(Brushes.Gold, path);
            path.Dispose();
            e.Graphics.DrawRectangle(Pens.Black, Sx, Sy, 300, 100);
            name1 = "保険期間";
            Xpos = new RectangleF(Sx + 110, Sy - 40, 80, 40);
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Xpos, fmt);
            // A 6-wide pen with an arrowhead at the line's end. Each measurement is drawn as two
            // lines running outward from the label's gap, so the pair reads as a double-headed
            // arrow.
            Pen arrowPen = new Pen(Color.Black, 6);
            arrowPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor; //線の端に矢印をつける
            // The label box covers Sx+110 to Sx+190, so the arrows start at its two sides and
            // point to the box's left and right edges.
            e.Graphics.DrawLine(arrowPen, Sx + 110, Sy - 20, Sx, Sy - 20);
            e.Graphics.DrawLine(arrowPen, Sx + 190, Sy - 20, Sx + 300, Sy - 20);
            name1 = "保険金額";
            // This is a vertical label box from Sy+10 to Sy+90. Its arrows run from Sy+20 up to
            // the top edge and from Sy+80 down to the bottom edge.
            Xpos = new RectangleF(Sx - 50, Sy + 10, 40, 80);
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Xpos, fmtt);
            e.Graphics.DrawLine(arrowPen, Sx - 30, Sy + 20, Sx - 30, Sy);
            e.Graphics.DrawLine(arrowPen, Sx - 30, Sy + 80, Sx - 30, Sy + 100);
            name1 = "解約返戻金";
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Sx + 150, Sy + 75);
            name1 = "★満了時に自動更新するタイプの場合、保険料は更新時の年齢によりますので更新する度に高くなります。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 440);
            name1 = "★保険金額が逓増するタイプや逓減するタイプ、また保険金を遺族年金のように支給するタイプなどもあります。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 457);

            name1 = "②終身保険";
            e.Graphics.DrawString(name1, Kfont1, Brushes.Black, x0, y0 + 495);
            name1 = "●保険期間が終身続きますので、解約しないかぎり必ず死亡保険金が支払われます。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 526);
            name1 = "●将来の保険金支払いに備えて準備金を貯めていきますので、解約するとそれが解約返戻金として戻ってきます。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 545);
            name1 = "●その分、上記の定期保険に比べて保険料は高くなります。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 562);

            // Whole-life diagram: a pentagon whose right end points toward the 終身 label.
            Sy = y0 + 614;
            p1 = new PointF(Sx, Sy);
            p2 = new PointF(Sx + 400, Sy);
            p3 = new PointF(Sx + 450, Sy + 50);
            p4 = new PointF(Sx + 400, Sy + 100);
            PointF p5 = new PointF(Sx, Sy + 100);
            // This point lies on the slanted edge from (Sx+400, Sy) to (Sx+450, Sy+50), since at
            // x+12.5 that edge is at y+12.5. The gold area can therefore end on the outline
            // itself.
            PointF p6 = new PointF(Sx + 412.5f, Sy + 12.5f);
            PointF p7 = new PointF(Sx + 150, Sy + 85);
            PointF p8 = new PointF(Sx + 300, Sy + 80);
            // The curve rises from the bottom-left to p6. The lines then follow the pentagon's
            // right point and bottom edge back to the start, so the gold fill reaches the boundary
            // at the right end.
            path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddBezier(p5, p7, p8, p6);
            path.AddLine(p6, p3);
            path.AddLine(p3, p4);
            path.AddLine(p4, p5);
            e.Graphics.FillPath(Brushes.Gold, path);
            path.Dispose();
            // The outline is drawn after the fill so the black border stays on top.
            PointF[] p = { p1, p2, p3, p4, p5 };
            e.Graphics.DrawPolygon(Pens.Black, p);
            name1 = "終身";
            e.Graphics.DrawString(name1, Kfont1, Brushes.Black, Sx + 470, Sy + 40);
            name1 = "保険金額";
            Xpos = new RectangleF(Sx - 50, Sy + 10, 40, 80);
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Xpos, fmtt);
            e.Graphics.DrawLine(arrowPen, Sx - 30, Sy + 20, Sx - 30, Sy);
            e.Graphics.DrawLine(arrowPen, Sx - 30, Sy + 80, Sx - 30, Sy + 100);
            name1 = "解約返戻金";
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Sx + 300, Sy + 70);

            name1 = "③養老保険";
            e.Graphics.DrawString(name1, Kfont1, Brushes.Black, x0, y0 + 760);
            name1 = "●期間中に亡くなった場合は、死亡保険金が支払われます。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 791);
            name1 = "●満期時に生存していた場合は、死亡保険金と同額の満期保険金が支払われます。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 808);
            name1 = "●保険料が高いので大型保障には向きませんが、貯蓄性は極めて高くなります。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 825);
            name1 = "●満期になった場合、更新はできません。";
            e.Graphics.DrawString(name1, Kfont4, Brushes.Black, x0 + 20, y0 + 842);

            // Endowment diagram: the same box as the term diagram, with a separate
            // maturity-benefit column to its right.
            Sy = y0 + 898;
            p2 = new PointF(Sx + 300, Sy);
            p3 = new PointF(Sx + 300, Sy + 100);
            p4 = new PointF(Sx, Sy + 100);
            p5 = new PointF(Sx + 130, Sy + 70);
            p6 = new PointF(Sx + 180, Sy + 60);
            path = new System.Drawing.Drawing2D.GraphicsPath();
            // The curve climbs from the bottom-left to the top-right corner p2, so the surrender
            // value reaches the full sum insured at maturity. AddLine(p3, p4) continues the same
            // figure, so the path goes p2 to p3 to p4 before the fill closes it.
            path.AddBezier(p4, p5, p6, p2);
            path.AddLine(p3, p4);
            e.Graphics.FillPath(Brushes.Gold, path);
            path.Dispose();
            e.Graphics.DrawRectangle(Pens.Black, Sx, Sy, 300, 100);
            // Gold column 2 units right of the box, labelled vertically with fmtt, and outlined
            // after its text.
            Xpos = new RectangleF(Sx + 302, Sy, 30, 100);
            e.Graphics.FillRectangle(Brushes.Gold, Xpos);
            name1 = "満期保険金";
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Xpos, fmtt);
            e.Graphics.DrawRectangle(Pens.Black, Sx + 302, Sy, 30, 100);
            name1 = "保険期間";
            Xpos = new RectangleF(Sx + 110, Sy - 40, 80, 40);
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Xpos, fmt);
            e.Graphics.DrawLine(arrowPen, Sx + 110, Sy - 20, Sx, Sy - 20);
            e.Graphics.DrawLine(arrowPen, Sx + 190, Sy - 20, Sx + 300, Sy - 20);
            name1 = "保険金額";
            Xpos = new RectangleF(Sx - 50, Sy + 10, 40, 80);
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Xpos, fmtt);
            e.Graphics.DrawLine(arrowPen, Sx - 30, Sy + 20, Sx - 30, Sy);
            e.Graphics.DrawLine(arrowPen, Sx - 30, Sy + 80, Sx - 30, Sy + 100);
            name1 = "解約返戻金";
            e.Graphics.DrawString(name1, Kfont3, Brushes.Black, Sx + 200, Sy + 60);
            // The arrow pen is shared by all three diagrams, so it is disposed only here.
            arrowPen.Dispose(); // メモリを開放
            Mfont.Dispose();
            Kfont1.Dispose();
            Kfont2.Dispose();
            Kfont3.Dispose();
            Kfont4.Dispose();
            fmt.Dispose();
            fmtt.Dispose();

            e.HasMorePages = false; // ページ終了
        }

        /// <summary>
        /// Prints one page of the policy list per call, starting at the entry that pos selects.
        /// Each page has a title band and up to ten entry boxes 80 high placed 100 apart. The
        /// method sets HasMorePages and advances pos, or resets it to 1 after the last entry.
        /// </summary>
        public void ItiranPriDoc(PrintPageEventArgs e) // 保険証券一覧印刷
        {
            int n = pos;
            int xplus = 49; // １行あたりの左位置
            int Y = 49;     // １行あたりの上位置

            if (n == pos) // 一覧印刷先頭時の処理
            {
                int Width = 709, Height = 32;
                int i;
                Rectangle Xpos = new Rectangle(xplus, Y, Width, Height);
                e.Graphics.FillRectangle(Brushes.LightSeaGreen, Xpos);
                Font frFont = new Font("ＭＳ Ｐゴシック", 12, FontStyle.Regular);
                StringFormat fmt = new StringFormat(StringFormatFlags.NoClip);
                fmt.LineAlignment = StringAlignment.Center;
                fmt.Alignment = StringAlignment.Center;
                String Henkan = "保　険　証　券　一　覧";
                e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                Y += 60; // 次の行の上位置を下げる
                // Index of the last policy. It is -1 for an empty list, in which case the loop
                // body never runs and only the title band prints.
                int Ncount = MyDoc.Pitems.Count - 1;

                // The start index comes from the page number. For example, pos = 2 starts at entry
                // 10. The loop stops early through the break below once ten entries are on the
                // page.
                for (i = 10 * (pos - 1); i < MyDoc.Pitems.Count; i++) // 10件ずつ印刷
                {
                    // A thick pen draws each entry's two outer frames: a 32-wide number cell and a
                    // 677-wide body, which together fill the 709-wide title band.
                    Pen gPen = new Pen(Color.Black, 1.5f);
                    Xpos = new Rectangle(xplus, Y, 32, 80);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    Xpos = new Rectangle(xplus + 32, Y, 677, 80);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    gPen.Dispose(); // メモリを開放
                    // A thin pen draws the inner cells. Labels sit in 60-wide cells at offsets 32,
                    // 226, 357 and 533, and each value sits to the right of its label.
                    gPen = new Pen(Color.Black, 0.1f);

                    // The font is switched to 9pt Mincho for labels and later to 10pt Gothic for
                    // values. Both are recreated on every entry, so the font left after the loop
                    // is disposed after it.
                    frFont.Dispose();
                    frFont = new Font("ＭＳ Ｐ明朝", 9, FontStyle.Regular);
                    Xpos = new Rectangle(xplus + 32, Y, 60, 20);
                    Henkan = "保険会社";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 32, Y + 20, 60, 20);
                    Henkan = "契約者名";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 32, Y + 40, 60, 40);
                    Henkan = "被保険者";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 226, Y + 40, 60, 20);
                    Henkan = "契 約 日";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 226, Y + 60, 60, 20);
                    Henkan = "契約年齢";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 357, Y, 60, 20);
                    Henkan = "商 品 名";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 357, Y + 20, 60, 20);
                    Henkan = "保険期間";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 357, Y + 40, 60, 20);
                    Henkan = "保険金額";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 357, Y + 60, 60, 20);
                    Henkan = "入院日額";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 533, Y + 20, 60, 20);
                    Henkan = "払込期間";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 533, Y + 40, 60, 20);
                    Henkan = "払込方法";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 533, Y + 60, 60, 20);
                    Henkan = "保 険 料";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);

                    frFont.Dispose();
                    frFont = new Font("ＭＳ Ｐゴシック", 10, FontStyle.Regular);
                    Xpos = new Rectangle(xplus, Y, 32, 80);
                    // The number is the entry's index in the whole list, plus one, so page 2
                    // begins at 11.
                    Henkan = String.Format("{0}", i + 1);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    // Names are drawn left-aligned after a leading space. Alignment is set back to
                    // centred afterward because fmt is shared with the labels and the next entry.
                    fmt.Alignment = StringAlignment.Near;

                    Xpos = new Rectangle(xplus + 92, Y, 265, 20);
                    Henkan = " " + MyDoc.Pitems[i].CompName;
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 92, Y + 20, 265, 20);
                    Henkan = " " + MyDoc.Pitems[i].PlName + "　様";
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 92, Y + 40, 134, 40);
                    // The insured person is found through the policy's HiIndex into MyDoc.Hitems,
                    // not by the list index.
                    Henkan = " " + MyDoc.Hitems[MyDoc.Pitems[i].HiIndex].HihoName + "　様";
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Xpos = new Rectangle(xplus + 417, Y, 292, 20);
                    Henkan = " " + MyDoc.Pitems[i].TradName;
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    fmt.Alignment = StringAlignment.Center;

                    // The Validation and PrintMath helpers here take the list index i, or a field
                    // of entry i, and return ready-to-print values.
                    Henkan = Validation.JapanDateStr(MyDoc.Pitems[i].Keibi, 0);
                    Xpos = new Rectangle(xplus + 286, Y + 40, 71, 20);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    int Age = Validation.GetKeiAge(i);
                    Henkan = "満" + Age.ToString() + "歳";
                    Xpos = new Rectangle(xplus + 286, Y + 60, 71, 20);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);

                    Henkan = Validation.GetMankiStr(i);
                    Xpos = new Rectangle(xplus + 417, Y + 20, 116, 20);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Henkan = Validation.GetSumiStr(i);
                    Xpos = new Rectangle(xplus + 593, Y + 20, 116, 20);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    // The amount is printed in units of 万円 only when positive. For example, 1500
                    // becomes "1,500万円"; zero or less leaves the cell blank.
                    int FiMan = PrintMath.FiastAmount(i);
                    Henkan = "";
                    if (FiMan > 0) { Henkan = FiMan.ToString("#,#") + "万円"; }
                    Xpos = new Rectangle(xplus + 417, Y + 40, 116, 20);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    int Fiin = PrintMath.FiastNuin(i);
                    Henkan = "";
                    if (Fiin > 0) { Henkan = Fiin.ToString("#,#") + "円"; }
                    Xpos = new Rectangle(xplus + 417, Y + 60, 116, 20);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    // The payment method is read from MyDoc.PLists at the same index i.
                    Henkan = Validation.HraiStr(MyDoc.PLists[i].Harai);
                    Xpos = new Rectangle(xplus + 593, Y + 40, 116, 20);
                    e.Graphics.DrawRectangle(gPen, Xpos);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);

                    gPen.Dispose(); // メモリを開放
                    Henkan = "";
                    // The premium is a double. The "#,#" format rounds it to a whole number with
                    // separators, so 12345.6 prints as "12,346円".
                    double FiHo = PrintMath.FiastP(i);
                    if (FiHo > 0) { Henkan = FiHo.ToString("#,#") + "円"; }
                    Xpos = new Rectangle(xplus + 593, Y + 60, 116, 20);
                    e.Graphics.DrawString(Henkan, frFont, Brushes.Black, Xpos, fmt);
                    Y += 100; // 次の行の上位置を下げる

                    // The page is full after the tenth entry, when i+1 = 10*pos. More pages are
                    // requested only if that entry is not the last. With exactly 10 policies, i =
                    // 9 is both the tenth entry and the last, so the else branch ends the list and
                    // no blank page follows.
                    if (i + 1 == 10 * pos && i != Ncount)
                    {
                        e.HasMorePages = true;
                        break;
                    }
                    else if (i == Ncount)
                    {
                        // The last entry ends the job. pos = 0 here is overwritten below, because
                        // HasMorePages is false.
                        e.HasMorePages = false;
                        pos = 0;
                    }
                }
                frFont.Dispose();
                fmt.Dispose();
                // Each page that asks for more moves pos on by one; otherwise pos goes back to 1.
                // For example, 23 policies print entries 0–9 (pos becomes 2), then 10–19 (pos 3),
                // then 20–22 (pos back to 1). With no policies, the result depends on the
                // HasMorePages value e arrived with.
                pos = e.HasMorePages ? pos + 1 : 1; // 一覧が終われば（証券が無い時も）次の印刷は1ページ目から
            }
        }
    }
}
