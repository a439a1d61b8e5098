/*
 * Draws three single-page printed reports with System.Drawing, each onto the Graphics of the
 * PrintPageEventArgs it is given. The first is a household or corporate premium page with a bar
 * chart, a cumulative line chart and a table. The second is a corporate yearly tax-treatment
 * table. The third is a per-insured coverage page with two bar charts and a table. Each method
 * reads the static MyDoc data, builds a list of PesuiItem rows year by year through PrintMath
 * helpers, then draws headings, grid lines, text and charts at offsets from a 49,49 top-left
 * margin across a 709-wide content area. Every method creates its own fonts, string formats and
 * pens and disposes them before returning, so nothing is carried between calls.
 */
using System;
using System.Collections.Generic;

namespace VisualSeiho2
{
    /// <summary>
    /// Has no fields; each method gathers what it needs from the static MyDoc data and its event
    /// arguments at the moment it is called.
    /// </summary>
    internal class PrintDocB
    {
        /// <summary>
        /// Builds 50 yearly rows starting from MakeDate. Each row sums every contract's yearly
        /// premium into PesuiItem.Pei and keeps a running total in PesuiItem.Son. Selected years go
        /// into a two-half table, Pei is charted as bars in the upper box and Son as a line in the
        /// lower box. When MakeLepo.Parson equals "個人", rows and axes are labelled by the age of
        /// Hitems[0]; otherwise they are labelled by calendar year.
        /// </summary>
        public void TotalpeiPriDoc(System.Drawing.Printing.PrintPageEventArgs e)
        {
            // font1 is used for table cells and axis labels, font2 for the page title, font3 for
            // the two chart captions and font4 for the table headings.
            System.Drawing.Font font1 = new System.Drawing.Font("ＭＳ Ｐゴシック", 9f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font2 = new System.Drawing.Font("ＭＳ Ｐゴシック", 12f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font3 = new System.Drawing.Font("ＭＳ Ｐゴシック", 11f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font4 = new System.Drawing.Font("ＭＳ Ｐ明朝", 10f, System.Drawing.FontStyle.Regular);
            // sf1 centres text both ways in its rectangle; NoClip lets text wider than its cell
            // still be drawn in full.
            System.Drawing.StringFormat sf1 = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip)
            {
                LineAlignment = System.Drawing.StringAlignment.Center,
                Alignment = System.Drawing.StringAlignment.Center
            };
            // sf2 right-aligns and vertically centres, which lines up amounts and axis values
            // against the right edge of their cells.
            System.Drawing.StringFormat sf2 = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip)
            {
                LineAlignment = System.Drawing.StringAlignment.Center,
                Alignment = System.Drawing.StringAlignment.Far
            };
            // Every position on the page is an offset from this left/top margin; the title bar is
            // the full 709 width and 32 high.
            float left = 49;
            float top = 49;
            float width = 709;
            float height = 32;
            System.Drawing.RectangleF recTitle = new System.Drawing.RectangleF(left, top, width, height);
            e.Graphics.FillRectangle(System.Drawing.Brushes.Coral, recTitle);
            string title;
            // Parson equal to "個人" selects the household heading; any other value selects the
            // corporate heading.
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                title = "世　帯　合　計　保　険　料";
            }
            else
            {
                title = "法　人　合　計　保　険　料";
            }
            e.Graphics.DrawString(title, font2, System.Drawing.Brushes.Black, recTitle, sf1);
            System.Drawing.Pen penBlk = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
            // The upper chart box starts 47 below the title (at 96) and the lower one 308 further
            // down (at 404). Both are 300 high, and each 300-wide caption strip is centred because
            // 204.5 + 150 = 354.5, half of 709.
            float top1 = top + 47;
            e.Graphics.DrawRectangle(penBlk, left, top1, width, 300);
            recTitle = new System.Drawing.RectangleF(left + 204.5f, top1 + 8, 300, 24);
            e.Graphics.FillRectangle(System.Drawing.Brushes.Khaki, recTitle);
            title = "年 間 保 険 料 の 推 移";
            e.Graphics.DrawString(title, font3, System.Drawing.Brushes.Black, recTitle, sf1);
            float top2 = top + 355;
            e.Graphics.DrawRectangle(penBlk, left, top2, width, 300);
            recTitle = new System.Drawing.RectangleF(left + 204.5f, top2 + 8, 300, 24);
            e.Graphics.FillRectangle(System.Drawing.Brushes.Khaki, recTitle);
            title = "今 後 の 支 払 保 険 料 累 計";
            e.Graphics.DrawString(title, font3, System.Drawing.Brushes.Black, recTitle, sf1);
            // The table sits below the charts, split into two 352-wide halves with a 5-unit gap.
            // Under a 32-high header each half holds 16 rows of 22, since (384 − 32) / 22 = 16.
            // The vertical lines at +56, +112 and +232, repeated 357 further right, divide each
            // half into elapsed, age or year, yearly premium and cumulative columns.
            float top3 = top + 663;
            e.Graphics.DrawRectangle(penBlk, left, top3, 352, 384);
            e.Graphics.DrawRectangle(penBlk, left + 357, top3, 352, 384);
            e.Graphics.DrawLine(penBlk, left, top3 + 32, left + 352, top3 + 32);
            e.Graphics.DrawLine(penBlk, left + 357, top3 + 32, left + 709, top3 + 32);
            e.Graphics.DrawLine(penBlk, left + 56, top3, left + 56, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 112, top3, left + 112, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 232, top3, left + 232, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 413, top3, left + 413, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 469, top3, left + 469, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 589, top3, left + 589, top3 + 384);
            title = "経過";
            recTitle = new System.Drawing.RectangleF(left, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 357, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            // The second column heading follows the same Parson test as the nen values filled in
            // below: age for "個人", calendar year otherwise.
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                title = "世帯主 年齢";
            }
            else
            {
                title = "西　暦";
            }
            recTitle = new System.Drawing.RectangleF(left + 56, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 413, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "年 間 保 険 料";
            recTitle = new System.Drawing.RectangleF(left + 112, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 469, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "支払保険料累計";
            recTitle = new System.Drawing.RectangleF(left + 232, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 589, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            List<PesuiItem> mItems = new List<PesuiItem>();
            double tPei;
            double totalPei = 0;
            double newPei;
            double newSpe;
            int i;
            int j;
            int k;
            // MakeDate, not the system clock, is the reference year for every row, so reprinting
            // the same document gives the same figures.
            DateTime dtNow = MyDoc.MakeLepo.MakeDate;
            // j is the number of years after MakeDate's year, giving 50 rows from 0 to 49.
            for (j = 0; j < 50; j++)
            {
                tPei = 0;
                for (k = 0; k < MyDoc.Pitems.Count; k++)
                {
                    // i is the index handed to PrintMath for contract k in year j. It is
                    // GetKeiAge(k) plus the years from the Keibi year to MakeDate's year plus j;
                    // for example 35, with a Keibi year 5 years earlier and j = 2, gives i = 42.
                    DateTime keibi = MyDoc.Pitems[k].Keibi;
                    int age = Validation.GetKeiAge(k);
                    int toKei = dtNow.Year - keibi.Year;
                    i = age + toKei + j;
                    newPei = PrintMath.MainPei(i, k);
                    newSpe = PrintMath.SpePei(i, k);
                    // Harai 0 multiplies both the main and the special amount by 12 and Harai 1 by
                    // 2; any other Harai leaves them as returned before they are added to the
                    // year's total.
                    if (MyDoc.PLists[k].Harai == 0)
                    {
                        newPei *= 12;
                        newSpe *= 12;
                    }
                    else if (MyDoc.PLists[k].Harai == 1)
                    {
                        newPei *= 2;
                        newSpe *= 2;
                    }
                    tPei = tPei + newPei + newSpe;
                }
                // Pei holds the year's total over all contracts and Son the running sum up to and
                // including that year: yearly totals of 100,000, 100,000 and 120,000 give Son
                // values of 100,000, 200,000 and 320,000.
                PesuiItem pesui = new PesuiItem
                {
                    Pei = tPei
                };
                totalPei += tPei;
                pesui.Son = totalPei;
                mItems.Add(pesui);
            }
            int nen;
            string tani;
            // nen is the value printed in the second table column and tani is its unit. By default
            // these are MakeDate's year and "年"; for "個人" they are Hitems[0]'s age, computed from
            // the years alone, and "歳".
            nen = dtNow.Year;
            tani = "年";
            DateTime hBirth = MyDoc.Hitems[0].Birth;
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                nen = dtNow.Year - hBirth.Year;
                tani = "歳";
            }
            // One pass does two jobs: it tracks maPei, the largest yearly total, for the bar chart
            // scale, and it writes the table cells chosen by the row number i.
            i = 0;
            double maPei = 0;
            foreach (PesuiItem pei in mItems)
            {
                // The maximum includes rows that are never printed in the table, so the chart
                // scale covers all 50 bars.
                if (pei.Pei > maPei)
                {
                    maPei = pei.Pei;
                }
                // Row 0 is labelled as the present. Its running total is drawn one row lower
                // (+22), as is every Son in the left half, so the first cumulative cell stays
                // empty.
                if (i == 0)
                {
                    title = "現　在";
                    recTitle = new System.Drawing.RectangleF(left, top3 + 32, 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}{1}", nen, tani);
                    recTitle = new System.Drawing.RectangleF(left + 56, top3 + 32, 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 112, top3 + 32, 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 232, top3 + 32 + 22, 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i < 15)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left, top3 + 32 + (22 * i), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    nen++;
                    title = string.Format("{0}{1}", nen, tani);
                    recTitle = new System.Drawing.RectangleF(left + 56, top3 + 32 + (22 * i), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 112, top3 + 32 + (22 * i), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 232, top3 + 32 + (22 * (i + 1)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i == 15)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left, top3 + 32 + (22 * i), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    nen++;
                    title = string.Format("{0}{1}", nen, tani);
                    recTitle = new System.Drawing.RectangleF(left + 56, top3 + 32 + (22 * i), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 112, top3 + 32 + (22 * i), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 589, top3 + 32, 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i < 30)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left + 357, top3 + 32 + (22 * (i - 16)), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    nen++;
                    title = string.Format("{0}{1}", nen, tani);
                    recTitle = new System.Drawing.RectangleF(left + 413, top3 + 32 + (22 * (i - 16)), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 469, top3 + 32 + (22 * (i - 16)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 589, top3 + 32 + (22 * (i - 15)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i == 30)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left + 357, top3 + 32 + (22 * (i - 16)), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    nen++;
                    title = string.Format("{0}{1}", nen, tani);
                    recTitle = new System.Drawing.RectangleF(left + 413, top3 + 32 + (22 * (i - 16)), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 469, top3 + 32 + (22 * (i - 16)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i == 39)
                {
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 589, top3 + 32 + (22 * (i - 24)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i == 40)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left + 357, top3 + 32 + (22 * (i - 25)), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    nen += 10;
                    title = string.Format("{0}{1}", nen, tani);
                    recTitle = new System.Drawing.RectangleF(left + 413, top3 + 32 + (22 * (i - 25)), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 469, top3 + 32 + (22 * (i - 25)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                i++;
            }
            // The upper chart's y labels are placed here. k1s rounds the largest yearly total up
            // to a multiple of 250,000, and the labels rise in steps of a fifth of that. For maPei
            // 620,000, k1s is 3 and the labels climb by 150,000 to 750,000. Each label rectangle
            // is 40 high from rPlus, so its centre sits at 250, 210, … 50, on the axis and the
            // grid lines.
            float rPlus = 230;
            double k1s = System.Math.Ceiling(maPei / 250000);
            for (i = 0; i <= 5; i++)
            {
                double dai = k1s * i * 50000;
                recTitle = new System.Drawing.RectangleF(left, top1 + rPlus, 75, 40);
                e.Graphics.DrawString(dai.ToString("#,#"), font1, System.Drawing.Brushes.Black, recTitle, sf2);
                rPlus -= 40;
            }
            // recTitle still holds the last label's 75-wide rectangle; moving it up to +10 places
            // the yen unit above the highest value in the same right-aligned column.
            recTitle.Y = top1 + 10;
            recTitle.Height = 30;
            e.Graphics.DrawString("円", font1, System.Drawing.Brushes.Black, recTitle, sf2);
            // The table loop advanced nen, so it is reset to the starting year or age for the
            // x-axis labels, and tani becomes the axis caption instead of the cell unit.
            nen = dtNow.Year;
            tani = "西暦　（年）";
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                nen = dtNow.Year - hBirth.Year;
                tani = "世帯主年齢　（歳）";
            }
            recTitle = new System.Drawing.RectangleF(left + 709 - 150, top1 + 275, 140, 20);
            e.Graphics.DrawString(tani, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            // The plot area is 200 high (+50 to +250) and holds 50 slots r = 12.2 wide starting 79
            // in from the left, so the axis spans 610 units and ends at left + 689.
            penBlk.Width = 0.05f;
            e.Graphics.DrawLine(penBlk, left + 79, top1 + 50, left + 79, top1 + 250);
            float r = (float)12.2;
            width = r * 50;
            e.Graphics.DrawLine(penBlk, left + 79, top1 + 250, left + 79 + width, top1 + 250);
            // Each x label rectangle is 3r wide and starts r before its slot, so its centre falls
            // mid-slot. The first label sits under slot 0 and later ones under slots 5, 10, … 45,
            // each showing nen plus the slot number.
            recTitle = new System.Drawing.RectangleF(left + 79 - r, top1 + 255, r * 3, 25);
            e.Graphics.DrawString(nen.ToString(), font1, System.Drawing.Brushes.Black, recTitle, sf1);
            for (i = 1; i < 50; i++)
            {
                // A short tick marks each slot boundary from 1 to 49; a remainder of 0 picks the
                // multiples of 5 that also get a label.
                e.Graphics.DrawLine(penBlk, left + 79 + (r * i), top1 + 246, left + 79 + (r * i), top1 + 250);
                if (i >= 5 && System.Math.IEEERemainder(i, 5) == 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + ((i - 1) * r), top1 + 255, r * 3, 25);
                    title = string.Format("{0}", nen + i);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                }
            }
            // The five dotted grid lines at +50, +90, +130, +170 and +210 line up with the upper
            // five y labels; the solid line at +250 is the zero axis.
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            rPlus = 50;
            for (i = 0; i < 5; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79, top1 + rPlus, left + 79 + width, top1 + rPlus);
                rPlus += 40;
            }
            // The lower chart is scaled by the final running total, which is the largest one when
            // no yearly total is negative. k2s rounds it up to a multiple of 2,500,000, and the
            // labels step by 500,000 × k2s; 7,300,000 gives k2s 3 and a top label of 7,500,000.
            double k2s = System.Math.Ceiling(mItems[49].Son / 2500000);
            rPlus = 230;
            for (i = 0; i <= 5; i++)
            {
                double dai = k2s * i * 500000;
                recTitle = new System.Drawing.RectangleF(left, top2 + rPlus, 75, 40);
                e.Graphics.DrawString(dai.ToString("#,#"), font1, System.Drawing.Brushes.Black, recTitle, sf2);
                rPlus -= 40;
            }
            // As in the upper chart, the yen unit goes above the top label; tani and nen still
            // hold the caption and starting value set for the upper chart.
            recTitle.Y = top2 + 10;
            recTitle.Height = 30;
            e.Graphics.DrawString("円", font1, System.Drawing.Brushes.Black, recTitle, sf2);
            recTitle = new System.Drawing.RectangleF(left + 709 - 150, top2 + 275, 140, 20);
            e.Graphics.DrawString(tani, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            // The pen is still dotted from the upper grid, so it is switched back to solid for the
            // lower axes, keeping the 0.05 width.
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            e.Graphics.DrawLine(penBlk, left + 79, top2 + 50, left + 79, top2 + 250);
            e.Graphics.DrawLine(penBlk, left + 79, top2 + 250, left + 79 + width, top2 + 250);
            recTitle = new System.Drawing.RectangleF(left + 79 - r, top2 + 255, r * 3, 25);
            e.Graphics.DrawString(nen.ToString(), font1, System.Drawing.Brushes.Black, recTitle, sf1);
            for (i = 1; i < 50; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79 + (r * i), top2 + 246, left + 79 + (r * i), top2 + 250);
                if (i >= 5 && System.Math.IEEERemainder(i, 5) == 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + ((i - 1) * r), top2 + 255, r * 3, 25);
                    title = string.Format("{0}", nen + i);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                }
            }
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            rPlus = 50;
            for (i = 0; i < 5; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79, top2 + rPlus, left + 79 + width, top2 + rPlus);
                rPlus += 40;
            }
            // x2 carries the previous point's height for the line chart; starting at 0 makes the
            // first segment rise from the zero line at the left edge of the plot.
            float x1;
            float x2 = 0;
            i = 0;
            // These pen settings serve only the cumulative line; the bars use their own gradient
            // brushes.
            penBlk.Width = 2;
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            penBlk.Color = System.Drawing.Color.Red;
            foreach (PesuiItem pei in mItems)
            {
                // Bar height is the yearly total as a share of the axis top (k1s × 250,000), times
                // 200 units: with k1s 3, a total of 620,000 gives 165.33. Heights of zero or less
                // draw no bar.
                x1 = (float)System.Math.Round(pei.Pei * 200 / (k1s * 250000), 6, System.MidpointRounding.AwayFromZero);
                if (x1 > 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + (i * r), (top1 + 250) - x1, r, x1);
                    // Each bar gets a gradient brush sized to its own rectangle, disposed right
                    // after the fill.
                    System.Drawing.Drawing2D.LinearGradientBrush linGB1 = new System.Drawing.Drawing2D.LinearGradientBrush(recTitle, System.Drawing.Color.Green, System.Drawing.Color.LightGreen, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(linGB1, recTitle);
                    linGB1.Dispose();
                }
                // The point for running total i sits at the right edge of slot i, at a height of
                // Son × 200 / (k2s × 2,500,000). A segment joins it to the previous point at the
                // slot's left edge and is skipped only when both ends are at or below zero.
                x1 = (float)System.Math.Round(pei.Son * 200 / (k2s * 500000 * 5), 6, System.MidpointRounding.AwayFromZero);
                if (x2 > 0 || x1 > 0)
                {
                    e.Graphics.DrawLine(penBlk, left + 79 + (i * r), (top2 + 250) - x2, left + 79 + ((i + 1) * r), (top2 + 250) - x1);
                }
                i++;
                x2 = x1;
            }
            font1.Dispose(); // メモリを開放
            font2.Dispose();
            font3.Dispose();
            font4.Dispose();
            sf1.Dispose();
            sf2.Dispose();
            penBlk.Dispose();
            // Marks this page as the last one of the print job.
            e.HasMorePages = false;
        }
        /// <summary>
        /// Prints a corporate table covering 40 fiscal years from MakeDate's year. Each year sums
        /// all contracts' yearly premium, scaled by Harai as on the premium page, and their MainSon
        /// and SpeSon amounts. Each row shows the premium and the deductible amount, their
        /// difference in either the asset column or the draw-down column, and the tax effect at
        /// MakeLepo.TaxRate. The title is corporate whatever Parson holds.
        /// </summary>
        public void TotalzeiPriDoc(System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Font font1 = new System.Drawing.Font("ＭＳ Ｐゴシック", 10f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font2 = new System.Drawing.Font("ＭＳ Ｐゴシック", 12f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font3 = new System.Drawing.Font("ＭＳ Ｐゴシック", 9f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font4 = new System.Drawing.Font("ＭＳ Ｐ明朝", 10f, System.Drawing.FontStyle.Regular);
            System.Drawing.StringFormat sf1 = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip)
            {
                LineAlignment = System.Drawing.StringAlignment.Center,
                Alignment = System.Drawing.StringAlignment.Center
            };
            System.Drawing.StringFormat sf2 = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip);
            sf2.LineAlignment = System.Drawing.StringAlignment.Center;
            sf2.Alignment = System.Drawing.StringAlignment.Far;
            float left = 49;
            float top = 49;
            float width = 709;
            float height = 32;
            System.Drawing.RectangleF recTitle = new System.Drawing.RectangleF(left, top, width, height);
            e.Graphics.FillRectangle(System.Drawing.Brushes.DarkKhaki, recTitle);
            string title = "法　人　合　計　保　険　料　毎　年　の　税　務";
            e.Graphics.DrawString(title, font2, System.Drawing.Brushes.Black, recTitle, sf1);
            // The tax-rate box sits at the right edge below the title, 250 wide from left + 459
            // and split in half at left + 584.
            System.Drawing.Pen penBlk = new System.Drawing.Pen(System.Drawing.Color.Black, 1f);
            e.Graphics.DrawRectangle(penBlk, left + 459, top + 47, 250, 25);
            e.Graphics.DrawLine(penBlk, left + 584, top + 47, left + 584, top + 72);
            title = "実効税率";
            recTitle = new System.Drawing.RectangleF(left + 459, top + 47, 125, 25);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            // TaxRate is printed as stored with a percent sign appended, so 33.58 shows as
            // "33.58%".
            title = string.Format("{0}%", MyDoc.MakeLepo.TaxRate);
            recTitle = new System.Drawing.RectangleF(left + 584, top + 47, 125, 25);
            e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
            // The table is 931 high: a 35-unit header plus 40 rows of 22.4 (35 + 896). The lines
            // at 84 + 125 × n give an 84-wide year column and five 125-wide amount columns, 84 +
            // 625 = 709.
            float top1 = top + 82;
            e.Graphics.DrawRectangle(penBlk, left, top1, width, 931);
            int i;
            for (i = 0; i < 5; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 84 + (125 * i), top1, left + 84 + (125 * i), top1 + 931);
            }
            e.Graphics.DrawLine(penBlk, left, top1 + 35, left + 709, top1 + 35);
            // The 39 row separators use a thinner pen that the using block releases as soon as
            // they are drawn.
            using (System.Drawing.Pen penR = new System.Drawing.Pen(System.Drawing.Color.Black, 0.1f))
            {
                for (i = 1; i < 40; i++)
                {
                    e.Graphics.DrawLine(penR, left, top1 + 35 + 22.4f * i, left + 709, top1 + 35 + 22.4f * i);
                }
            }
            title = "会計年度";
            recTitle = new System.Drawing.RectangleF(left, top1, 84, 35);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "年 間 保 険 料　(円)";
            recTitle = new System.Drawing.RectangleF(left + 84, top1, 125, 35);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "損 金 算 入 額　(円)";
            recTitle = new System.Drawing.RectangleF(left + 209, top1, 125, 35);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "資 産 計 上 額　(円)";
            recTitle = new System.Drawing.RectangleF(left + 334, top1, 125, 35);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "資産取り崩し\u3000　　　(円)";
            recTitle = new System.Drawing.RectangleF(left + 459, top1, 125, 35);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "節 税 効 果　　　　(損金×税率)円";
            recTitle = new System.Drawing.RectangleF(left + 584, top1, 125, 35);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            // Here PesuiItem holds the yearly premium in Pei and the summed MainSon and SpeSon
            // amounts in Son; no running total is kept.
            List<PesuiItem> mItems = new List<PesuiItem>();
            double newPei;
            double newSpe;
            double newPhon;
            double newShon;
            double tPei;
            double tPhon;
            int j;
            int k;
            DateTime dtNow = MyDoc.MakeLepo.MakeDate;
            // Forty years, one per table row; i below is the same index as on the premium page,
            // the GetKeiAge value plus elapsed contract years plus j.
            for (j = 0; j < 40; j++)
            {
                tPei = 0;
                tPhon = 0;
                for (k = 0; k < MyDoc.Pitems.Count; k++)
                {
                    newPei = 0;
                    newSpe = 0;
                    newPhon = 0;
                    newShon = 0;
                    DateTime keibi = MyDoc.Pitems[k].Keibi;
                    int age = Validation.GetKeiAge(k);
                    int toKei = dtNow.Year - keibi.Year;
                    i = age + toKei + j;
                    newPei = PrintMath.MainPei(i, k);
                    newSpe = PrintMath.SpePei(i, k);
                    // Only the premiums are multiplied by the Harai factor; MainSon and SpeSon are
                    // added as returned.
                    newPhon = PrintMath.MainSon(i, k);
                    newShon = PrintMath.SpeSon(i, k);
                    if (MyDoc.PLists[k].Harai == 0)
                    {
                        newPei *= 12;
                        newSpe *= 12;
                    }
                    else if (MyDoc.PLists[k].Harai == 1)
                    {
                        newPei *= 2;
                        newSpe *= 2;
                    }
                    tPei = tPei + newPei + newSpe;
                    tPhon = tPhon + newPhon + newShon;
                }
                PesuiItem pesui = new PesuiItem
                {
                    Pei = tPei,
                    Son = tPhon
                };
                mItems.Add(pesui);
            }
            i = 0;
            // Each row's fiscal-year label is MakeDate's year plus the row number.
            foreach (PesuiItem pei in mItems)
            {
                title = string.Format("{0}年度", dtNow.Year + i);
                recTitle = new System.Drawing.RectangleF(left, top1 + 35 + (22.4f * i), 84, 22.4f);
                e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                title = pei.Pei.ToString("#,0");
                recTitle = new System.Drawing.RectangleF(left + 84, top1 + 35 + (22.4f * i), 125, 22.4f);
                e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                title = pei.Son.ToString("#,0");
                recTitle = new System.Drawing.RectangleF(left + 209, top1 + 35 + (22.4f * i), 125, 22.4f);
                e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                // The premium minus the deductible amount lands in exactly one of the two middle
                // columns, and the other shows 0. A premium of 1,000,000 with 400,000 deductible
                // puts 600,000 in the asset column; a premium of 0 with 300,000 deductible puts
                // 300,000 in the draw-down column. Equal amounts take the else branch and show 0
                // in both.
                if ((pei.Pei - pei.Son) > 0)
                {
                    newPei = pei.Pei - pei.Son;
                    title = newPei.ToString("#,0");
                    recTitle = new System.Drawing.RectangleF(left + 334, top1 + 35 + (22.4f * i), 125, 22.4f);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    recTitle = new System.Drawing.RectangleF(left + 459, top1 + 35 + (22.4f * i), 125, 22.4f);
                    e.Graphics.DrawString("0", font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else
                {
                    newPei = pei.Son - pei.Pei;
                    title = newPei.ToString("#,0");
                    recTitle = new System.Drawing.RectangleF(left + 334, top1 + 35 + (22.4f * i), 125, 22.4f);
                    e.Graphics.DrawString("0", font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    recTitle = new System.Drawing.RectangleF(left + 459, top1 + 35 + (22.4f * i), 125, 22.4f);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                // TaxRate is converted to hundredths of a percent, rounded half away from zero,
                // and the effect is Son × taxR / 10,000 rounded to whole yen. TaxRate 33.58 gives
                // taxR 3358, so a deductible amount of 400,000 yields 134,320.
                int taxR = (int)System.Math.Round(MyDoc.MakeLepo.TaxRate * 100, System.MidpointRounding.AwayFromZero);
                newPei = (double)(System.Math.Round((pei.Son * taxR * 0.0001), System.MidpointRounding.AwayFromZero));
                title = newPei.ToString("#,0");
                recTitle = new System.Drawing.RectangleF(left + 584, top1 + 35 + (22.4f * i), 125, 22.4f);
                e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                i++;
            }
            // sf2 is no longer needed: the footnote below is drawn at a point rather than in a
            // formatted rectangle.
            sf2.Dispose();
            // The red footnote sits 5 units below the table's bottom edge (931 + 5 = 936).
            title = "※上記金額は、2019年法人税基本通達改正に基づいて計算しています。";
            e.Graphics.DrawString(title, font3, System.Drawing.Brushes.Red, left, top1 + 936);
            font1.Dispose(); // メモリを開放
            font2.Dispose();
            font3.Dispose();
            font4.Dispose();
            sf1.Dispose();
            penBlk.Dispose();
            e.HasMorePages = false;
        }
        /// <summary>
        /// Prints the coverage page for the insured at index hiNo in Hitems, counting only
        /// contracts whose HiIndex equals hiNo. For 50 years it sums PrintMath.GetAllAmant into
        /// PesuiItem.Pei, shown in 万円, and GetAllNyin into Son, shown in 円. Years 0–30 go into the
        /// table along with a whole-life row, and both series are drawn as bar charts. Rows are
        /// labelled by the insured's age, taken as MakeDate's year minus the Birth year.
        /// </summary>
        public void TotalhihoPriDoc(int hiNo, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Font font1 = new System.Drawing.Font("ＭＳ Ｐゴシック", 9f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font2 = new System.Drawing.Font("ＭＳ Ｐゴシック", 12f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font3 = new System.Drawing.Font("ＭＳ Ｐゴシック", 11f, System.Drawing.FontStyle.Regular);
            System.Drawing.Font font4 = new System.Drawing.Font("ＭＳ Ｐ明朝", 9f, System.Drawing.FontStyle.Regular);
            System.Drawing.StringFormat sf1 = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip)
            {
                LineAlignment = System.Drawing.StringAlignment.Center,
                Alignment = System.Drawing.StringAlignment.Center
            };
            System.Drawing.StringFormat sf2 = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip)
            {
                LineAlignment = System.Drawing.StringAlignment.Center,
                Alignment = System.Drawing.StringAlignment.Far
            };
            float left = 49;
            float top = 49;
            float width = 709;
            float height = 32;
            System.Drawing.RectangleF recTitle = new System.Drawing.RectangleF(left, top, width, height);
            e.Graphics.FillRectangle(System.Drawing.Brushes.SkyBlue, recTitle);
            // HihoName goes into the title bar, followed by the honorific and the total-coverage
            // heading.
            string name = MyDoc.Hitems[hiNo].HihoName;
            string title = string.Format("{0}　様　　　　合　　計　　保　　障", name);
            e.Graphics.DrawString(title, font2, System.Drawing.Brushes.Black, recTitle, sf1);
            System.Drawing.Pen penBlk = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
            float top1 = top + 47;
            e.Graphics.DrawRectangle(penBlk, left, top1, width, 300);
            recTitle = new System.Drawing.RectangleF(left + 204.5f, top1 + 8, 300, 24);
            e.Graphics.FillRectangle(System.Drawing.Brushes.Aquamarine, recTitle);
            title = "合 計 死 亡 保 障 の 推 移";
            e.Graphics.DrawString(title, font3, System.Drawing.Brushes.Black, recTitle, sf1);
            float top2 = top + 355;
            e.Graphics.DrawRectangle(penBlk, left, top2, width, 300);
            recTitle = new System.Drawing.RectangleF(left + 204.5f, top2 + 8, 300, 24);
            e.Graphics.FillRectangle(System.Drawing.Brushes.Aquamarine, recTitle);
            title = "合 計 入 院 日 額 の 推 移";
            e.Graphics.DrawString(title, font3, System.Drawing.Brushes.Black, recTitle, sf1);
            // The table grid matches the premium page: two 352-wide halves, a 32-unit header and
            // 16 rows of 22 each.
            float top3 = top + 663;
            e.Graphics.DrawRectangle(penBlk, left, top3, 352, 384);
            e.Graphics.DrawRectangle(penBlk, left + 357, top3, 352, 384);
            e.Graphics.DrawLine(penBlk, left, top3 + 32, left + 352, top3 + 32);
            e.Graphics.DrawLine(penBlk, left + 357, top3 + 32, left + 709, top3 + 32);
            e.Graphics.DrawLine(penBlk, left + 56, top3, left + 56, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 112, top3, left + 112, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 232, top3, left + 232, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 413, top3, left + 413, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 469, top3, left + 469, top3 + 384);
            e.Graphics.DrawLine(penBlk, left + 589, top3, left + 589, top3 + 384);
            title = "経過";
            recTitle = new System.Drawing.RectangleF(left, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 357, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "年齢";
            recTitle = new System.Drawing.RectangleF(left + 56, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 413, top3, 56, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "合計死亡保険金額";
            recTitle = new System.Drawing.RectangleF(left + 112, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 469, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            title = "合計入院日額";
            recTitle = new System.Drawing.RectangleF(left + 232, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            recTitle = new System.Drawing.RectangleF(left + 589, top3, 120, 32);
            e.Graphics.DrawString(title, font4, System.Drawing.Brushes.Black, recTitle, sf1);
            List<PesuiItem> mItems = new List<PesuiItem>();
            DateTime dtNow = MyDoc.MakeLepo.MakeDate;
            int i;
            DateTime dtBirth;
            int age;
            string tani;
            double maAmant, maNyin;
            // For year j, nendo is the number of years from contract k's Keibi year to MakeDate's
            // year, plus j; unlike the premium pages, no age is added. Contracts for other insured
            // persons add nothing, so an insured with no contracts gets 50 zero rows.
            for (int j = 0; j < 50; j++)
            {
                int Amnt = 0;
                int Nyin = 0;
                for (int k = 0; k < MyDoc.Pitems.Count; k++)
                {
                    int nendo;
                    DateTime keibi = MyDoc.Pitems[k].Keibi;
                    nendo = dtNow.Year - keibi.Year + j;
                    if (MyDoc.Pitems[k].HiIndex == hiNo)
                    {
                        Amnt = Amnt + PrintMath.GetAllAmant(nendo, k);
                        Nyin = Nyin + PrintMath.GetAllNyin(nendo, k);
                    }
                }
                // Pei and Son are reused here for the death-benefit total and the daily-hospital
                // total, both whole numbers because they come from int sums.
                PesuiItem pesui = new PesuiItem
                {
                    Pei = Amnt,
                    Son = Nyin
                };
                mItems.Add(pesui);
            }
            i = 0;
            dtBirth = MyDoc.Hitems[hiNo].Birth;
            age = dtNow.Year - dtBirth.Year;
            tani = "歳";
            maAmant = 0;
            maNyin = 0;
            // One pass records the maxima of both series over all 50 rows, for the two chart
            // scales, and writes the table rows.
            foreach (PesuiItem pei in mItems)
            {
                if (pei.Pei > maAmant)
                {
                    maAmant = pei.Pei;
                }
                if (pei.Son > maNyin)
                {
                    maNyin = pei.Son;
                }
                if (i == 0)
                {
                    title = "現　在";
                    recTitle = new System.Drawing.RectangleF(left, top3 + 32, 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}{1}", age, tani);
                    recTitle = new System.Drawing.RectangleF(left + 56, top3 + 32, 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}万円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 112, top3 + 32, 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 232, top3 + 32, 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i < 16)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left, top3 + 32 + (22 * i), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    age++;
                    title = string.Format("{0}{1}", age, tani);
                    recTitle = new System.Drawing.RectangleF(left + 56, top3 + 32 + (22 * i), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}万円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 112, top3 + 32 + (22 * i), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 232, top3 + 32 + (22 * i), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                else if (i <= 30)
                {
                    title = string.Format("{0}年後", i);
                    recTitle = new System.Drawing.RectangleF(left + 357, top3 + 32 + (22 * (i - 16)), 52, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    age++;
                    title = string.Format("{0}{1}", age, tani);
                    recTitle = new System.Drawing.RectangleF(left + 413, top3 + 32 + (22 * (i - 16)), 56, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                    title = string.Format("{0}万円", pei.Pei.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 469, top3 + 32 + (22 * (i - 16)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                    title = string.Format("{0}円", pei.Son.ToString("#,0"));
                    recTitle = new System.Drawing.RectangleF(left + 589, top3 + 32 + (22 * (i - 16)), 116, 22);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
                }
                i++;
            }
            // The whole-life figures come from the contract data, not from the yearly rows. For
            // this insured, each main item with MainIndex below 3 adds its Amant to the death
            // total, and MainIndex 2 also adds Nyuin to the hospital total. Each of the seven
            // special items SItems[0..6] adds its Amnt to the death total when KindName.TokuIndex
            // returns 0, or to the hospital total when it returns 1; other results add nothing.
            double endAmant = 0;
            double endNyin = 0;
            for (int k = 0; k < MyDoc.Pitems.Count; k++)
            {
                if (MyDoc.Pitems[k].HiIndex == hiNo)
                {
                    if (MyDoc.Mitems[k].MainIndex < 3)
                    {
                        endAmant = endAmant + MyDoc.Mitems[k].Amant;
                        if (MyDoc.Mitems[k].MainIndex == 2)
                        {
                            endNyin = endNyin + MyDoc.Mitems[k].Nyuin;
                        }
                    }
                    for (i = 0; i <= 6; i++)
                    {
                        int wT = KindName.TokuIndex(MyDoc.SLists[k].SItems[i].SpeKind);
                        if (wT == 0)
                        {
                            endAmant = endAmant + MyDoc.SLists[k].SItems[i].Amnt;
                        }
                        else if (wT == 1)
                        {
                            endNyin = endNyin + MyDoc.SLists[k].SItems[i].Amnt;
                        }
                    }
                }
            }
            // The whole-life row fills the last right-half row, 15 × 22 = 330 below the header,
            // with the same label in both the elapsed and age cells.
            title = "終　身";
            recTitle = new System.Drawing.RectangleF(left + 357, top3 + 32 + 330, 52, 22);
            e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            recTitle = new System.Drawing.RectangleF(left + 413, top3 + 32 + 330, 56, 22);
            e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
            title = string.Format("{0}万円", endAmant.ToString("#,0"));
            recTitle = new System.Drawing.RectangleF(left + 469, top3 + 32 + 330, 116, 22);
            e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            title = string.Format("{0}円", endNyin.ToString("#,0"));
            recTitle = new System.Drawing.RectangleF(left + 589, top3 + 32 + 330, 116, 22);
            e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            // dKi rounds the largest death-benefit total up to a multiple of 500 (in 万円), and the
            // labels step by 100 × dKi. A maximum of 3,000 gives dKi 6 and labels rising to 3,000;
            // bars below are Pei × 200 / (dKi × 500) high.
            float rPlus = 230;
            double dKi = System.Math.Ceiling(maAmant / 500);
            for (i = 0; i <= 5; i++)
            {
                recTitle = new System.Drawing.RectangleF(left, top1 + rPlus, 75, 40);
                double dai = dKi * (100 * i);
                e.Graphics.DrawString(dai.ToString("#,#"), font1, System.Drawing.Brushes.Black, recTitle, sf2);
                rPlus -= 40;
            }
            recTitle.Y = top1 + 10;
            recTitle.Height = 30;
            e.Graphics.DrawString("万円", font1, System.Drawing.Brushes.Black, recTitle, sf2);
            // The age caption tani, set before the table, goes under both charts.
            recTitle = new System.Drawing.RectangleF(left + 709 - 150, top1 + 275, 140, 20);
            e.Graphics.DrawString(tani, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            penBlk.Width = 0.05f;
            e.Graphics.DrawLine(penBlk, left + 79, top1 + 50, left + 79, top1 + 250);
            float r = (float)12.2;
            width = r * 50;
            e.Graphics.DrawLine(penBlk, left + 79, top1 + 250, left + 79 + width, top1 + 250);
            // The table loop advanced age, so it is recomputed from the birth year before each
            // chart's x labels.
            age = dtNow.Year - dtBirth.Year;
            recTitle = new System.Drawing.RectangleF(left + 79 - r, top1 + 255, r * 3, 25);
            e.Graphics.DrawString(age.ToString(), font1, System.Drawing.Brushes.Black, recTitle, sf1);
            for (i = 1; i < 50; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79 + (r * i), top1 + 246, left + 79 + (r * i), top1 + 250);
                if (i >= 5 && System.Math.IEEERemainder(i, 5) == 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + ((i - 1) * r), top1 + 255, r * 3, 25);
                    title = string.Format("{0}", age + i);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                }
            }
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            rPlus = 50;
            for (i = 0; i < 5; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79, top1 + rPlus, left + 79 + width, top1 + rPlus);
                rPlus += 40;
            }
            // i2 counts every row, printed in the table or not, so bar n starts at left + 79 + n ×
            // r.
            int i2 = 0;
            float x1;
            foreach (PesuiItem pei in mItems)
            {
                x1 = (float)System.Math.Round(pei.Pei * 200 / (dKi * 500), 6, System.MidpointRounding.AwayFromZero);
                if (x1 > 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + (r * i2), (top1 + 250) - x1, r, x1);
                    System.Drawing.Drawing2D.LinearGradientBrush linGB1 = new System.Drawing.Drawing2D.LinearGradientBrush(recTitle, System.Drawing.Color.Red, System.Drawing.Color.LightSalmon, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(linGB1, recTitle);
                    linGB1.Dispose();
                }
                i2++;
            }
            // dKi is reused for the hospital chart and now rounds the largest daily amount up to a
            // multiple of 5,000, with labels stepping by 1,000 × dKi. A maximum of 12,000 gives
            // dKi 3 and a top label of 15,000.
            dKi = System.Math.Ceiling(maNyin / 5000);
            rPlus = 230;
            for (i = 0; i <= 5; i++)
            {
                recTitle = new System.Drawing.RectangleF(left, top2 + rPlus, 75, 40);
                double dai = dKi * (1000 * i);
                e.Graphics.DrawString(dai.ToString("#,#"), font1, System.Drawing.Brushes.Black, recTitle, sf2);
                rPlus -= 40;
            }
            recTitle.Y = top2 + 10;
            recTitle.Height = 30;
            e.Graphics.DrawString("円", font1, System.Drawing.Brushes.Black, recTitle, sf2);
            recTitle = new System.Drawing.RectangleF(left + 709 - 150, top2 + 275, 140, 20);
            e.Graphics.DrawString(tani, font1, System.Drawing.Brushes.Black, recTitle, sf2);
            // The pen is still dotted and 0.05 wide from the upper grid, so it switches to solid
            // for the lower axes.
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            e.Graphics.DrawLine(penBlk, left + 79, top2 + 50, left + 79, top2 + 250);
            e.Graphics.DrawLine(penBlk, left + 79, top2 + 250, left + 79 + width, top2 + 250);
            age = dtNow.Year - dtBirth.Year;
            recTitle = new System.Drawing.RectangleF(left + 79 - r, top2 + 255, r * 3, 25);
            e.Graphics.DrawString(age.ToString(), font1, System.Drawing.Brushes.Black, recTitle, sf1);
            for (i = 1; i < 50; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79 + (r * i), top2 + 246, left + 79 + (r * i), top2 + 250);
                if (i >= 5 && System.Math.IEEERemainder(i, 5) == 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + ((i - 1) * r), top2 + 255, r * 3, 25);
                    title = string.Format("{0}", age + i);
                    e.Graphics.DrawString(title, font1, System.Drawing.Brushes.Black, recTitle, sf1);
                }
            }
            penBlk.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            rPlus = 50;
            for (i = 0; i < 5; i++)
            {
                e.Graphics.DrawLine(penBlk, left + 79, top2 + rPlus, left + 79 + width, top2 + rPlus);
                rPlus += 40;
            }
            // Uses the same bar layout as the death chart, with heights of Son × 200 / (dKi ×
            // 5000).
            i2 = 0;
            float x2;
            foreach (PesuiItem pei in mItems)
            {
                x2 = (float)System.Math.Round(pei.Son * 200 / (dKi * 5000), 6, System.MidpointRounding.AwayFromZero);
                if (x2 > 0)
                {
                    recTitle = new System.Drawing.RectangleF(left + 79 + (r * i2), (top2 + 250) - x2, r, x2);
                    System.Drawing.Drawing2D.LinearGradientBrush linGB1 = new System.Drawing.Drawing2D.LinearGradientBrush(recTitle, System.Drawing.Color.RoyalBlue, System.Drawing.Color.PowderBlue, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(linGB1, recTitle);
                    linGB1.Dispose();
                }
                i2++;
            }
            font1.Dispose(); // メモリを開放
            font2.Dispose();
            font3.Dispose();
            font4.Dispose();
            sf1.Dispose();
            sf2.Dispose();
            penBlk.Dispose();
        }
    }
}
