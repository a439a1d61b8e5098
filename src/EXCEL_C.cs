/*
 * Builds one worksheet per policy in an EPPlus package: a titled A4 sheet, a coverage chart image,
 * a table of contract terms and a premium chart image. SyokenHosyo is the entry point. It loads
 * the policy's main item, its first seven special items and a per-age premium list into fields,
 * then calls YkoJiku and MainGraf to paint the coverage bitmap, Diagram to fill the table rows,
 * and PeiGra to paint the premium bitmap. The other methods read those fields, so they only give
 * meaningful output after SyokenHosyo has set them. Both charts map the ages from keiNen to 100
 * onto a 630-pixel-wide band, and amounts onto a 200-pixel vertical axis divided into five
 * 40-pixel steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;



namespace VisualSeiho2
{
    /// <summary>
    /// Keeps the state for one policy sheet in fields, so the drawing and table methods share it
    /// without passing it around. SyokenHosyo must run first; it fills every field the other
    /// methods read.
    /// </summary>
    class EXCEL_C
    {
        /// <summary>
        /// Index into the MyDoc collections (Pitems, Mitems, SLists, PLists) for the policy being
        /// rendered. It is set from the pNo argument of SyokenHosyo.
        /// </summary>
        private int polNo;
        /// <summary>
        /// First age on both chart axes and the base of every year offset: an age A is drawn at 71
        /// + haba × (A − keiNen) on the coverage chart. It is also printed in the table with the
        /// 満#歳 format.
        /// </summary>
        private int keiNen;
        /// <summary>
        /// Age returned by GetMainMankiAge(polNo, 0). The code treats 105 as the lifelong case:
        /// Diagram prints 終身 for it, and YkoJiku then draws no end marker.
        /// </summary>
        private int mainManNen;
        /// <summary>
        /// Age from GetSumiAge. Below 105, YkoJiku draws a 払済 marker at this age; at 105 or above,
        /// it draws the 終身払 arrow instead, and Diagram prints 終身払 when the value is exactly 105.
        /// </summary>
        private int sumiNen;
        /// <summary>
        /// Age returned by GetMainMankiAge(polNo, 1). It is used as the end of the main coverage
        /// only when mitem.Kousin == 1, with renewals every (mainManNen − keiNen) years until this
        /// age.
        /// </summary>
        private int mainkoMan;
        private MainItem mitem = new MainItem();
        /// <summary>
        /// The seven special items copied from SItems[0..6]. Every later loop indexes positions 0
        /// to 6 directly, and the chart colours come from the position, not from the item's kind.
        /// </summary>
        private readonly List<SpeItem> splist = new List<SpeItem>();
        /// <summary>
        /// One entry per age from keiNen up to 99, so index i holds the value for age keiNen + i.
        /// PeiGra draws one bar per entry, and Diagram reads index 0 and the renewal-age indices.
        /// </summary>
        private readonly List<PesuiItem> peysuii = new List<PesuiItem>();
        /// <summary>
        /// Entry point that renders policy pNo into a new worksheet. It gathers the per-policy data
        /// into fields, sets up page layout and column widths, writes the title row, paints and
        /// embeds the coverage chart, fills the table through Diagram, and finally paints and
        /// embeds the premium chart. The picture positions depend on the row heights Diagram sets,
        /// so the order of these steps matters.
        /// </summary>
        public void SyokenHosyo(int pNo,ExcelPackage package)
        {
            polNo = pNo;

            // Name placed in the title row, taken from the Hitems entry that this policy's HiIndex
            // points to.
            string values = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;


            keiNen = Validation.GetKeiAge(polNo);
            mainManNen = Validation.GetMainMankiAge(polNo, 0);
            sumiNen = Validation.GetSumiAge(polNo);

            mainkoMan = Validation.GetMainMankiAge(polNo, 1);
            mitem = MyDoc.Mitems[polNo];

            // Exactly seven special items are copied. SItems must therefore hold at least seven
            // entries, or the indexing throws.
            for (int i = 0; i <= 6; i++)
            {
                splist.Add(MyDoc.SLists[polNo].SItems[i]);
            }
            // Builds the per-age premium list by adding the main and special premiums for each
            // age. Example: keiNen 30 gives 70 entries, index 0 for age 30 and index 69 for age
            // 99. When keiNen is 100 or more the list stays empty, and a later read of peysuii[0]
            // throws ArgumentOutOfRangeException.
            for (int yy = keiNen; yy < 100; yy++)
            {
                PesuiItem item = new PesuiItem
                {
                    Pei = PrintMath.MainPei(yy, polNo) + PrintMath.SpePei(yy, polNo)
                };
                peysuii.Add(item);
            }


            // The sheet name uses pNo + 1, so the first policy appears as number 1. Each pNo
            // therefore gets its own name within the package.
            string name = string.Format("証券{0}契約内容", pNo + 1);
            //工作シートを追加する
            ExcelWorksheet sheet = package.Workbook.Worksheets.Add(name);
            // Margins in EPPlus printer settings are in inches. FitToPage with a 1 × 1 fit scales
            // the title, both pictures and the table onto a single printed page.
            sheet.PrinterSettings.PaperSize = ePaperSize.A4;
            sheet.PrinterSettings.TopMargin = Convert.ToDecimal(0.4);
            sheet.PrinterSettings.BottomMargin = Convert.ToDecimal(0.4);
            sheet.PrinterSettings.FooterMargin = Convert.ToDecimal(0.4);
            sheet.PrinterSettings.LeftMargin = Convert.ToDecimal(0.4);
            sheet.PrinterSettings.RightMargin = Convert.ToDecimal(0.4);
            // Every cell defaults to vertical centring and 10-point text. Later ranges override
            // font size, font name or alignment where needed.
            sheet.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            sheet.Cells.Style.Font.Size = 10;
            sheet.DefaultRowHeight = 17.25;
            sheet.PrinterSettings.FitToPage = true;
            sheet.PrinterSettings.FitToHeight = 1;
            sheet.PrinterSettings.FitToWidth = 1;
            // Column 1 is narrow because it only carries the merged side labels 主契約 and 主な特約.
            // Columns 2 to 9 share one wider width, and the table merges pairs or triples of them.
            for (int j = 1; j < 10; j++)
            {
                double width = 3.65;
                if (j > 1)
                {
                    width = 11.53;
                }
                sheet.Column(j).Width = width;
            }

            // The title text is written into A1 and then merged across columns 1 to 9 with a solid
            // fill, so it spans the full printed width.
            string s = string.Format("　証券({0})　　{1} 様　　　　　　　契　約　内　容", polNo + 1, values);
            sheet.Row(1).Height = 24;
            sheet.Cells[1, 1].Value = s;
            ExcelRange range = sheet.Cells[1, 1, 1, 9];
            range.Merge = true;
            range.Style.Font.Size = 12;
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
            range.Style.Fill.BackgroundColor.SetColor(Color.Thistle);

            // Canvas for the coverage chart. A 750 × 310 frame is drawn inside it, and the
            // vertical axis at x 59 runs from y 247 (zero) up to y 47, a 200-pixel span.
            Bitmap map = new Bitmap(752,312);
            Graphics gg = Graphics.FromImage(map);
            Pen pen = new Pen(Color.Black, 0.5f);

            gg.DrawRectangle(pen, 0, 0, 750, 310);
            gg.DrawLine(pen, 59, 47, 59, 247);
            Font font = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            StringFormat fo = new StringFormat(StringFormatFlags.NoClip)
                {LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far};
            // Unit caption drawn above the axis labels, right-aligned against the axis.
            s = "万円";
            Rectangle r = new Rectangle(0, 10, 59, 27);
            gg.DrawString(s, font, Brushes.Black, r, fo);

            int scelMax; //保険金額のスケールmax

            // The axis scale counts 500-unit steps. For MainIndex 3, 4 and 15 it comes from the
            // main amount alone; otherwise it comes from TotalAmant, which sums the main item and
            // the special items. Example: a total of 1,200 gives Math.Ceiling(2.4) = 3.
            if (mitem.MainIndex == 3 || mitem.MainIndex == 4 || mitem.MainIndex == 15)
            {
                scelMax = (int)Math.Ceiling(mitem.Amant / 500.0);
            }
            else
            {
                scelMax = (int)Math.Ceiling(TotalAmant() / 500.0);
            }

            // Keeps the scale at least 1 when the amounts are zero or negative. MainGraf divides
            // by the derived scale value, so a zero here would make every height infinite.
            if (scelMax < 1)
            {
                scelMax = 1;
            }

            // Draws six ticks 40 px apart, from y 247 up to y 47, each labelled scelMax × i × 100.
            // Example: scelMax 3 gives the labels 0, 300, 600, 900, 1,200 and 1,500. The top label
            // therefore equals scelMax × 500.
            int y = 247;
            for (int i = 0; i <= 5; i++)
            {
                gg.DrawLine(pen, 55, y, 59, y);
                s = (scelMax * (i * 100)).ToString("#,0");
                //文字描画
                r = new Rectangle(0, y - 18, 56, 40);
                gg.DrawString(s, font, Brushes.Black, r, fo);

                y -= 40;
            }

            // Pixel width of one year on the coverage chart, so that the ages keiNen to 100 fill
            // 630 px starting at x 71. Example: keiNen 30 gives 630 / 70 = 9.0 px per year, and
            // age 60 sits at x 71 + 9 × 30 = 341.
            float haba = (float)Math.Round(630.0 / (100 - keiNen), 6, MidpointRounding.AwayFromZero);

            // YkoJiku paints the age markers below the baseline at y 247, and MainGraf paints the
            // amount shapes above it, both using the same haba.
            YkoJiku(gg, 0, 0, haba);
            // Value at the top of the 200-pixel axis. MainGraf receives it in a parameter also
            // named scelMax, so an amount A becomes A / scale × 200 pixels tall.
            float scale = scelMax * 500;
            MainGraf(gg, 0, 0, haba, scale);

            gg.Dispose();
            pen.Dispose();
            font.Dispose();
            fo.Dispose();

            // Embeds the bitmap at zero-based row 2, which is sheet row 3, starting 10 px above
            // that row and 3 px right of column A. SetSize squeezes the 752-pixel width to 669
            // while keeping the 312-pixel height.
            ExcelPicture excelpic = sheet.Drawings.AddPicture("sibo", map);
            excelpic.SetPosition(2, -10, 0, 3);
            excelpic.SetSize(669,312);
            map.Dispose();
            excelpic.Dispose();

            // The table occupies rows 16 to 36, between the two pictures. Its row heights decide
            // where the second picture, anchored at a fixed row, actually lands on the page.
            Diagram(sheet);

            // Second canvas, for the premium chart. PeiGra draws a 750 × 260 frame inside it.
            map = new Bitmap(752, 272);
            gg = Graphics.FromImage(map);
            PeiGra(gg, 0, 0);
            gg.Dispose();
            ExcelPicture excelpic2 = sheet.Drawings.AddPicture("hokenryo", map);
            // Zero-based row 36 is sheet row 37, the row just after the 7.5-high spacer that
            // Diagram sets on row 36.
            excelpic2.SetPosition(36, 0, 0, 3);
            excelpic2.SetSize(669, 272);

            map.Dispose();
            excelpic2.Dispose();


        }
        /// <summary>
        /// Paints the labelled markers under the coverage chart's baseline. Each marker is a small
        /// black triangle at x = 71 + haba × (age − keiNen), with a word on one line and the age in
        /// 歳 on the line below. Because each label box is 40 px wide and centred on its marker,
        /// markers that would fall within 25 px of a neighbouring marker are skipped so their
        /// labels do not overlap. MainIndex 5 adds a 20-pixel coloured band and pushes all markers
        /// down by that amount.
        /// </summary>
        private void YkoJiku(Graphics g, int x, int y, float haba)
        {
            // Special-item age used only in the branch where sumiNen is 105 or more, and only when
            // it is greater than 0.
            int speSumi = Validation.GetSpeSumi(polNo);  //特約払済年齢
            const string fontnt = "ＭＳ Ｐゴシック";
            const int fontsz = 9;
            const string keiyakuStr = "契約"; //契約者年齢
            const string saiStr = "歳";
            const string kousinStr = "更新";  //主契約更新毎年
            const string manryoStr = "満了";  //主契約満了年
            const string syusinBaraiStr = "終身払";
            const string tokuStr = "特約";
            const string tumitateStr = "積立金";

            const string sumiStr = "払済";

            Font font = new Font(fontnt, fontsz, FontStyle.Regular);
            StringFormat fo = new StringFormat(StringFormatFlags.NoClip)
                {LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center};

            using (Pen pen = new Pen(Color.Black, 0.5f))
            {
                float x1 = x;
                float y1;

                // For MainIndex 5, y1 moves the marker row 20 px lower, leaving a strip from y 247
                // to y 267 for the 積立金 band.
                if (mitem.MainIndex == 5)
                {
                    y1 = y + 20;
                    // At 105 a single green wedge rises from (71, 267) to the top edge at x 690
                    // and ends in a point at (700, 257), with 積立金 centred near x 361.
                    if (mainManNen == 105)
                    {
                        PointF a1 = new PointF(x1 + 71, y1 + 247);
                        PointF b1 = new PointF(x1 + 690, y + 247);
                        PointF c1 = new PointF(x1 + 700, y + 257);
                        PointF d1 = new PointF(x1 + 690, y1 + 247);
                        PointF[] p = { a1, b1, c1, d1 };
                        g.FillPolygon(Brushes.LightGreen, p);
                        RectangleF rectf = new RectangleF(x1 + 361, y + 247, 50, 20);
                        g.DrawString(tumitateStr, font, Brushes.Black, rectf, fo);
                    }
                    else
                    {
                        // A green triangle rises over j years to full height at mainManNen, and a
                        // red arrow band fills the rest of the width. Example: keiNen 30,
                        // mainManNen 60 and haba 9 end the triangle at x 341; the red band starts
                        // 4 px later at 345 and points at x 700.
                        int j = mainManNen - keiNen;
                        PointF a1 = new PointF(x1 + 71, y1 + 247);
                        PointF b1 = new PointF(x1 + 71 + haba * j, y + 247);
                        PointF c1 = new PointF(x1 + 71 + haba * j, y1 + 247);
                        PointF[] p = { a1, b1, c1 };
                        g.FillPolygon(Brushes.LightGreen, p);
                        RectangleF rectf = new RectangleF(x1 + 71 + (float)Math.Round(haba * j / 2.0, 6, MidpointRounding.AwayFromZero), y + 247, 50, 20);
                        string strdrawstring = tumitateStr;
                        g.DrawString(strdrawstring, font, Brushes.Black, rectf, fo);

                        a1 = new PointF(x1 + 71 + haba * j + 4, y + 247);
                        b1 = new PointF(x1 + 690, y + 247);
                        c1 = new PointF(x1 + 700, y + 257);
                        PointF d1 = new PointF(x1 + 690, y1 + 247);
                        PointF e1 = new PointF(x1 + 71 + haba * j + 4, y1 + 247);
                        p = new[] { a1, b1, c1, d1, e1 };
                        g.FillPolygon(Brushes.Red, p);
                        // Centres the 70-pixel-wide 終身保険 caption between the red band's start, 71
                        // + haba × j, and x 690, by taking their midpoint minus 35.
                        rectf = new RectangleF(x1 + 71 + haba * j + (690 - (71 + haba * j)) / 2 - 35, y + 247, 70, 20);
                        strdrawstring = "終身保険";
                        g.DrawString(strdrawstring, font, Brushes.White, rectf, fo);
                    }
                }
                else
                {
                    y1 = y;
                }
                // The contract-start marker at x 71 is drawn in every case, labelled 契約 over
                // keiNen 歳.
                PointF point1 = new PointF(x1 + 71, y1 + 247);
                PointF point2 = new PointF(x1 + 67, y1 + 254);
                PointF point3 = new PointF(x1 + 75, y1 + 254);
                PointF[] st = { point1, point2, point3 };
                g.FillPolygon(Brushes.Black, st);
                fo.Alignment = StringAlignment.Center;
                string s = keiyakuStr;
                RectangleF R = new RectangleF(x1 + 51, y1 + 258, 40, 12);
                g.DrawString(s, font, Brushes.Black, R, fo);
                s = keiNen + saiStr;
                R = new RectangleF(x1 + 51, y1 + 274, 40, 12);
                g.DrawString(s, font, Brushes.Black, R, fo);

                int kousinKaisuu;
                float xx;
                if (mitem.Kousin == 1)
                {
                    kousinKaisuu = (int)Math.Floor(Convert.ToDouble((mainkoMan - keiNen) / (mainManNen - keiNen)));
                    for (int lop = 1; lop <= kousinKaisuu; lop++)
                    {
                        xx = x1 + 71 + haba * (mainManNen - keiNen) * lop;
                        // A renewal marker is skipped when it lies within 25 px of the final end
                        // marker, or when one term spans 25 px or less. Example with haba 9 and a
                        // 10-year term: the fifth renewal at x 521 coincides with the end at 521,
                        // so only the 満了 marker is drawn there.
                        if (x1 + 71 + haba * (mainkoMan - keiNen) - xx <= 25 ||
                            (haba * (mainManNen - keiNen) <= 25))
                        {
                            continue;
                        }
                        PointF a1 = new PointF(xx, y1 + 247);
                        PointF b1 = new PointF(xx - 4, y1 + 254);
                        PointF c1 = new PointF(xx + 4, y1 + 254);
                        PointF[] p = { a1, b1, c1 };
                        g.FillPolygon(Brushes.Black, p);
                        s = kousinStr;
                        RectangleF R2 = new RectangleF(xx - 20, y1 + 258, 40, 12);
                        g.DrawString(s, font, Brushes.Black, R2, fo);
                        s = string.Format("{0}歳", keiNen + (mainManNen - keiNen) * lop);
                        R2 = new RectangleF(xx - 20, y1 + 274, 40, 12);
                        g.DrawString(s, font, Brushes.Black, R2, fo);
                    }
                    // The final 満了 marker for a renewing main item sits at mainkoMan rather than
                    // at mainManNen.
                    xx = x1 + 71 + haba * (mainkoMan - keiNen);
                    PointF p1 = new PointF(xx, y1 + 247);
                    PointF p2 = new PointF(xx - 4, y1 + 254);
                    PointF p3 = new PointF(xx + 4, y1 + 254);
                    PointF[] sp = { p1, p2, p3 };
                    g.FillPolygon(Brushes.Black, sp);
                    s = manryoStr;
                    RectangleF R3 = new RectangleF(xx - 20, y1 + 258, 40, 12);
                    g.DrawString(s, font, Brushes.Black, R3, fo);
                    s = mainkoMan + saiStr;
                    R3 = new RectangleF(xx - 20, y1 + 274, 40, 12);
                    g.DrawString(s, font, Brushes.Black, R3, fo);
                }
                else
                {
                    // For a non-renewing main item, the end marker is drawn only below 105, so the
                    // lifelong case shows no 満了 marker.
                    if (mainManNen < 105)
                    {
                        xx = x1 + 71 + haba * (mainManNen - keiNen);
                        PointF p1 = new PointF(xx, y1 + 247);
                        PointF p2 = new PointF(xx - 4, y1 + 254);
                        PointF p3 = new PointF(xx + 4, y1 + 254);
                        PointF[] sp = { p1, p2, p3 };
                        g.FillPolygon(Brushes.Black, sp);
                        s = manryoStr;
                        RectangleF r3 = new RectangleF(xx - 20, y1 + 258, 40, 12);
                        g.DrawString(s, font, Brushes.Black, r3, fo);
                        s = mainManNen + saiStr;
                        r3 = new RectangleF(xx - 20, y1 + 274, 40, 12);
                        g.DrawString(s, font, Brushes.Black, r3, fo);
                    }
                    // Only the first special item with Kousin == 1 gets renewal markers:
                    // non-renewing items are skipped by continue, and break ends the loop after
                    // the first renewing one. The same 25-pixel skip rule as for the main item
                    // applies.
                    for (int i = 0; i <= 6; i++)
                    {
                        if (splist[i].Kousin != 1)
                        {
                            continue;
                        }
                        int yoteiIndex = splist[i].NenIndex;
                        // The end of one special-item term comes from IntManryo with the item's
                        // NenIndex and keiNen. Syuryo, converted by the one-argument overload, is
                        // the age at which renewals stop.
                        int manryoTeiki = Validation.IntManryo(splist[i].Manryo, yoteiIndex, keiNen);
                        int syuryo = Validation.IntManryo(splist[i].Syuryo);

                        kousinKaisuu = (int)Math.Floor(Convert.ToDouble((syuryo - keiNen) / (manryoTeiki - keiNen)));
                        for (int lop = 1; lop <= kousinKaisuu; lop++)
                        {
                            xx = x1 + 71 + haba * (manryoTeiki - keiNen) * lop;
                            if (x1 + 71 + haba * (syuryo - keiNen) - xx <= 25 ||
                                (haba * (manryoTeiki - keiNen) <= 25))
                            {
                                continue;
                            }

                            PointF p1 = new PointF(xx, y1 + 247);
                            PointF p12 = new PointF(xx - 4, y1 + 254);
                            PointF p13 = new PointF(xx + 4, y1 + 254);
                            PointF[] sp = { p1, p12, p13 };
                            g.FillPolygon(Brushes.Black, sp);
                            s = kousinStr;
                            RectangleF r3 = new RectangleF(xx - 20, y1 + 258, 40, 12);
                            g.DrawString(s, font, Brushes.Black, r3, fo);
                            s = string.Format("{0}歳", keiNen + (manryoTeiki - keiNen) * lop);
                            r3 = new RectangleF(xx - 20, y1 + 274, 40, 12);
                            g.DrawString(s, font, Brushes.Black, r3, fo);
                        }
                        break;
                    }
                }
                // The 払済 marker is drawn only when it lies more than 25 px left of the main item's
                // end position, so it does not collide with the 満了 label.
                if (sumiNen < 105)
                {
                    xx = x1 + 71 + haba * (sumiNen - keiNen);
                    if (x1 + 71 + haba * (mainManNen - keiNen) - xx > 25)
                    {
                        PointF p1 = new PointF(xx, y1 + 247);
                        PointF p2 = new PointF(xx - 4, y1 + 254);
                        PointF p3 = new PointF(xx + 4, y1 + 254);
                        PointF[] sp = { p1, p2, p3 };
                        g.FillPolygon(Brushes.Black, sp);
                        s = sumiStr;
                        RectangleF r3 = new RectangleF(xx - 20, y1 + 258, 40, 12);
                        g.DrawString(s, font, Brushes.Black, r3, fo);
                        s = sumiNen + saiStr;
                        r3 = new RectangleF(xx - 20, y1 + 274, 40, 12);
                        g.DrawString(s, font, Brushes.Black, r3, fo);
                    }
                }
                else
                {
                    // When sumiNen is 105 or more, a hollow six-sided arrow from x 650 to x 690 is
                    // drawn, with 終身払 written in the 50-pixel box just to its left.
                    PointF p1 = new PointF(x1 + 650, y1 + 264);
                    PointF p2 = new PointF(x1 + 680, y1 + 264);
                    PointF p3 = new PointF(x1 + 690, y1 + 270);
                    PointF p4 = new PointF(x1 + 680, y1 + 276);
                    PointF p5 = new PointF(x1 + 650, y1 + 276);
                    PointF p6 = new PointF(x1 + 660, y1 + 270);
                    st = new[] { p1, p2, p3, p4, p5, p6 };

                    g.DrawPolygon(pen, st);
                    s = syusinBaraiStr;
                    R = new RectangleF(x + 600, y1 + 264, 50, 12);
                    g.DrawString(s, font, Brushes.Black, R, fo);
                    // A positive speSumi adds a 特約 marker at that age, in the same style as the
                    // other markers.
                    if (speSumi > 0)
                    {
                        xx = x1 + 71 + haba * (speSumi - keiNen);
                        p1 = new PointF(xx, y1 + 247);
                        p2 = new PointF(xx - 4, y1 + 254);
                        p3 = new PointF(xx + 4, y1 + 254);
                        st = new[] { p1, p2, p3 };
                        g.FillPolygon(Brushes.Black, st);
                        s = tokuStr;
                        R = new RectangleF(xx - 20, y1 + 258, 40, 12);
                        g.DrawString(s, font, Brushes.Black, R, fo);
                        s = speSumi + saiStr;
                        R = new RectangleF(xx - 20, y1 + 274, 40, 12);
                        g.DrawString(s, font, Brushes.Black, R, fo);
                    }
                }
            }
            font.Dispose();
            fo.Dispose();
        }

        /// <summary>
        /// 保険金額グラフ
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="haba"></param>
        /// <param name="scelMax"></param>
        private void MainGraf(Graphics g, float x, float y, float haba, float scelMax)
        {
            using (Font font = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular))
            {
                using (var drawFormat1 = new StringFormat(StringFormatFlags.NoWrap)
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Center
                })
                {
                    StringFormat drawFormat = drawFormat1;
                    //基準線
                    using (Pen pen = new Pen(Color.IndianRed, 0.5f))
                    {
                        // hb is created only in the branches that draw hatched renewal boxes, and
                        // each of those branches disposes its own instance.
                        HatchBrush hb;
                        // b is the main shape's height and becomes the stacking base for the
                        // special items. t is half the main arrow's height and is nonzero only for
                        // MainIndex 4 or lower. c is reused both as a first-year amount and as a
                        // renewal x offset.
                        float b = 0;
                        float t = 0;
                        int kousinkaisuu;
                        float c = 0;
                        // When Amant is zero or negative nothing is drawn for the main item, so b
                        // stays 0 and the special items stack from the baseline.
                        if (mitem.Amant > 0)
                        {
                            int mainMan;
                            // mainMan is the last age of the main item's drawn years: mainkoMan
                            // when renewing, mainManNen otherwise.
                            if (mitem.Kousin == 1) //主更新
                            {
                                mainMan = mainkoMan;
                            }
                            else
                            {
                                mainMan = mainManNen;
                            }

                            // MainIndex 4 and lower draw a right-pointing arrow, b tall, whose
                            // point at x 700 sits at half height. Example: Amant 600 with scelMax
                            // 1,500 gives t 40 and b 80; the top edge runs from x 71 to x 660 at y
                            // 167, and the point is at (700, 207).
                            if (mitem.MainIndex <= 4)
                            {
                                //傷害,三大がん
                                t = (float)Math.Round(mitem.Amant / scelMax * 100.0, 6, MidpointRounding.AwayFromZero);
                                b = t * 2;
                                PointF p1 = new PointF(x + 71, y + 247 - b);
                                PointF p2 = new PointF(x + 700 - t, y + 247 - b);
                                PointF p3 = new PointF(x + 700, y + 247 - t);
                                PointF p4 = new PointF(x + 700 - t, y + 247);
                                PointF p5 = new PointF(x + 71, y + 247);
                                PointF[] pp = { p1, p2, p3, p4, p5 };
                                string values = mitem.KindName;
                                // The label box is 135 px wide, starts 200 px into the chart, and
                                // is vertically centred on the arrow's midline.
                                RectangleF r = new RectangleF(x + 71 + 200, y + 247 - t - 10, 135, 20);

                                if (mitem.MainIndex == 3)
                                {
                                    g.FillPolygon(Brushes.DarkKhaki, pp);
                                    values = "がん死亡";
                                }
                                else if (mitem.MainIndex == 4)
                                {
                                    g.FillPolygon(Brushes.SkyBlue, pp);
                                    values = "傷害死亡";
                                }
                                else
                                {
                                    g.FillPolygon(Brushes.IndianRed, pp);
                                    values = mitem.KindName;
                                }
                                if (b >= 12)
                                {
                                    g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                }
                            }
                            else if (mitem.MainIndex == 10)
                            {
                                // MainIndex 10 draws one bar per year from PrintMath.GetMainAmant,
                                // skipping years whose height is 0 or less. Years at or after
                                // mainManNen, which exist only when mainMan is mainkoMan, are
                                // drawn with a 50% hatch instead of a solid fill.
                                for (int i = 0; i < mainMan - keiNen; i++)
                                {
                                    float h = (float)Math.Round(PrintMath.GetMainAmant(i, polNo) / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                    if (h <= 0)
                                    {
                                        continue;
                                    }
                                    if (i + keiNen < mainManNen)
                                    {
                                        RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - h, haba, h);
                                        g.FillRectangle(Brushes.IndianRed, r);
                                    }
                                    else
                                    {
                                        var hb1 = new HatchBrush(HatchStyle.Percent50, Color.IndianRed, Color.White);
                                        RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - h, haba, h);
                                        g.FillRectangle(hb1, r);
                                        hb1.Dispose();
                                    }
                                }
                                // The label box height, and b for stacking, come from Amant, not
                                // from the per-year bars.
                                b = (float)Math.Round(mitem.Amant / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                if (b >= 12)
                                {
                                    string values = mitem.KindName;
                                    RectangleF r = new RectangleF(x + 71 + 4, y + 247 - b, haba * (mainManNen - keiNen), b);
                                    g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                }
                            }
                            else if (mitem.MainIndex == 11)
                            {
                                // MainIndex 11 draws yearly bars only up to mainManNen. d ends up
                                // holding the last year's amount, and that value sets b and the
                                // label box height.
                                int d = 0;
                                for (int i = 0; i < mainManNen - keiNen; i++)
                                {
                                    d = PrintMath.GetMainAmant(i, polNo);
                                    float h = (float)Math.Round(d / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                    if (h > 0)
                                    {
                                        RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - h, haba, h);
                                        g.FillRectangle(Brushes.IndianRed, r);
                                    }
                                }
                                b = (float)Math.Round(d / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                if (b >= 12)
                                {
                                    RectangleF r = new RectangleF(x + 71 + 4, y + 247 - b, haba * (mainManNen - keiNen), b);
                                    string values = mitem.KindName;
                                    g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                }
                            }
                            else if (mitem.MainIndex == 12)
                            {
                                // MainIndex 12 keeps the first year's amount in c. That amount
                                // then sets b and the label height, while each year's bar uses its
                                // own amount.
                                int d = 0;
                                for (int i = 0; i < mainMan - keiNen; i++)
                                {
                                    float h;
                                    d = PrintMath.GetMainAmant(i, polNo);
                                    if (i == 0)
                                    {
                                        c = d;
                                    }
                                    h = (float)Math.Round(d * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero);
                                    if (!(h > 0))
                                    {
                                        continue;
                                    }
                                    {
                                        RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - h, haba, h);
                                        // Years inside the first term get the darker red gradient,
                                        // and later renewal years get the lighter salmon gradient.
                                        if (i + keiNen < mainManNen)
                                        {
                                            LinearGradientBrush brs = new LinearGradientBrush(r, Color.IndianRed, Color.LightCoral, LinearGradientMode.Horizontal);
                                            g.FillRectangle(brs, r);
                                            brs.Dispose();
                                        }
                                        else
                                        {
                                            LinearGradientBrush brs = new LinearGradientBrush(r, Color.LightSalmon, Color.MistyRose, LinearGradientMode.Horizontal);
                                            g.FillRectangle(brs, r);
                                            brs.Dispose();
                                        }
                                    }
                                }
                                b = (float)Math.Round(c * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero);
                                if (b >= 12)
                                {
                                    RectangleF r = new RectangleF(x + 71 + 4, y + 247 - b, haba * (mainManNen - keiNen), b);
                                    string values = mitem.KindName;
                                    g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                }
                            }
                            else if (mitem.MainIndex == 13)
                            {
                                // MainIndex 13 draws bars of one constant height, Amant ×
                                // MainLep1, for every year up to mainMan. The colour turns lighter
                                // after mainManNen, as in the previous branch.
                                b = (float)Math.Round(mitem.Amant * mitem.MainLep1 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero);
                                for (int i = 0; i < mainMan - keiNen; i++)
                                {
                                    RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - b, haba, b);
                                    if (i + keiNen < mainManNen)
                                    {
                                        LinearGradientBrush brs = new LinearGradientBrush(r, Color.IndianRed, Color.LightCoral, LinearGradientMode.Horizontal);
                                        g.FillRectangle(brs, r);
                                        brs.Dispose();
                                    }
                                    else
                                    {
                                        LinearGradientBrush brs = new LinearGradientBrush(r, Color.LightSalmon, Color.MistyRose, LinearGradientMode.Horizontal);
                                        g.FillRectangle(brs, r);
                                        brs.Dispose();
                                    }
                                }

                                {
                                    // Unlike the other branches, the label box here spans the full
                                    // drawn range up to mainMan.
                                    RectangleF r = new RectangleF(x + 71 + 4, y + 247 - b, haba * (mainMan - keiNen), b);
                                    string values = mitem.KindName;
                                    if (b >= 12)
                                    {
                                        g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                    }
                                }
                            }
                            else
                            {
                                // All remaining main kinds draw one solid bar across the first
                                // term, from keiNen to mainManNen. MainIndex 15 uses khaki and a
                                // fixed caption; the others use red and KindName.
                                b = (float)Math.Round(mitem.Amant / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                RectangleF r = new RectangleF(x + 71, y + 247 - b, haba * (mainManNen - keiNen), b);
                                string values;

                                if (mitem.MainIndex == 15)
                                {
                                    g.FillRectangle(Brushes.DarkKhaki, r);
                                    hb = new HatchBrush(HatchStyle.DottedDiamond, Color.DarkKhaki, Color.White);
                                    pen.Color = Color.Khaki;
                                    values = "がん死亡";
                                }
                                else
                                {
                                    g.FillRectangle(Brushes.IndianRed, r);
                                    hb = new HatchBrush(HatchStyle.DottedDiamond, Color.IndianRed, Color.White);
                                    pen.Color = Color.DarkSalmon;
                                    values = mitem.KindName;
                                }
                                if (b >= 12)
                                {
                                    g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                }
                                // For a renewing item, hatched boxes repeat the bar for each
                                // following term. They are inset by half a pixel and one pixel so
                                // the 1-pixel outline stays inside the bar's area.
                                if (mitem.Kousin == 1)
                                {
                                    pen.Width = 1;
                                    r.Y = r.Y + 0.5f;
                                    r.Width = r.Width - 1;
                                    r.Height = r.Height - 1;
                                    // Example: keiNen 30, a 15-year term and mainkoMan 80 give
                                    // Math.Floor(50 / 15) = 3. The loop draws boxes at c = 135 and
                                    // c = 270 (haba 9), and the final box starts at 405 with a
                                    // width of 450 − 405 − 1 = 44 px, covering the last partial
                                    // term.
                                    kousinkaisuu = (int)Math.Floor((mainkoMan - keiNen) / (double)(mainManNen - keiNen));
                                    for (int i = 1; i < kousinkaisuu; i++)
                                    {
                                        c = i * (mainManNen - keiNen) * haba;
                                        r.X = x + 71 + c + 0.5f;
                                        g.FillRectangle(hb, r);
                                        g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                                    }
                                    // c still holds the last loop offset, or its earlier value
                                    // when the loop did not run. Adding one term moves it to the
                                    // start of the final box, which is then cut short at
                                    // mainkoMan.
                                    c = c + (mainManNen - keiNen) * haba;
                                    r.X = x + 71 + c + 0.5f;
                                    r.Width = (mainkoMan - keiNen) * haba - c - 1;
                                    g.FillRectangle(hb, r);
                                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                                }
                                hb.Dispose();
                            }
                        }

                        //特約
                        float s = b;
                        c = 0;
                        // The special items are stacked in position order 0 to 6. Items with an
                        // amount of zero or less are skipped before s changes, so they leave no
                        // gap. Colours come from the position k through mCol and its companion
                        // functions.
                        for (int k = 0; k <= 6; k++)
                        {
                            float th = 0;
                            float mh = 0;
                            float sh = 0;
                            int tTekiAmount = splist[k].Amnt;
                            int taniGaku = splist[k].SpeLep1;
                            if (tTekiAmount <= 0)
                            {
                                continue;
                            }
                            int kindIndex = KindName.TokuIndex(splist[k].SpeKind);
                            int yoteiIndex = splist[k].NenIndex;
                            int manryoTeiki = Validation.IntManryo(splist[k].Manryo, yoteiIndex, keiNen);
                            int syuryo = Validation.IntManryo(splist[k].Syuryo);
                            // ki is the last age drawn for this item: Syuryo when renewing, the
                            // term end otherwise. Only kinds 11 and 13 use it.
                            int ki;
                            using (SolidBrush brush = new SolidBrush(mCol(k)))
                            {
                                if (splist[k].Kousin == 1)//特約更新
                                {
                                    ki = syuryo;
                                }
                                else
                                {
                                    ki = manryoTeiki;
                                }
                                // Kind 0 draws an arrow like the main arrow. If the main item was
                                // an arrow (t > 0), its inset sh reuses t so both points share the
                                // same horizontal run into x 700; otherwise the item's own half
                                // height is used.
                                if (kindIndex == 0)
                                {
                                    th = (float)Math.Round(tTekiAmount / scelMax * 100.0, 6, MidpointRounding.AwayFromZero);
                                    mh = th * 2;
                                    PointF p1 = new PointF(x + 71, y + 247 - s - mh);

                                    if (t > 0)
                                    {
                                        sh = t;
                                    }
                                    else
                                    {
                                        sh = th;
                                    }

                                    PointF p2 = new PointF(x + 700 - sh, y + 247 - s - mh);
                                    PointF p3 = new PointF(x + 700, y + 247 - s - th);

                                    PointF p4 = new PointF(x + 700 - sh, y + 247 - s);
                                    PointF p5 = new PointF(x + 71, y + 247 - s);
                                    PointF[] pp = { p1, p2, p3, p4, p5 };
                                    g.FillPolygon(brush, pp);
                                    string values = splist[k].SpeName;
                                    RectangleF r = new RectangleF(x + 71 + 200, y + 247 - s - th - 10, 135, 20);
                                    if (mh >= 12)
                                    {
                                        g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                    }
                                }

                                // Kinds 7 to 10 draw one solid bar over the item's term. If the
                                // item renews, hatched boxes follow for each later term, with the
                                // same layout arithmetic as the main bar's renewal boxes.
                                if (kindIndex >= 7 && kindIndex <= 10)
                                {
                                    //災害,障害特定,入院
                                    mh = (float)Math.Round(tTekiAmount / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                    RectangleF r = new RectangleF(x + 71, y + 247 - s - mh, haba * (manryoTeiki - keiNen), mh);
                                    g.FillRectangle(brush, r);
                                    // Sets the outline colour used for the hatched renewal boxes
                                    // of this item.
                                    pen.Color = mbCol(k);
                                    string values = splist[k].SpeName;
                                    if (mh >= 12)
                                    {
                                        g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                    }

                                    if (splist[k].Kousin == 1)
                                    {
                                        pen.Width = 1;
                                        r.Y = r.Y + 0.5f;
                                        r.Width = r.Width - 1;
                                        r.Height = r.Height - 1;
                                        kousinkaisuu = (int)Math.Floor((syuryo - keiNen) / (double)(manryoTeiki - keiNen));
                                        hb = new HatchBrush(HatchStyle.DottedDiamond, mCol(k), Color.White);
                                        c = 0;
                                        for (int i = 1; i < kousinkaisuu; i++)
                                        {
                                            c = i * (manryoTeiki - keiNen) * haba;
                                            r.X = x + 71 + c + 0.5f;
                                            g.FillRectangle(hb, r);
                                            g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                                        }
                                        c = c + (manryoTeiki - keiNen) * haba;
                                        r.X = x + 71 + c + 0.5f;
                                        r.Width = (syuryo - keiNen) * haba - c - 1;
                                        g.FillRectangle(hb, r);
                                        g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                                        hb.Dispose();
                                    }
                                }

                                // Kind 11 draws one bar per year up to ki, solid inside the first
                                // term and 50% hatched after it. The stacking height mh comes from
                                // Amnt, not from the yearly values.
                                if (kindIndex == 11)
                                {
                                    //通院
                                    for (int i = 0; i < ki - keiNen; i++)
                                    {
                                        float bh = (float)Math.Round(PrintMath.GetSpeAmant(i, polNo, k) / scelMax * 200f, 6, MidpointRounding.AwayFromZero);
                                        if (bh <= 0)
                                        {
                                            continue;
                                        }
                                        if (i < manryoTeiki - keiNen)
                                        {
                                            RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - s - bh, haba, bh);
                                            g.FillRectangle(brush, r);
                                        }
                                        else
                                        {
                                            hb = new HatchBrush(HatchStyle.Percent50, mCol(k), Color.White);
                                            RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - s - bh, haba, bh);
                                            g.FillRectangle(hb, r);
                                            hb.Dispose();
                                        }
                                    }

                                    mh = (float)Math.Round(tTekiAmount / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                    if (mh >= 12)
                                    {
                                        RectangleF r = new RectangleF(x + 71 + 4, y + 247 - s - mh, haba * (manryoTeiki - keiNen), mh);
                                        string values = splist[k].SpeName;
                                        g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                    }
                                }
                                // Kind 12 draws yearly bars only within the first term. bh keeps
                                // the last year's amount, and that value sets both the label
                                // height and this item's stacking height.
                                if (kindIndex == 12)
                                {
                                    //災害入院
                                    float bh = 0;
                                    for (int i = 0; i < manryoTeiki - keiNen; i++)
                                    {
                                        bh = PrintMath.GetSpeAmant(i, polNo, k);
                                        float m = (float)Math.Round(bh / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                        if (m <= 0)
                                        {
                                            continue;
                                        }
                                        {
                                            RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - s - m, haba, m);
                                            g.FillRectangle(brush, r);
                                        }
                                    }

                                    mh = (float)Math.Round(bh / scelMax * 200.0, 6, MidpointRounding.AwayFromZero);
                                    if (mh >= 12)
                                    {
                                        RectangleF r = new RectangleF(x + 71 + 4, y + 247 - s - mh, haba * (manryoTeiki - keiNen), mh);
                                        string values = splist[k].SpeName;
                                        g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                    }
                                }
                            }
                            // Kind 13 draws gradient bars per year up to ki, with the saCol/sbCol
                            // pair after the first term. The first year's amount, bb, sets its
                            // stacking height.
                            if (kindIndex == 13)
                            {
                                //定額入院(終身)
                                float bb = 0;
                                for (int i = 0; i < ki - keiNen; i++)
                                {
                                    int n = PrintMath.GetSpeAmant(i, polNo, k);
                                    if (i == 0)
                                    {
                                        bb = n;
                                    }
                                    mh = (float)Math.Round(n * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero);
                                    if (!(mh > 0))
                                    {
                                        continue;
                                    }
                                    {
                                        RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - s - mh, haba, mh);
                                        if (i < manryoTeiki - keiNen)
                                        {
                                            LinearGradientBrush brs = new LinearGradientBrush(r, mCol(k), mbCol(k), LinearGradientMode.Horizontal);
                                            g.FillRectangle(brs, r);
                                            brs.Dispose();
                                        }
                                        else
                                        {
                                            LinearGradientBrush brs = new LinearGradientBrush(r, saCol(k), sbCol(k), LinearGradientMode.Horizontal);
                                            g.FillRectangle(brs, r);
                                            brs.Dispose();
                                        }
                                    }
                                }
                                mh = (float)Math.Round(bb * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero);
                                if (mh >= 12)
                                {
                                    RectangleF r = new RectangleF(x + 71 + 4, y + 247 - s - mh, haba * (manryoTeiki - keiNen), mh);
                                    string values = splist[k].SpeName;
                                    g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                }
                            }
                            // Kind 14 draws a constant-height gradient, Amnt × SpeLep1, over the
                            // first term. If the item renews, it continues in the lighter gradient
                            // up to Syuryo.
                            if (kindIndex == 14)
                            {
                                //傷害通院(終身更新)
                                mh = (float)Math.Round((double)tTekiAmount * taniGaku * 200 / scelMax, 6, MidpointRounding.AwayFromZero);
                                for (int i = 0; i < manryoTeiki - keiNen; i++)
                                {
                                    RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - s - mh, haba, mh);
                                    LinearGradientBrush brs = new LinearGradientBrush(r, mCol(k), mbCol(k), LinearGradientMode.Horizontal);
                                    g.FillRectangle(brs, r);
                                    brs.Dispose();
                                }
                                {
                                    RectangleF r = new RectangleF(x + 71 + 4, y + 247 - s - mh, haba * (manryoTeiki - keiNen), mh);
                                    string values = splist[k].SpeName;
                                    if (mh >= 12)
                                    {
                                        g.DrawString(values, font, Brushes.Black, r, drawFormat);
                                    }
                                }
                                if (splist[k].Kousin == 1)
                                {
                                    for (int i = manryoTeiki - keiNen; i < syuryo - keiNen; i++)
                                    {
                                        RectangleF r = new RectangleF(x + 71 + haba * i, y + 247 - s - mh, haba, mh);
                                        LinearGradientBrush brs = new LinearGradientBrush(r, saCol(k), sbCol(k), LinearGradientMode.Horizontal);
                                        g.FillRectangle(brs, r);
                                        brs.Dispose();
                                    }
                                }
                            }
                            // Kinds with no branch above (for example 1 to 6) leave mh at 0 and
                            // take no vertical space. Kind 12 stacks by its last-year height, and
                            // kind 13 by its first-year height.
                            s += mh;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the contract table between the two pictures. Row 16 is a spacer, row 17 holds
        /// company, product and age, row 18 is a spacer, row 19 holds column headings, rows 20 and
        /// 21 hold the main item, rows 22 to 28 hold the seven special items, row 29 holds the
        /// premium, row 30 is a spacer, rows 31 to 35 form a five-row box, and row 36 is a spacer.
        /// Columns 2 to 9 carry the data, and column 1 carries the merged side labels.
        /// </summary>
        private void Diagram(ExcelWorksheet sheet)
        {
            int row = 16; //エクセル行 
            sheet.Row(row).Height = 7.5;
            row += 1;
            sheet.Row(row).Height = 17.25;
            // The array named font holds cell texts, not fonts. The labels sit at even indices and
            // the values at odd ones.
            string[] font = { "保険会社", "", "商品名", "", "契約年齢", "" };
            font[1] = MyDoc.Pitems[polNo].CompName;
            font[3] = MyDoc.Pitems[polNo].TradName;

            // Maps items 0 to 5 to columns 1, 3, 5, 6, 8 and 9. Items 0, 1 and 3 are merged with
            // the column to their right, so the row reads: label (1–2), company (3–4), label (5),
            // product (6–7), label (8), age (9).
            for (int i = 0; i < 6; i++)
            {
                int col = 1;
                if (i == 1)
                {
                    col = 3;
                }
                if (i == 2)
                {
                    col = 5;
                }
                if (i == 3)
                {
                    col = 6;
                }
                if (i == 4)
                {
                    col = 8;
                }
                if (i == 5)
                {
                    col = 9;
                }
                ExcelRange range = sheet.Cells[row, col];
                if (i < 5)
                {
                    range.Value = font[i];
                }
                else
                {
                    // The age is stored as a number with a custom format, so 35 displays as 満35歳
                    // while the cell stays numeric.
                    range.Value = keiNen;
                    range.Style.Numberformat.Format = "満#歳";
                }
                if (i < 2 || i == 3)
                {
                    range = sheet.Cells[row, col, row, col + 1];
                    range.Merge = true;
                }
                // Only the label cells, at even indices, switch to the Mincho font.
                if (i % 2 == 0)
                {
                    range.Style.Font.Name = "ＭＳ Ｐ明朝";
                }

                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);

            }

            row += 1;
            sheet.Row(row).Height = 7.5;
            row += 1;
            sheet.Row(row).Height = 17.25;
            // Headings fill columns 1, 2, 4, 5, 6 and 7. The type heading is merged over columns
            // 2–3, matching the kind-name cells below, and the note heading over columns 7–9.
            font = new[] { "", "保険種類", "保険金額", "保険期間", "自動更新", "備考" };
            for (int i = 0; i < 6; i++)
            {
                int col = i + 1;
                if (i > 1)
                {
                    col += 1;
                }
                ExcelRange range = sheet.Cells[row, col];
                range.Value = font[i];
                if (i == 1)
                {
                    range = sheet.Cells[row, col, row, col + 1];
                    range.Merge = true;
                }

                if (i == 5)
                {
                    range = sheet.Cells[row, col, row, col + 2];
                    range.Merge = true;
                }
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Font.Name = "ＭＳ Ｐ明朝";
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);

            }

            row += 1;
            sheet.Row(row).Height = 19.5;
            sheet.Row(row + 1).Height = 19.5;
            // 主契約 is merged down the two main rows. 主な特約 is merged down the seven special-item
            // rows, which start two rows lower.
            font = new[] { "主契約", "主な特約" };
            for (int i = 0; i < 2; i++)
            {
                ExcelRange range;
                if (i == 0)
                {
                    range = sheet.Cells[row, 1];
                    range.Value = font[i];
                    range = sheet.Cells[row, 1, row + 1, 1];
                    range.Merge = true;
                }
                else
                {
                    range = sheet.Cells[row + 2, 1];
                    range.Value = font[i];
                    range = sheet.Cells[row + 2, 1, row + 8, 1];
                    range.Merge = true;//範囲を結合又は解除します。
                }
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.WrapText = true;
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            }
            font = new string[5];
            font[0] = mitem.KindName;

            // MainIndex 5 shows 積立金に応ず instead of an amount. Every other kind shows Amant with
            // thousands separators and 万円.
            if (mitem.MainIndex == 5)
            {
                font[1] = "積立金に応ず";
            }
            else
            {
                font[1] = mitem.Amant.ToString("#,0") + "万円";
            }

            // A renewing main item shows the term length in years and the age renewals stop at. A
            // non-renewing one shows 終身 for 105 or the end age, and leaves the second period cell
            // empty.
            if (mitem.Kousin == 1)
            {
                font[2] = (mainManNen - keiNen) + "年間";
                font[3] = mainkoMan + "歳まで";
            }
            else
            {
                if (mainManNen == 105)
                {
                    font[2] = "終身";
                }
                else
                {
                    font[2] = mainManNen + "歳まで";
                }
                font[3] = ""; //満了年齢
            }

            font[4] = mitem.Biko;
            bool zensoku = false;
            // For MainIndex 2, 3, 14 and 15, the two main rows are used separately: the kind and
            // amount go on the first row, and 入院日額 with Nyuin in yen goes on the second.
            if (mitem.MainIndex == 2 || mitem.MainIndex == 3 || mitem.MainIndex == 14 || mitem.MainIndex == 15)
            {
                zensoku = true;
            }

            // Maps items 0 to 4 to columns 2, 4, 5, 6 and 7. The kind name spans columns 2–3 and
            // the note spans 7–9, and each spans both main rows unless the two-row split above
            // applies.
            for (int i = 0; i < 5; i++)
            {
                int col = i + 2;
                if (i > 0)
                {
                    col += 1;
                }

                ExcelRange range = sheet.Cells[row, col];
                range.Value = font[i];
                if (i == 0)
                {
                    if (zensoku)
                    {
                        range = sheet.Cells[row, col, row, col + 1];
                        range.Merge = true;
                        range = sheet.Cells[row + 1, col];
                        range.Value = "(入院日額)";
                        range = sheet.Cells[row + 1, col, row + 1, col + 1];
                        range.Merge = true;
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                        // range is reset to the full two-row block so that BorderAround frames
                        // both rows as one cell.
                        range = sheet.Cells[row, col, row + 1, col + 1];
                    }
                    else
                    {
                        range = sheet.Cells[row, col, row + 1, col + 1];
                        range.Merge = true;
                    }
                }

                if (i == 1)
                {
                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    if (zensoku)
                    {
                        range = sheet.Cells[row + 1, col];
                        range.Value = mitem.Nyuin.ToString("#,0") + "円";
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                        // No merge here, because the two rows hold different values; the two-row
                        // range only feeds the border drawn below.
                        range = sheet.Cells[row, col, row + 1, col];
                    }
                    else
                    {
                        range = sheet.Cells[row, col, row + 1, col];
                        range.Merge = true;
                    }
                }

                if (i == 2 || i == 3)
                {
                    range = sheet.Cells[row, col, row + 1, col];
                    range.Merge = true;
                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                }
                if (i == 4)
                {
                    range = sheet.Cells[row, col, row + 1, col + 2];
                    range.Merge = true;
                }
                range.Style.WrapText = true;
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            }

            // Moves row onto the second main row. The loop then advances once more before writing,
            // so the special items land on the seven rows that follow.
            row += 1;
            for (int i = 0; i < 7; i++)
            {
                row += 1;
                sheet.Row(row).Height = 17.25;
                SpeItem item = splist[i];
                int ti = KindName.TokuIndex(item.SpeKind);
                int yo = Validation.GetSpeMankiAge(polNo,i,0);
                int syu = Validation.GetSpeMankiAge(polNo, i, 1);
                font = new string[5];

                font[0] = item.SpeName;
                if (item.Amnt > 0)
                {
                    // Combines a prefix and a unit chosen by kind. Example: kind 2 with Amnt 5,000
                    // shows 日額5,000円, and kind 13 with Amnt 100 shows 年額100万円. An item with a
                    // non-positive amount leaves the cell empty.
                    font[1] = SpeGak(ti) + item.Amnt.ToString("#,0") + SpeTan(ti);
                }

                // The period columns follow the same rules as for the main item, using the item's
                // own GetSpeMankiAge ages.
                if (ti < 100)
                {
                    //入院以外
                    if (item.Kousin == 1)
                    {
                        font[2] = (yo - keiNen) + "年間";
                        font[3] = syu + "歳まで";
                    }
                    else
                    {
                        if (yo == 105)
                        {
                            font[2] = "終身";
                        }
                        else
                        {
                            font[2] = yo + "歳まで";
                        }
                    }
                }
                font[4] = item.Biko;

                for (int j = 0; j < 5; j++)
                {
                    int col = j + 2;
                    if (j > 0)
                    {
                        col += 1;
                    }

                    ExcelRange range = sheet.Cells[row, col];
                    range.Value = font[j];
                    if (j == 0)
                    {
                        range = sheet.Cells[row, col, row, col + 1];
                        range.Merge = true;
                    }

                    if (j == 4)
                    {
                        range = sheet.Cells[row, col, row, col + 2];
                        range.Merge = true;
                    }

                    if (j == 1)
                    {
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    }

                    if (j == 2 || j == 3)
                    {
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }

                    range.Style.WrapText = true;
                    // Only the left and right borders are set, so the seven rows read as one
                    // continuous block framed by the rows above and below it.
                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                }
            }

            row += 1;
            sheet.Row(row).Height = 17.25;
            font = new[] { "契約時保険料", "", "払済年齢", "" };

            string mo;
            // Harai 2 is shown as annual, 1 as half-yearly, and any other value as monthly,
            // followed by the first-age premium from peysuii[0].
            if (MyDoc.PLists[polNo].Harai == 2)
            {
                mo = "年払";
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                mo = "半年払";
            }
            else
            {
                mo = "月払";
            }

            double pei = peysuii[0].Pei;
            font[1] = mo + "　" + pei.ToString("#,0") + "円";

            // 105 prints 終身払. Otherwise a renewing main item prints 全期間 instead of an age.
            if (sumiNen == 105)
            {
                font[3] = "終身払";
            }
            else if (mitem.Kousin == 1)
            {
                font[3] = "全期間";
            }
            else
            {
                font[3] = sumiNen + "歳";
            }

            // Places the four cells at columns 1, 4, 7 and 9: label (1–3), mode and premium (4–6),
            // label (7–8), value (9).
            for (int i = 0; i < 4; i++)
            {
                int col = i + 1;
                if (i == 1)
                {
                    col += 2;
                }
                if (i == 2)
                {
                    col += 4;
                }
                if (i == 3)
                {
                    col += 5;
                }
                ExcelRange range = sheet.Cells[row, col];
                range.Value = font[i];
                if (i == 0 || i == 1)
                {
                    range = sheet.Cells[row, col, row, col + 2];
                    range.Merge = true;
                }
                if (i == 2)
                {
                    range = sheet.Cells[row, col, row, col + 1];
                    range.Merge = true;
                }
                if (i == 0 || i == 2)
                {
                    range.Style.Font.Name = "ＭＳ Ｐ明朝";
                }
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            }

            row += 1;
            sheet.Row(row).Height = 7.5; //空白行
            // iBori counts how many renewals happen after the first term, and iHenka is the term
            // length in years. They come from the main item when it renews, otherwise from the
            // first renewing special item, and both stay 0 if nothing renews.
            int iBori;
            int iHenka;
            if (mitem.Kousin == 1)
            {
                // Example: keiNen 30, mainManNen 40 and mainkoMan 80 give ceil(50 / 10) − 1 = 4
                // renewals every 10 years.
                iBori = (int)Math.Ceiling((mainkoMan - keiNen) / (double)(mainManNen - keiNen)) - 1;
                iHenka = mainManNen - keiNen;
            }
            else
            {
                iBori = 0;
                iHenka = 0;
                // IntManryo is evaluated for every position, but only the first item with Kousin
                // == 1 sets the counts before break.
                for (int i = 0; i <= 6; i++)
                {
                    int yoteiIndex = splist[i].NenIndex;
                    int manryoTeiki = Validation.IntManryo(splist[i].Manryo, yoteiIndex, keiNen);
                    int syuryo = Validation.IntManryo(splist[i].Syuryo);
                    if (splist[i].Kousin != 1)
                    {
                        continue;
                    }
                    iBori = (int)Math.Ceiling((syuryo - keiNen) / (double)(manryoTeiki - keiNen)) - 1;
                    iHenka = manryoTeiki - keiNen;
                    break;
                }
            }

            // With renewals, the five-row box lists an estimated premium at each renewal age.
            // Without renewals, it holds the main item's comment, or stays empty with only a
            // border.
            if (iBori > 0)
            {
                row += 1;
                for (int i = 0; i < 5; i++)
                {
                    sheet.Row(row + i).Height = 17.25;
                }
                {
                    ExcelRange range = sheet.Cells[row, 1, row + 4, 9];
                    range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                }
                {
                    ExcelRange range = sheet.Cells[row, 2];
                    range.Value = "更新後の保険料(推定)";
                }

                // Entries fill a grid four deep: indices 0–3 go down column 2, 4–7 down column 4,
                // 8–11 down column 6 and 12–15 down column 8. At each new column, row steps back
                // three to the first entry row. Example: iBori 6 fills rows 1–4 of column 2 and
                // rows 1–2 of column 4, counted below the heading row.
                for (int i = 0; i < iBori; i++)
                {
                    int col = 2;
                    if (i < 4)
                    {
                        row += 1;
                    }
                    else if (i < 8)
                    {
                        col += 2;
                        if (i == 4)
                        {
                            row -= 3;
                        }
                        else
                        {
                            row += 1;
                        }
                    }
                    else if (i < 12)
                    {
                        col += 4;
                        if (i == 8)
                        {
                            row -= 3;
                        }
                        else
                        {
                            row += 1;
                        }
                    }
                    else if (i < 16)
                    {
                        col += 6;
                        if (i == 12)
                        {
                            row -= 3;
                        }
                        else
                        {
                            row += 1;
                        }
                    }

                    ExcelRange range = sheet.Cells[row, col];
                    // The premium at renewal i + 1 is read at index iHenka × (i + 1), the offset
                    // from keiNen. Example: with a 10-year term and keiNen 30, the entries show
                    // ages 40, 50, 60 and so on. The index must stay below 100 − keiNen.
                    var bh = peysuii[iHenka * (i + 1)].Pei;
                    range.Value = (iHenka * (i + 1) + keiNen) + "歳時" + "　約" + bh.ToString("#,0") + "円";

                }
            }
            else
            {
                row += 1;
                for (int i = 0; i < 5; i++)
                {
                    sheet.Row(row + i).Height = 17.25;
                }
                if (!string.IsNullOrEmpty(mitem.Coment))
                {
                    ExcelRange range = sheet.Cells[row, 1];
                    range.Value = mitem.Coment;
                    range = sheet.Cells[row, 1, row + 4, 9];
                    range.Merge = true;
                    range.Style.WrapText = true;
                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                    range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                }
                else
                {
                    ExcelRange range = sheet.Cells[row, 1, row + 4, 9];
                    range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                }
            }
            // A thin spacer on row 36, directly above the premium picture anchored at zero-based
            // row 36.
            sheet.Row(36).Height = 7.5;
        }

        /// <summary>
        /// Paints the premium chart: one gradient bar per entry in peysuii, starting at x 59 with
        /// width haba. The vertical scale is rounded up to a multiple of 5,000, and that full value
        /// maps to the 200 px between the baseline at y 235 and the top grid line at y 35. It also
        /// draws the axis labels, five dotted grid lines, a payment-mode caption and the title.
        /// </summary>
        private void PeiGra(Graphics g, int x, int y)
        {
            float y0 = y;
            float x0 = x;
            const string fontnt = "ＭＳ Ｐゴシック";
            const int fontsz = 9;

            Font font = new Font(fontnt, fontsz, FontStyle.Regular);
            StringFormat fo = new StringFormat(StringFormatFlags.NoClip)
                {LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center};
            Pen pen = new Pen(Color.Black, 0.5f);

            g.DrawRectangle(pen, x0, y0, 750, 260);

            // A very thin pen is used for the axis line, the tick marks and the dotted grid. The
            // solid outer frame has already been drawn with the thicker pen.
            pen.Width = 0.05f;
            g.DrawLine(pen, x0 + 59, y0 + 35, x0 + 59, y0 + 235);
            RectangleF r;
            int i;
            // Scans every entry for the highest premium, starting from index 0. An empty peysuii
            // throws here.
            double maxPei = peysuii[0].Pei;
            foreach (PesuiItem item in peysuii)
            {
                if (item.Pei > maxPei)
                {
                    maxPei = item.Pei;
                }
            }
            // Pscle is the axis top divided by 5,000. Example: a peak of 12,300 gives Pscle 3, so
            // the top is 15,000 and the labels step by 3,000.
            double Pscle = Math.Ceiling(maxPei / 5000.0);
            if (Pscle < 1)
            {
                Pscle = 1;
            }

            fo.Alignment = StringAlignment.Far;
            float yy = 217;
            for (i = 0; i <= 5; i++)
            {
                double y1 = Pscle * 1000 * i;

                r = new RectangleF(x0, y0 + yy, 57, 40);
                // The "#,#" format renders 0 as an empty string, so the bottom tick has no label.
                g.DrawString(y1.ToString("#,#"), font, Brushes.Black, r, fo);
                yy -= 40;
            }
            int kikan = 100;
            // Uses the same ages-to-pixels rule as the coverage chart, keiNen to 100 over 630 px,
            // but starts at x 59 instead of 71.
            float haba = (float)Math.Round(630.0 / (kikan - keiNen), 6, MidpointRounding.AwayFromZero); //(kikan - keiNen)区間の幅
            //横目盛り
            g.DrawLine(pen, x0 + 59, y0 + 235, x0 + 59 + haba * (kikan - keiNen), y0 + 235);
            string label = keiNen.ToString();
            fo.Alignment = StringAlignment.Center;
            // Each age label is three years wide and centred half a step right of its tick, which
            // puts it over the middle of that age's bar.
            r = new RectangleF(x0 + 60 - haba, y0 + 235, haba * 3, 25);
            g.DrawString(label, font, Brushes.Black, r, fo);
            for (i = 1; i <= kikan - keiNen; i++)
            {
                float xx = haba * i;
                g.DrawLine(pen, x0 + 59 + xx, y0 + 231, x0 + 59 + xx, y0 + 235);
                // Labels every fifth year, but not within four years of the right end, where the
                // (歳) caption sits. Example: keiNen 30 gives labels at offsets 5 to 65, that is
                // ages 35 to 95.
                if (i >= 5 && i < kikan - keiNen - 4 && Math.IEEERemainder(i, 5) == 0)
                {
                    r = new RectangleF(x0 + 60 + xx - haba, y0 + 235, haba * 3, 25);
                    label = string.Format("{0}", keiNen + i);
                    g.DrawString(label, font, Brushes.Black, r, fo);
                }
            }
            // 目盛り線
            pen.DashStyle = DashStyle.Dot;
            yy = 35;
            for (i = 0; i < 5; i++)
            {
                g.DrawLine(pen, x0 + 59, y0 + yy, x0 + 59 + haba * (kikan - keiNen), y0 + yy);
                yy += 40;
            }
            // The caption follows Harai: 0 is monthly, 1 is half-yearly, and any other value is
            // annual.
            if (MyDoc.PLists[polNo].Harai == 0)
            {
                label = "月額(円)";
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                label = "半年額(円)";
            }
            else
            {
                label = "年額(円)";
            }
            r = new RectangleF(x0, y0, 70, 30);
            g.DrawString(label, font, Brushes.Black, r, fo);
            label = "(歳)";
            r = new RectangleF(x0 + 670, y0 + 235, 30, 25);
            g.DrawString(label, font, Brushes.Black, r, fo);
            label = "保 険 料 の 推 移";
            Font font11 = new Font(fontnt, 11, FontStyle.Regular);
            r = new RectangleF(x0 + 284, y0 + 5, 200, 25);
            g.FillRectangle(Brushes.GreenYellow, r);
            r.Height = r.Height + 3;
            g.DrawString(label, font11, Brushes.Black, r, fo);

            i = 0;
            foreach (PesuiItem item in peysuii)
            {
                if (item.Pei > 0)
                {
                    // Bar height is Pei / (Pscle × 5,000) × 200. Example: with Pscle 3, a premium
                    // of 12,300 gives 164 px. Entries of zero or less still advance i, so later
                    // bars keep their age positions.
                    var per = (float)Math.Round(item.Pei * 200 / (Pscle * 5000), 6, MidpointRounding.AwayFromZero);
                    r = new RectangleF(x0 + 59 + haba * i, y0 + 235 - per, haba, per);
                    LinearGradientBrush brs = new LinearGradientBrush(r, Color.Green, Color.LightGreen, LinearGradientMode.Horizontal);
                    g.FillRectangle(brs, x0 + 59 + haba * i, y0 + 235 - per, haba, per);
                    brs.Dispose();
                }
                i++;
            }
            font.Dispose();
            font11.Dispose();
            fo.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Sums the amounts that set the coverage chart's axis scale when the main kind is not 3, 4
        /// or 15. Each main or special kind contributes one chosen value: a unit amount times a
        /// multiplier for kinds 13 (main) and 14 (special), the first year's amount for main 12 and
        /// special 13, the last year's amount for main 11 and special 12, and the plain amount
        /// otherwise.
        /// </summary>
        private int TotalAmant()
        {
            int iAmount = 0;

            // mainita is the number of years covered, counting renewals when the main item renews.
            // It selects the last year's amount for MainIndex 11.
            int mainita;//主契約終了年齢
            if (mitem.Kousin == 1)
            {
                //主契約更新
                mainita = mainkoMan - keiNen;
            }
            else
            {
                mainita = mainManNen - keiNen;
            }

            // Main kinds 3, 4 and 15 add nothing here; SyokenHosyo scales those charts from Amant
            // alone.
            if (mitem.MainIndex != 3 && mitem.MainIndex != 4 && mitem.MainIndex != 15)
            {
                if (mitem.MainIndex == 13)//定額
                {
                    iAmount += mitem.Amant * mitem.MainLep1;
                }
                else if (mitem.MainIndex == 12)//逓増
                {
                    iAmount += PrintMath.GetMainAmant(0, polNo);
                }
                else if (mitem.MainIndex == 11)//逓減
                {
                    iAmount += PrintMath.GetMainAmant(mainita - 1, polNo);
                }
                else
                {
                    iAmount += mitem.Amant;
                }
            }


            for (int k = 0; k <= 6; k++)
            {
                int yoteiIndex = splist[k].NenIndex;
                int manyoTeiki = Validation.IntManryo(splist[k].Manryo, yoteiIndex, keiNen);
                int syuryo = Validation.IntManryo(splist[k].Syuryo);

                // spEita is the number of years covered by the special item, including renewals
                // when Kousin == 1. It picks the last year's amount for kind 12.
                int spEita;//特約終了年齢
                if (splist[k].Kousin == 1)
                {
                    //特約更新
                    spEita = syuryo - keiNen;
                }
                else
                {
                    spEita = manyoTeiki - keiNen;
                }


                int kindIndex = KindName.TokuIndex(splist[k].SpeKind);
                int tAmount = splist[k].Amnt;
                int tanigaku = splist[k].SpeLep1;

                // Special kinds 1 to 6, and 15 and above, are left out of the total. Kinds 0 and 7
                // to 14 are added.
                if (kindIndex != 1 && kindIndex != 2 && kindIndex != 3 && kindIndex != 4 && kindIndex != 5 && kindIndex != 6 && kindIndex < 15)
                {
                    if (kindIndex == 14)
                    {
                        iAmount += tAmount * tanigaku;
                    }
                    else if (kindIndex == 13)
                    {
                        iAmount += PrintMath.GetSpeAmant(0, polNo, k);
                    }
                    else if (kindIndex == 12)
                    {
                        iAmount += PrintMath.GetSpeAmant(spEita - 1, polNo, k);
                    }
                    else
                    {
                        iAmount += tAmount;
                    }
                }
            }

            return iAmount;
        }
        /// <summary>
        /// Chooses the unit for a special item's amount in the table: 円 for kinds 1–4, 6 and 17–20,
        /// and 万円 for all others. Example: kind 6 gives 円, and kind 7 gives 万円.
        /// </summary>
        private string SpeTan(int ss)
        {
            return (ss == 1 || ss == 2 || ss == 3 || ss == 4 || ss == 6 || ss == 17 || ss == 18 || ss == 19 || ss == 20) ? "円" : "万円";
        }
        /// <summary>
        /// Chooses the prefix written before a special item's amount: 日額 for kinds 1–4, 6 and
        /// 17–20, 年額 for 13 and 14, and nothing for any other kind.
        /// </summary>
        private string SpeGak(int idx)
        {
            string sKin;
            if (idx >= 1 && idx <= 4)
            {
                sKin = "日額";
            }
            else if (idx == 6)
            {
                sKin = "日額";
            }
            else if (idx == 13 || idx == 14)
            {
                sKin = "年額";
            }
            else if (idx >= 17 && idx <= 20)
            {
                sKin = "日額";
            }
            else
            {
                sKin = "";
            }
            return sKin;
        }

        /// <summary>
        /// Main colour for the special item at stack position i, 0 to 6, used for solid fills,
        /// hatch foregrounds and gradient starts. Any other index falls back to white.
        /// </summary>
        private static Color mCol(int i)
        {  //特約バー色主
            Color ss;
            switch (i)
            {
                case 0:
                    ss = Color.CornflowerBlue; //障害死亡
                    break;
                case 1:
                    ss = Color.DarkGreen;  //障害特定
                    break;
                case 2:
                    ss = Color.DarkCyan; //先進
                    break;
                case 3:
                    ss = Color.DarkOliveGreen; //がん
                    break;
                case 4:
                    ss = Color.SteelBlue; //災害
                    break;
                case 5:
                    ss = Color.SeaGreen; //通院
                    break;
                case 6:
                    ss = Color.DarkTurquoise; //入院
                    break;
                default:
                    ss = Color.White;
                    break;
            }
            return ss;
        }
        /// <summary>
        /// Lighter partner of mCol for the same position, used as the renewal-box outline and as
        /// the end colour of first-term gradients.
        /// </summary>
        private Color mbCol(int i)
        {  //残り
            Color ss;
            switch (i)
            {
                case 0:
                    ss = Color.LightBlue; //障害死亡
                    break;
                case 1:
                    ss = Color.LightGreen;  //障害特定
                    break;
                case 2:
                    ss = Color.Cyan; //先進
                    break;
                case 3:
                    ss = Color.YellowGreen; //がん
                    break;
                case 4:
                    ss = Color.LightSteelBlue; //災害
                    break;
                case 5:
                    ss = Color.MediumSeaGreen; //通院
                    break;
                case 6:
                    ss = Color.PaleTurquoise; //入院
                    break;
                default:
                    ss = Color.White;
                    break;
            }
            return ss;
        }
        /// <summary>
        /// Start colour of the lighter gradient that kinds 13 and 14 use for years past the first
        /// term.
        /// </summary>
        private Color saCol(int i)
        { //特約残色開始色
            Color ss;
            switch (i)
            {
                case 0:
                    ss = Color.LightSteelBlue; //障害死亡
                    break;
                case 1:
                    ss = Color.SpringGreen;  //障害特定
                    break;
                case 2:
                    ss = Color.PowderBlue; //先進
                    break;
                case 3:
                    ss = Color.LimeGreen; //がん
                    break;
                case 4:
                    ss = Color.PowderBlue; //災害
                    break;
                case 5:
                    ss = Color.LightGreen; //通院
                    break;
                case 6:
                    ss = Color.LightSkyBlue; //入院
                    break;
                default:
                    ss = Color.White;
                    break;
            }
            return ss;
        }
        /// <summary>
        /// End colour paired with saCol for those later-term gradients, matched by the same
        /// position index.
        /// </summary>
        private Color sbCol(int i)
        {  //特約残色終了色
            Color ss;
            switch (i)
            {
                case 0:
                    ss = Color.Lavender; //障害死亡
                    break;
                case 1:
                    ss = Color.Honeydew;  //障害特定
                    break;
                case 2:
                    ss = Color.LightCyan; //先進
                    break;
                case 3:
                    ss = Color.Honeydew; //がん
                    break;
                case 4:
                    ss = Color.Lavender; //災害
                    break;
                case 5:
                    ss = Color.Honeydew; //通院
                    break;
                case 6:
                    ss = Color.AliceBlue; //入院
                    break;
                default:
                    ss = Color.White;
                    break;
            }
            return ss;
        }
    }
}
