/*
 * Builds one worksheet per policy that shows how premiums, tax-deductible amounts and surrender
 * values add up over time. SyokenZei first reads the policy's data from the shared MyDoc state and
 * the Validation and PrintMath helpers. It then computes a yearly running total of premiums,
 * deductible amounts, the tax effect and the net burden. From these it draws a chart bitmap with
 * GDI+ and places it near the top of a new EPPlus sheet. Below the chart it writes a main-contract
 * and rider tax-treatment header and a 40-row table whose derived columns are Excel formulas tied
 * to the tax-rate cell I19.
 */
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace VisualSeiho2
{
    class EXCEL_E
    {

        /// <summary>
        /// Appends a sheet named after polNo + 1 to the given package; it reads from MyDoc and
        /// never returns a value.
        /// </summary>
        public void SyokenZei(int polNo, ExcelPackage package)
        {


            //保険会社名
            string HName = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;
            //契約年月日
            DateTime Kdate = MyDoc.Pitems[polNo].Keibi;
            //契約年齢
            int Keiage = Validation.GetKeiAge(polNo);
            //責任開始時
            int startage = Validation.GetMainMankiAge(polNo, 0);
            //契約からの経過経年
            int sumnen = Validation.GetSumiAge(polNo);
            //会社の税率
            int rt = (int)Math.Round(MyDoc.MakeLepo.TaxRate * 100, MidpointRounding.AwayFromZero);
            //払込年
            int hrai;
            // Maps Harai to a multiplier applied to each year's premium: Harai 2 gives 1, Harai 1
            // gives 2 and any other value gives 12.
            if (MyDoc.PLists[polNo].Harai == 2)
            {
                hrai = 1;
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                hrai = 2;
            }
            else
            {
                hrai = 12;
            }
            //払込保険料累計と損金累計、課税累計
            List<PesuiItem> PsItem = new List<PesuiItem>();
            double HPei = 0, HSon = 0;
            // One entry per year, from the contract age through 99, so the list holds 100 - Keiage
            // entries (for example, age 40 gives 60). The chart scale reads the last entry, so
            // Keiage must be below 100.
            for (int i = Keiage; i < 100; i++)
            {
                // The main and rider premiums are summed, multiplied by hrai and added to the
                // running total, so each entry holds a cumulative figure rather than a yearly one.
                HPei += (PrintMath.MainPei(i, polNo) + PrintMath.SpePei(i, polNo)) * hrai;
                HSon += PrintMath.MainSon(i, polNo) + PrintMath.SpeSon(i, polNo);
                // rt is the tax rate times 100, so rt * 0.0001 is the fraction. For example,
                // TaxRate 30.62 gives rt 3062, and a cumulative deductible of 1,000,000 gives a
                // tax effect of 306,200 after rounding away from zero.
                double zei = Math.Round(HSon * rt * 0.0001, MidpointRounding.AwayFromZero);
                // The net burden is the cumulative premium minus the cumulative tax effect; the
                // chart's blue line plots it.
                double jtu = HPei - zei;
                PesuiItem pesuiItem = new PesuiItem
                {
                    Pei = HPei,
                    Son = HSon,
                    Zei = zei,
                    Jtu = jtu
                };
                PsItem.Add(pesuiItem);
            }

            //返戻表
            HenList henList = MyDoc.HenLists[polNo];
            //主契約税務

            int infINo = MyDoc.Mitems[polNo].MainIndex;
            int infKousin = MyDoc.Mitems[polNo].Kousin;

            bool infMh = MyDoc.PLists[polNo].Mh;
            string HihoZei = Validation.MainZei(infINo, Keiage, startage,
                infKousin, sumnen, infMh, Validation.IsNewTeizo(Kdate),
                Validation.IsNewGan(Kdate), Validation.IsNewIryo(Kdate),
                MyDoc.Mitems[polNo].zenson, MyDoc.Mitems[polNo], Kdate);


            //特約税務

            List<SZItem> SZItems = new List<SZItem>();
            // Always makes seven rider entries, slots 0 to 6, so that positions stay fixed. Only
            // the name is set when a slot's SpeKind is empty, and Zeime stays unset.
            for (int i = 0; i <= 6; i++)
            {

                SZItem sZItem = new SZItem
                {
                    Sname = MyDoc.SLists[polNo].SItems[i].SpeName
                };
                if (!MyDoc.SLists[polNo].SItems[i].SpeKind.Equals(""))
                {
                    int tindex = KindName.TokuIndex(MyDoc.SLists[polNo].SItems[i].SpeKind);
                    int spestart = Validation.GetSpeMankiAge(polNo, i, 0);
                    int tkousin = MyDoc.SLists[polNo].SItems[i].Kousin;
                    bool th = MyDoc.PLists[polNo].Th;
                    sZItem.Zeime = Validation.TokuZei(tindex, Keiage, spestart, tkousin, sumnen, th, Validation.IsNewTeizo(Kdate),
                        Kdate, infINo, MyDoc.SLists[polNo].SItems[i].HenKubun);
                }
                SZItems.Add(sZItem);
            }

            //シート名
            string sheetname = string.Format("証券{0}税務", (polNo + 1));
            // Excel：シートを追加する
            ExcelWorksheet worksheet = package.Workbook.Worksheets.Add(sheetname);
            //ページ設定
            worksheet.PrinterSettings.PaperSize = ePaperSize.A4;
            worksheet.PrinterSettings.TopMargin = System.Convert.ToDecimal(0.4);
            worksheet.PrinterSettings.BottomMargin = System.Convert.ToDecimal(0.4);
            worksheet.PrinterSettings.FooterMargin = System.Convert.ToDecimal(0.4);
            worksheet.PrinterSettings.LeftMargin = System.Convert.ToDecimal(0.4);
            worksheet.PrinterSettings.RightMargin = System.Convert.ToDecimal(0.4);
            worksheet.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            worksheet.Cells.Style.Font.Size = 10;
            worksheet.DefaultRowHeight = 13.5;
            // Fits the whole sheet, chart and 40-row table together, onto one A4 page.
            worksheet.PrinterSettings.FitToPage = true;
            worksheet.PrinterSettings.FitToHeight = 1;
            worksheet.PrinterSettings.FitToWidth = 1;
            //columna幅設定
            for (int k = 1; k < 11; k++)
            {
                double wd;
                if (k < 3)
                {
                    wd = 5.65;
                }
                else if (k > 8)
                {
                    wd = 7.03;
                }
                else
                {
                    wd = 11.78;
                }
                worksheet.Column(k).Width = wd;
            }
            //タイトル行
            sheetname = string.Format("　証券({0})　　{1} 様　　　　　　保　険　料　税　務　累　計", (polNo + 1), HName);

            worksheet.Row(1).Height = 24;
            ExcelRange range = worksheet.Cells[1, 1];
            range.Value = sheetname;
            // The title spans A1:J1, the same ten columns as the table.
            range = worksheet.Cells[1, 1, 1, 10];
            range.Merge = true;
            range.Style.Font.Size = 12;
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
            range.Style.Fill.BackgroundColor.SetColor(Color.Khaki);
            //picture設定
            Font font = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            // strLeft actually centers text horizontally, strRight aligns it far (right), and
            // strCenter aligns it near (left); the three are used according to this behavior, not
            // their names.
            StringFormat strLeft = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            StringFormat strRight = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Far
            };
            StringFormat strCenter = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Near
            };
            // 画像の作成
            Bitmap bmp = new Bitmap(752, 262);
            // グラフィックの作成
            Graphics g = Graphics.FromImage(bmp);

            //線の処理
            Pen pen = new Pen(Color.Black, 0.5f);
            // The plot origin is at pixel (79, 230), with 200 pixels of height above it and about
            // 610 pixels of width to its right.
            g.DrawRectangle(pen, 0, 0, 750, 260);
            //縦軸設定
            double mh1 = PsItem[PsItem.Count - 1].Pei;
            // The top of the scale must cover both the final cumulative premium and the largest
            // surrender value.
            if (mh1 < PrintMath.MaxHenrei(henList))
            {
                mh1 = PrintMath.MaxHenrei(henList);
            }
            // A non-positive maximum is forced to 1, so mh is at least 1 and the height divisors
            // below are never zero.
            if (mh1 <= 0) { mh1 = 1; }
            // mh counts 2,500,000 units, so the axis top is mh * 2,500,000. For example, a maximum
            // of 6,000,000 gives mh 3 and a top of 7,500,000.
            double mh = Math.Ceiling(mh1 / 2500000);
            float y = 212;
            for (int i = 0; i <= 5; i++)
            {
                // The six labels step by mh * 500,000, one for each 40-pixel gridline. The zero
                // label comes out blank because the "#,#" format prints nothing for 0.
                double wh = mh * (i * 500000);
                RectangleF rc = new RectangleF(0, y, 75, 40);
                g.DrawString(wh.ToString("#,#"), font, Brushes.Black, rc, strRight);
                y -= 40;
            }
            RectangleF rc1 = new RectangleF(0, 0, 75, 30);
            g.DrawString("(円)", font, Brushes.Black, rc1, strRight);
            rc1 = new RectangleF(679, 243, 30, 20);
            g.DrawString("(歳)", font, Brushes.Black, rc1, strLeft);
            pen.Width = 0.05f;
            g.DrawLine(pen, 79, 30, 79, 230);
            //横軸の設定
            int wnensu = 100 - Keiage;
            // Each year gets an equal slice of 610 pixels. For example, age 40 gives 60 years at
            // about 10.17 pixels each, and hosei is the resulting axis length.
            float width = (float)Math.Round(610d / wnensu, 6, MidpointRounding.AwayFromZero);
            float hosei = width * wnensu;
            g.DrawLine(pen, 79, 230, 79 + hosei, 230);
            rc1 = new RectangleF(79 - width, 230, width * 3, 25);
            g.DrawString(Keiage.ToString(), font, Brushes.Black, rc1, strLeft);
            for (int i = 1; i <= wnensu; i++)
            {
                g.DrawLine(pen, 79 + (width * i), 226, 79 + (width * i), 230);
                // Labels every fifth year. Each label box is centered at 79 + (i + 0.5) * width,
                // so it sits under the bar for year i.
                if (i >= 5 && Math.IEEERemainder(i, 5) == 0)
                {
                    rc1 = new RectangleF(79 + ((i - 1) * width) - width / 2, 230, width * 4, 25);
                    sheetname = string.Format("{0}", (Keiage + i));
                    g.DrawString(sheetname, font, Brushes.Black, rc1, strLeft);
                }
            }
            pen.DashStyle = DashStyle.Dot;
            y = 30;
            // Draws five dotted gridlines at y = 30, 70, 110, 150 and 190, each 40 pixels, or mh *
            // 500,000, apart.
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(pen, 79, y, 79 + hosei, y);
                y += 40;
            }
            //凡例
            pen.Width = 2.0f;
            pen.DashStyle = DashStyle.Solid;
            pen.Color = Color.Red;
            Pen pen1 = new Pen(Color.Blue, 2)
            {
                DashStyle = DashStyle.Dot
            };
            // The legend uses the same pens and gradient as the data: solid red for cumulative
            // premium, dotted blue for net burden and a gold gradient for surrender value.
            g.DrawLine(pen, 88, 40, 108, 40);
            rc1 = new RectangleF(110, 30, 100, 20);
            g.DrawString("支払保険料累計", font, Brushes.Black, rc1, strCenter);
            g.DrawLine(pen1, 88, 60, 108, 60);
            rc1 = new RectangleF(110, 50, 100, 20);
            g.DrawString("実質負担額累計", font, Brushes.Black, rc1, strCenter);

            rc1 = new RectangleF(92, 70, 12, 18);
            LinearGradientBrush lgBrush = new LinearGradientBrush(rc1, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
            g.FillRectangle(lgBrush, rc1);
            lgBrush.Dispose();
            rc1 = new RectangleF(110, 70, 100, 20);
            g.DrawString("解約返戻金", font, Brushes.Black, rc1, strCenter);
            //棒グラフ解約返戻
            int cnt = 1;
            // The bar for HenItems[k] fills the column from tick k+1 to tick k+2, because cnt
            // starts at 1. Non-positive values draw nothing, but cnt still advances so later bars
            // stay on their years.
            foreach (HenItem henItem in henList.HenItems)
            {

                double pw = henItem.H;
                if (pw > 0)
                {
                    // Scales the value to the 200-pixel height. For example, mh 3 and a surrender
                    // value of 3,000,000 give 3,000,000 * 200 / 7,500,000 = 80 pixels.
                    float henH = (float)Math.Round((pw * 200) / (mh * 2500000), 6, MidpointRounding.AwayFromZero);
                    rc1 = new RectangleF(79 + (cnt * width), 230 - henH, width, henH);
                    lgBrush = new LinearGradientBrush(rc1, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
                    g.FillRectangle(lgBrush, rc1);
                    lgBrush.Dispose();
                }
                cnt += 1;
            }
            //支払保険料累計、実質負担額累計
            cnt = 0;
            // Both lines start from the baseline at the origin. A segment is skipped when neither
            // end is positive, so a run of leading zero years stays off the chart.
            float prevHenP = 0;
            float prevHenJ = 0;
            foreach (var pesui in PsItem)
            {

                float henP = (float)Math.Round(pesui.Pei * 200 / (mh * 2500000), 6, MidpointRounding.AwayFromZero);
                if ((prevHenP > 0 || henP > 0))
                {
                    // The point for PsItem[k] sits at x = 79 + (k + 1) * width, at the left edge
                    // of that year's surrender bar.
                    g.DrawLine(pen, 79 + (cnt * width), 230 - prevHenP, 79 + ((cnt + 1) * width), 230 - henP);

                }
                float henJ = (float)Math.Round(pesui.Jtu * 200 / (mh * 2500000), 6, MidpointRounding.AwayFromZero);
                if ((prevHenJ > 0 || henJ > 0))
                {
                    g.DrawLine(pen1, 79 + (cnt * width), 230 - prevHenJ, 79 + ((cnt + 1) * width), 230 - henJ);

                }
                cnt += 1;
                prevHenP = henP;
                prevHenJ = henJ;
            }

            g.Dispose();
            ExcelPicture gazo = worksheet.Drawings.AddPicture("zeimu", bmp);
            // Offsets are zero-based, so the picture starts in row 3, shifted up 10 pixels and 3
            // pixels into column A. It is then resized to 663 by 262, narrower than the 752-pixel
            // bitmap.
            gazo.SetPosition(2, -10, 0, 3);
            gazo.SetSize(663, 262);

            bmp.Dispose();
            gazo.Dispose();
            pen.Dispose();
            pen1.Dispose();
            font.Dispose();
            strLeft.Dispose();
            strRight.Dispose();
            strCenter.Dispose();
            // The header starts at row 17, so the tax-rate value lands in I19, which the formula
            // in the table's tax-effect column names directly. Moving these rows breaks that
            // reference.
            int gyo = 17;

            worksheet.Row(gyo).Height = 3.75;
            gyo++;
            worksheet.Row(gyo).Height = 13.5;
            worksheet.Row(gyo + 1).Height = 13.5;
            // Slot 0 holds the main contract, slots 1 to 6 hold riders and slot 7 holds the
            // effective tax rate.
            string[] titles = {"主契約","","","","","","", "実効税率" };
            string[] titles1 = { HihoZei, "", "", "", "", "", "", "" };
            cnt = 1;
            // Only the first six riders, SZItems[0] to [5], fit slots 1 to 6; the seventh rider
            // entry is not shown in the header.
            foreach (SZItem sZItem in SZItems)
            {
                if (cnt < 7)
                {
                    titles[cnt] = sZItem.Sname;
                    titles1[cnt] = sZItem.Zeime;
                }
                cnt++;
            }
            // Slot 0 goes to A:B (merged), slots 1 to 6 go to C through H, and slot 7 goes to I:J
            // (merged), so the rate value lands in I19.
            for (int i = 0; i < 8; i++)
            {
                int ra = i + 1;
                if (i > 0)
                {
                    ra += 1;
                }

                range = worksheet.Cells[gyo, ra];
                range.Value = titles[i];
                if (i == 0 || i == 7)
                {
                    range = worksheet.Cells[gyo, ra, gyo, ra + 1];
                    range.Merge = true;
                }
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Font.Name = "ＭＳ Ｐ明朝";
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);

                range = worksheet.Cells[gyo + 1, ra];
                if (i == 7)
                {
                    // Stored as a fraction and shown as a percentage; for example, rt 3062 is
                    // stored as 0.3062 and displays as 30.62%.
                    range.Value = rt * 0.0001;
                    range.Style.Numberformat.Format = "0.00%";
                }
                else
                {
                    range.Value = titles1[i];
                }

                if (i == 0 || i == 7)
                {
                    range = worksheet.Cells[gyo + 1, ra, gyo + 1, ra + 1];
                    range.Merge = true;
                }
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            }

            //累計表　セルの設定
            gyo += 2;
            worksheet.Row(gyo).Height = 3.75;
            gyo++;
            // The ten headings are columns A to J of the table; the "\n" breaks rely on WrapText
            // and the 24-point row height.
            string[] titlesR = new string[] {"経過\n年数","年齢","払込保険料\n累計","損金算入額\n累計",
                "資産計上額\n累計","（損金算入額\n×税率）累計","実質負担額\n累計","解約返戻金","総\n返戻率","実質\n返戻率"};

            worksheet.Row(gyo).Height = 24;
            for (int i = 0; i < 10; i++)
            {
                range = worksheet.Cells[gyo, i + 1];
                range.Value = titlesR[i];
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Font.Name = "ＭＳ Ｐ明朝";
                range.Style.WrapText = true;
                range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            }

            //累計票の計
            for (int i = 0; i < 40; i++)
            {
                double[] t4 = new double[10];
                // The table always has 40 rows, 22 through 61. Rows beyond the available years
                // keep their formats and side borders but get no values or formulas.
                if (PsItem.Count > i)
                {
                    PesuiItem pesui = PsItem[i];
                    t4[0] = i + 1;
                    // The age column shows the age at the end of the year, which is one more than
                    // the age used for the same PsItem entry in the loop.
                    t4[1] = Keiage + i + 1;
                    t4[2] = pesui.Pei;
                    t4[3] = pesui.Son;
                    // The surrender list can be shorter than the premium list, so its index is
                    // checked before it is read.
                    if (i < henList.HenItems.Count)
                    {
                        if (henList.HenItems[i].H > 0)
                        {
                            t4[7] = henList.HenItems[i].H;
                        }
                    }
                }
                gyo++;
                worksheet.Row(gyo).Height = 13.5;

                //累計票の行
                for (int j = 0; j < 10; j++)
                {
                    range = worksheet.Cells[gyo, j + 1];
                    if (j < 4 || j == 7)
                    {

                        // Zero or negative values in columns A to D and H are left empty rather
                        // than written as 0.
                        if (t4[j] > 0)
                        {
                            range.Value = t4[j];
                        }
                    }
                    if (j < 2)
                    {
                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    string form;
                    if (j == 0)
                    {
                        form = "#年";
                    }
                    else if (j == 1)
                    {
                        form = "#歳";
                    }
                    else if (j > 7)
                    {
                        form = "0.00%";
                    }
                    else
                    {
                        form = "#,#円";
                    }

                    range.Style.Numberformat.Format = form;

                    // Only rows with data get formulas, so an empty row shows no stray zeros or
                    // division results.
                    if (PsItem.Count > i)
                    {
                        if (j == 4)
                        {
                            // Column E, the asset amount, is the cumulative premium (C) minus the
                            // cumulative deductible (D).
                            range.FormulaR1C1 = "=RC[-2]-RC[-1]";
                        }
                        if (j == 5)
                        {
                            // Column F is D times the rate in I19, rounded to whole units. This
                            // matches zei in the first loop, so column G tracks the chart's blue
                            // line.
                            range.FormulaR1C1 = "=ROUND(RC[-2]*I19,0)";
                        }
                        if (j == 6)
                        {
                            range.FormulaR1C1 = "=RC[-4]-RC[-1]";
                        }
                        if (j == 8)
                        {
                            range.FormulaR1C1 = "=ROUND(RC[-1]/RC[-6],4)";
                        }
                        if (j == 9)
                        {
                            range.FormulaR1C1 = "=ROUND(RC[-2]/RC[-3],4)";
                        }


                    }

                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    // Only the last of the 40 rows gets a bottom border, which closes the table's
                    // outline.
                    if (i == 39)
                    {
                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    }
                }
            }

            // The footnote goes in the row just after the table, which is row 62.
            gyo += 1;
            worksheet.Row(gyo).Height = 13.5;
            range = worksheet.Cells[gyo, 1];
            range.Value = "※上記金額は、2019年法人税基本通達改正に基づいて計算しています。";
            range.Style.Font.Color.SetColor(Color.Red);
        }
    }
}
