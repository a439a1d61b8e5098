/*
 * Adds a worksheet for one policy that compares cumulative premiums paid with surrender values.
 * SyokenPei reads the insured's name and key ages from MyDoc and Validation, sets A4
 * fit-to-one-page printing and column widths, and writes a merged title in row 1. It sums yearly
 * premiums from PrintMath into a running list. It draws that list as a red line over gold bars of
 * HenList values on a GDI+ bitmap and embeds the bitmap as a picture. From row 16 it writes a
 * 40-row table from the same list and HenList, with a refund-ratio formula column.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VisualSeiho2
{
    class EXCEL_D
    {
        /// <summary>
        /// The sheet name uses polNo + 1, so polNo is zero-based, and a second call for the same
        /// polNo tries to add a sheet with the same name.
        /// </summary>
        public void SyokenPei(int polNo, OfficeOpenXml.ExcelPackage package)
        {
            string hName = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;
            int tuikai = Validation.GetKeiAge(polNo);
            int manki = Validation.GetMainMankiAge(polNo, 0);
            int sumi = Validation.GetSumiAge(polNo);

            string sName = string.Format("証券{0}保険料", polNo + 1);

            ExcelWorksheet ws;

            ws= package.Workbook.Worksheets.Add(sName);
            ws.PrinterSettings.PaperSize = ePaperSize.A4; // 用紙はA4
            ws.PrinterSettings.TopMargin = Convert.ToDecimal(0.4);    // 上マージン
            ws.PrinterSettings.BottomMargin = Convert.ToDecimal(0.4);  // 下マージン
            ws.PrinterSettings.FooterMargin = Convert.ToDecimal(0.4);  // Footerマージン
            ws.PrinterSettings.LeftMargin = Convert.ToDecimal(0.4);    // 左マージン
            ws.PrinterSettings.RightMargin = Convert.ToDecimal(0.4);   // 右マージン
            ws.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            ws.Cells.Style.Font.Size = 10F;
            ws.DefaultRowHeight = 15;
            ws.PrinterSettings.FitToPage = true;
            ws.PrinterSettings.FitToHeight = 1;
            ws.PrinterSettings.FitToWidth = 1;
        
            //分かりやすいように1列目の幅を狭く、4列目の幅を広く以下略です。
            for (int u = 1; u < 9; u++)
            {
                double width;
                // Columns 1, 2 and 6 are narrow because they hold year count, age and ratio in the
                // table below; the other five columns are 14.15 wide.
                if (u<3||u == 6)
                {
                    width = 8.03;
                }
                else
                {
                    width = 14.15;
                }
                ws.Column(u).Width = width;
            }

            sName = string.Format("　証券({0})　　{1} 様　　　払込保険料累計と解約返戻金　", polNo + 1, hName);

            ws.Row(1).Height = 24;
            ExcelRange cel = ws.Cells[1, 1];
            cel.Value = sName;
            cel = ws.Cells[1, 1, 1, 8];
            cel.Merge = true;
            cel.Style.Font.Size = 12;
            cel.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            cel.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            cel.Style.Fill.BackgroundColor.SetColor(Color.LightGreen);

            //------- Pei計算 ----
            int nHarai;

            // nHarai multiplies each yearly premium sum: Harai 2 gives 1, Harai 1 gives 2, and any
            // other value gives 12.
            if (MyDoc.PLists[polNo].Harai == 2)
            {
                nHarai = 1;
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                nHarai = 2;
            }
            else
            {
                nHarai = 12;
            }

            List<PesuiItem> pesuiList = new List<PesuiItem>();

            double tpei = 0;
            // pesuiList gets one running total per age from tuikai through 99, so entry k covers
            // ages tuikai..tuikai+k; for example, tuikai 40 gives 60 entries.
            for (int a = tuikai; a < 100; a++)
            {
                tpei += (PrintMath.MainPei(a, polNo) + PrintMath.SpePei(a, polNo)) * nHarai;
                PesuiItem pitem = new PesuiItem
                {
                    Pei = tpei
                };
                pesuiList.Add(pitem);
            }

            HenList hList = MyDoc.HenLists[polNo];

            #region  積立部分算出

            double tumitatebu = 0;

            // Only MainIndex 5 has a savings portion; for example, MP 10,000, nHarai 12, sumi 60
            // and tuikai 40 give 10,000*12*20 = 2,400,000.
            if (MyDoc.Mitems[polNo].MainIndex == 5)
            {
                // 積立部分を求める
                tumitatebu = MyDoc.PLists[polNo].MP * nHarai * (sumi - tuikai);
            }
            #endregion

            Font font = new Font("ＭＳ Ｐゴシック", 9);
            StringFormat sft1 = new StringFormat(StringFormatFlags.NoClip) { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center };
            StringFormat sft2 = new StringFormat(StringFormatFlags.NoClip) { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far };
            StringFormat sft3 = new StringFormat(StringFormatFlags.NoClip) { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near };
            // The bitmap is 742x262 and the frame is 740x260, so the outline lies inside the
            // bitmap.
            Bitmap bmp = new Bitmap(742, 262);
            Graphics gr = Graphics.FromImage(bmp);

            Pen pen = new Pen(Color.Black, 0.5f);
            // 枠線を引く
            gr.DrawRectangle(pen, 0, 0, 740, 260);

            //y軸線ラべル
            double maxP = pesuiList[pesuiList.Count - 1].Pei;

            // The chart scale must fit both the final premium total and the largest refund.
            // Forcing a non-positive max to 1 keeps d1 at least 1, so later divisions by d1 are
            // defined.
            double max = maxP;
            if (max < PrintMath.MaxHenrei(hList))
            {
                max = (double)PrintMath.MaxHenrei(hList);
            }
            if (max <= 0)
            {
                max = 1;
            }


            // The top of the y axis is d1*2,500,000. For example, max 3,200,000 gives d1 2, so the
            // labels run from 0 to 5,000,000 in steps of 1,000,000.
            double d1 = Math.Ceiling(max / 2500000);
            double f = 0;
            float y2 = 212;

            // There are six labels. Each 40px box moves up from y 212, so the box centres at
            // 232..32 sit beside the axis range 230..30.
            for (int y = 0; y <= 5; y++)
            {
                f = d1 * (y * 500000);
                RectangleF rectF = new RectangleF(0, y2, 75, 40);
                gr.DrawString(f.ToString("#,#"), font, Brushes.Black, rectF, sft2);
                y2 = y2 - 40;
            }

            // 軸のタイトル
            RectangleF rect = new RectangleF(0, 0, 75, 30);
            gr.DrawString("(円)", font, Brushes.Black, rect, sft2);
            rect = new RectangleF(710, 243, 30, 20);
            gr.DrawString("(歳)", font, Brushes.Black, rect, sft1);

            pen.Width = 0.05F;

            // ｙ軸
            gr.DrawLine(pen, 79, 30, 79, 230);


            // age is the number of yearly slots on the x axis, and indent is pixels per year so
            // the axis spans about 610px. For example, tuikai 40 gives 60 slots, indent 10.166667,
            // and an axis ending near x 689.
            int age = 100 - tuikai;
        
            float indent = (float)Math.Round(610d / age,6, MidpointRounding.AwayFromZero);
                     
            // Despite its name, height holds the x axis length in pixels.
            float height = indent * age;

            // x軸
            gr.DrawLine(pen, 79, 230, 79 + height, 230);
            // This box centres the starting age at 79 + indent/2, the same half-step offset the
            // five-year labels use.
            rect = new RectangleF(79 - indent, 230, indent * 3, 25);
            gr.DrawString(tuikai.ToString(), font, Brushes.Black, rect, sft1);

            //横目盛、追加加入年齢+5年ごとに目盛
            for (int i = 1; i <= age; i++)
            {
                gr.DrawLine(pen, 79 + indent * i, 226, 79 + indent * i, 230);
                // A label goes on every fifth year. Its box centre is 79 + (i + 0.5)*indent, half
                // a step right of tick i.
                if (i >= 5 && Math.IEEERemainder(i,5) == 0)
                {
                    rect = new RectangleF(79 + (i - 1) * indent - indent / 2, 230, indent * 4, 25);
                    sName = string.Format("{0}", tuikai + i);
                    gr.DrawString(sName, font, Brushes.Black, rect, sft1);
                }
            }

            pen.DashStyle = DashStyle.Dot;

            // The dotted lines at y 30, 70, 110, 150 and 190 split the 200px value range into 40px
            // bands. The baseline at 230 is the x axis itself.
            float yaxy=30;
            //横点線
            for (int i = 0; i<5; i++)
            {
                gr.DrawLine(pen, 79, yaxy, 79 + height, yaxy);
                yaxy = yaxy + 40;
            }

            pen.Width = 2;
            pen.DashStyle = DashStyle.Solid;
            pen.Color = Color.Red;
            // Legend: a red stroke for cumulative premiums and a gradient swatch matching the
            // refund bars.
            gr.DrawLine(pen, 88, 40, 108, 40);
            rect = new RectangleF(110, 30, 100, 20);
            gr.DrawString("支払保険料累計", font, Brushes.Black, rect, sft3);

            rect = new RectangleF(92, 50, 12, 18);
            LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
            gr.FillRectangle(brush, rect);
            brush.Dispose();

            rect = new RectangleF(110, 50, 100, 20);
            gr.DrawString("解約返戻金", font, Brushes.Black, rect, sft3);

            int w = 1;
            float h;

            // Bar heights use 200px for d1*2,500,000; for example, H 1,000,000 with d1 2 gives
            // 40px. w starts at 1, so the first item's bar starts at 79+indent. w advances even
            // when H is not positive, which keeps each bar tied to its item index.
            foreach (HenItem item in hList.HenItems)
            {
                double dh = item.H;

                if (dh > 0)
                {
                    h = (float)Math.Round(dh * 200 / (d1 * 2500000), 6, MidpointRounding.AwayFromZero);
                    rect = new RectangleF(79 + w * indent, 230 - h, indent, h);
                    brush = new LinearGradientBrush(rect, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
                    gr.FillRectangle(brush, rect);
                    brush.Dispose();
                }
                w++;
            }
            pen.Width = 2;
            pen.Color = Color.Red;
            // Each segment joins the previous height H1 to the current one. Starting with w 0 and
            // H1 0 makes the first segment rise from the origin. A segment is skipped only when
            // both ends are zero, so a leading run of zeros draws nothing.
            w = 0;
            float H1 = 0;

            foreach (PesuiItem item in pesuiList)
            {
                float h1 = (float)Math.Round(item.Pei * 200 / (d1 * 2500000), 6, MidpointRounding.AwayFromZero);
                if (H1 > 0 || h1 > 0)
                {
                    gr.DrawLine(pen, 79 + w * indent, 230 - H1, 79 + (w + 1) * indent, 230 - h1);
                }
                H1 = h1;
                w++;
            }

            // The total is drawn only when max exceeds 1, so it is not shown for the fallback
            // value.
            if (max > 1)
            {
                rect = new RectangleF(359, 0, 300, 20);
                // When sumi is 105 or more, the total is labelled as at age 100, because the
                // running list stops at age 99.
                if (sumi < 105)
                {
                    sName = "総払込保険料　" + maxP.ToString("#,#") + "円";
                }
                else
                {
                    sName = "総払込保険料(100歳時)　" + maxP.ToString("#,#") + "円";
                }
                gr.DrawString(sName, font, Brushes.Black, rect, sft2);
            }

            // The savings note appears only when tumitatebu is positive, which needs MainIndex 5
            // and a positive product.
            if (tumitatebu > 0)
            {
                rect = new RectangleF(359, 15, 300, 20);
                sName = "( 内積立部分　" + tumitatebu.ToString("#,#") + "円 )";
                gr.DrawString(sName, font, Brushes.Black, rect, sft2);
            }

            // The graphics object is released first so drawing is finished before the bitmap
            // becomes a picture. SetPosition uses zero-based row 2 with a -10px offset. SetSize
            // 659x262 narrows the 742px-wide image horizontally.
            gr.Dispose();
            ExcelPicture picture = ws.Drawings.AddPicture("ruikei", bmp);
            picture.SetPosition(2, -10, 0, 3);
            picture.SetSize(659, 262);
            bmp.Dispose();
            picture.Dispose();
            pen.Dispose();
            font.Dispose();
            sft1.Dispose();
            sft2.Dispose();
            sft3.Dispose();

            //-------------------------２番目の表-------------------------
            int nRow = 16;
            // Row 16 holds the table headers, below the embedded chart.
            ws.Row(nRow).Height = 15;

            string[] ar = new string[] { "経過年数", "年齢", "払込保険料累計", "普通死亡保障額", "解約返戻金", "返戻率", "満期保険金", "生存給付金" };
            // 項目名
            for (int i = 0; i < 8; i++)
            {
          
                cel = ws.Cells[nRow, i + 1];
                cel.Value = ar[i];
                cel.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                cel.Style.Font.Name = "ＭＳ Ｐ明朝";
                cel.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            }

            // The table always writes 40 rows (17 to 56), whatever the list length. Rows past
            // pesuiList stay blank but still get borders.
            for (int i = 0; i < 40; i++)
            {            
                double[] iAr = new double[8];
                if (pesuiList.Count > i)
                {
                    PesuiItem pItem = pesuiList[i];

                        // iAr is new and zero on each pass, so += acts as assignment. Row i shows
                        // pesuiList[i], which covers ages tuikai..tuikai+i, under age tuikai+i+1.
                        // GetAllAmant is scaled by 10000.
                        iAr[0] += i + 1;
                        iAr[1] += tuikai + i + 1;
                        iAr[2] = pItem.Pei;
                        iAr[3] = PrintMath.GetAllAmant(i, polNo)*10000;

                    // H and K appear only where HenItems has an entry at index i.
                    if (i < hList.HenItems.Count)
                    {
                        iAr[4] = hList.HenItems[i].H;
                        iAr[7] = hList.HenItems[i].K;
                    }

                    // The maturity amount M goes only on the row whose age equals manki.
                    if (tuikai + i + 1 == manki)
                    {
                        iAr[6] = hList.M;
                    }
                }


                nRow++;
                ws.Row(nRow).Height = 15;
                for (int x = 0; x < 8; x++)
                {
         
                    cel = ws.Cells[nRow, x + 1];
                    // Column 6 ignores iAr[5] and divides column 5 (refund) by column 3
                    // (cumulative premium). It is written only when both are positive, which
                    // avoids division by zero; for example, 900,000/1,000,000 shows 90.00%.
                    if (x == 5)
                    {
                        if (iAr[2] > 0 && iAr[4] > 0)
                        {
                            cel.FormulaR1C1 = "=RC[-1]/RC[-3]";
                            cel.Style.Numberformat.Format = "0.00%";
                        }
                    }
                    else
                    {
                        // Zero values are left empty, so the cell shows blank rather than 0.
                        if (iAr[x] > 0)
                        {
                            cel.Value = iAr[x];
                        }
                        if (x == 0)
                        {
                            cel.Style.Numberformat.Format = "#年";
                            cel.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        }
                        else if (x == 1)
                        {
                            cel.Style.Numberformat.Format = "#歳";
                            cel.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        }
                        else
                        {
                            cel.Style.Numberformat.Format = "#,0円";
                        }

                    }
                    // Every data cell gets left and right borders, and only the last row gets a
                    // bottom border, closing the grid under the boxed header.
                    cel.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    cel.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    if (i == 39)
                    {
                        cel.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    }
                }
            }
        }
    }
}
