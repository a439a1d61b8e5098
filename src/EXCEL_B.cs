/*
 * Builds report worksheets in an EPPlus ExcelPackage from the static MyDoc data: a combined
 * premium sheet, a yearly corporate tax sheet, and a per-insured total coverage sheet. Each method
 * adds its own sheet and sets A4, fit-to-one-page printing. It then projects one value pair per
 * elapsed year by looping over every policy in MyDoc.Pitems, calling the PrintMath helpers and
 * collecting the results in a List<PesuiItem>. Totalpei and TotalHiho draw two charts each with
 * System.Drawing on 752x302 bitmaps and embed them as pictures. They then write a table at row 30
 * whose later years wrap into a second four-column block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;

namespace VisualSeiho2
{
    /// <summary>
    /// Holds no fields; every public method takes the target package, adds exactly one worksheet to
    /// it, and reads all other input from MyDoc, Validation, PrintMath and KindName.
    /// </summary>
    class EXCEL_B
    {
        /*
        *==========================================================================================
        ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝　合計保険料シート作成　＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        *==========================================================================================
         */
        public void Totalpei(ExcelPackage package)
        {
            //シート追加
            ExcelWorksheet sheet1 = package.Workbook.Worksheets.Add("合計保険料");

            //印刷設定
            //用紙サイズA4縦
            sheet1.PrinterSettings.PaperSize = ePaperSize.A4;
            // EPPlus takes margins as decimal, so each double literal is converted; the same five
            // margins are repeated in all three sheets.
            sheet1.PrinterSettings.TopMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.BottomMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.FooterMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.LeftMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.RightMargin = System.Convert.ToDecimal(0.40);

            //標準設定
            sheet1.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            // These sheet-wide defaults apply to every cell; the title row and the table rows
            // later override height and font where needed.
            sheet1.Cells.Style.Font.Size = 10;
            sheet1.DefaultRowHeight = 17.25;

            //印刷設定
            //拡大縮小印刷の設定
            sheet1.PrinterSettings.FitToPage = true;              //拡大縮小印刷するか否か
            // With FitToPage on, a 1x1 fit shrinks the charts and the table below them onto a
            // single printed page.
            sheet1.PrinterSettings.FitToHeight = 1;
            sheet1.PrinterSettings.FitToWidth = 1;

            //==============================
            //1行目作成
            //==============================
            //　タイトル

            //列幅作成
            for (int i = 1; i < 10; i++)
            {
                // Columns 1–4 and 6–9 form two identical table blocks (elapsed, year or age,
                // annual premium, cumulative), and column 5 is a narrow spacer between them; every
                // index 1–9 falls into one of the three overriding cases.
                double width = 9.03;
                if (i == 1 || i == 2 || i == 6 || i == 7) width = 8.65;
                if (i == 3 || i == 4 || i == 8 || i == 9) width = 15.28;
                if (i == 5) width = 1.03;
                sheet1.Column(i).Width = width;
            }
            //高さ変更
            sheet1.Row(1).Height = 24.00;
            //文字
            ExcelRange range = sheet1.Cells[1, 1];
            string str;
            // Only the exact text "個人" selects the household wording; any other Parson value gets
            // the corporate title.
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                str = "世　帯　合　計　保　険　料";
            }
            else
            {
                str = "法　人　合　計　保　険　料";
            }
            range.Value = str;
            //セルの結合
            range = sheet1.Cells[1, 1, 1, 9];
            range.Merge = true;
            //文字修飾
            range.Style.Font.Size = 12;
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            //色
            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
            range.Style.Fill.BackgroundColor.SetColor(Color.Coral);

            //===============================
            //計算領域
            //===============================
            //経過年データ構造体リスト
            List<PesuiItem> pslist = new List<PesuiItem>();

            // Running sum carried across the year loop, so each PesuiItem's Son is the cumulative
            // premium up to and including that year.
            double son = 0.0;
            DateTime mdate = MyDoc.MakeLepo.MakeDate;       //作成年月日
            // Exactly 50 elapsed years (k = 0..49) are projected; the 50 chart slots and the
            // pslist[49] lookup below depend on this count. With no policies every total stays 0.
            for (int k = 0; k < 50; k++)
            {
                double total = 0.0;
                int age = 0;
                for (int i = 0; i < MyDoc.Pitems.Count; i++)
                {
                    double pei = 0.0;
                    double spe = 0.0;

                    // Age for year k is the base age plus years since Keibi plus k. For example,
                    // base age 40, Keibi in 2020 and a report made in 2023 give 43 at k = 0 and 44
                    // at k = 1.
                    DateTime birth = MyDoc.Pitems[i].Keibi;      //計算基準日の生年月日
                    int baseAge = Validation.GetKeiAge(i);       //計算時年齢
                    int year = mdate.Year - birth.Year;          //作成年と生年月日の年数

                    age = baseAge + year + k;

                    // Main-contract and rider premiums for policy i at that age, per payment as
                    // PrintMath returns them.
                    pei = PrintMath.MainPei(age, i);
                    spe = PrintMath.SpePei(age, i);

                    //払い方
                    if (MyDoc.PLists[i].Harai == 0)
                    {
                        pei *= 12;
                        spe *= 12;
                    }
                    else if (MyDoc.PLists[i].Harai == 1)
                    {
                        pei *= 2;
                        spe *= 2;
                    }

                    // Adds across all policies regardless of which insured person they belong to.
                    total += pei + spe;
                }
                //年間保険料
                PesuiItem pt = new PesuiItem() { Pei = total };
                //累計
                son += total;
                // Example: yearly totals of 100,000 and 120,000 give Son values of 100,000 and
                // then 220,000.
                pt.Son = son;
                //保存
                pslist.Add(pt);
            }
            /* ========================================
             * 合計保険料グラフ
             * ========================================
             */
            //年間保険料の最大額求める
            double MaxPayment = pslist.Max(d => d.Pei);

            // Both fonts and both StringFormats are shared by the two charts and are disposed only
            // after the second chart is drawn.
            Font lgFont = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            Font middleFont = new Font("ＭＳ Ｐゴシック", 11, FontStyle.Regular);

            //文字フォーマット
            StringFormat tateyokoFormat = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            // Far alignment right-aligns the axis labels against the plot's left edge at x = 79;
            // NoClip lets text run past its rectangle.
            StringFormat hidariueFormat = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Far
            };

            //ペン準備
            var myPen = new Pen(Color.Black, (float)0.50);      //ペン設定
            //縦長のビットマップを用意
            Bitmap canvas = new Bitmap(752, 302);
            //キャンバスに接続したgraphicsクラス
            Graphics g = Graphics.FromImage(canvas);

            //外枠
            g.DrawRectangle(myPen, (float)0.00, (float)0.0, 750, 300);

            //タイトル領域
            RectangleF rect = new RectangleF((float)204.5, (float)8.0, 300, 24);
            g.FillRectangle(Brushes.Khaki, rect);
            //文字
            str = "年 間 保 険 料 の 推 移";
            // Title text centered in the khaki box at the top of the chart.
            g.DrawString(str, middleFont, Brushes.Black, rect, tateyokoFormat);
            //軸の描画
            float ld = (float)230.0;
            //縦軸の尺[円]
            double maxPei;       //最大保険料値
            //相対的最大値
            maxPei = Math.Ceiling(MaxPayment / 250000.0);
            // Each 40-px label box starting at y = 230 centers its text on y = 250 (the axis) and
            // then on 210, 170, 130, 90 and 50, matching the gridlines. With the "#,#" format, a
            // value of 0 prints as an empty string.
            for (int i = 0; i <= 5; i++)
            {
                double d = (double)(maxPei * i * 50000.0);
                rect = new RectangleF(0, ld, 75, 40);
                g.DrawString(d.ToString("#,#"), lgFont, Brushes.Black, rect, hidariueFormat);
                ld = ld - (float)40.0;
            }
            // Reuses the last label rectangle's x and width but moves it to the top, so the unit
            // "円" sits above the highest label.
            rect.Y = 10;
            rect.Height = 30;
            g.DrawString("円", lgFont, Brushes.Black, rect, hidariueFormat);
            //横軸の尺
            //西暦
            int liney = mdate.Year;
            string ttlyoko = "西暦　（年）";
            DateTime birthday = MyDoc.Hitems[0].Birth;
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                liney = mdate.Year - birthday.Year;
                ttlyoko = "世帯主年齢　（歳）";
            }
            rect = new RectangleF(600, 275, 140, 20);
            g.DrawString(ttlyoko, lgFont, Brushes.Black, rect, hidariueFormat);

            ///経過年収入保険料
            myPen.Width = (float)0.05;
            //年軸
            g.DrawLine(myPen, (float)79, (float)50, (float)79, (float)250);
            //経過年軸
            float sa = (float)(12.2);
            float len = sa * 50;
            g.DrawLine(myPen, 79, 250, 79 + len, 250);
            rect = new RectangleF(79 - sa, 255, sa * 3, 25);
            g.DrawString(liney.ToString(), lgFont, Brushes.Black, rect, tateyokoFormat);
            // Ticks mark every slot boundary 1..49, and text labels appear at multiples of 5 (5,
            // 10, … 45), each showing the origin value plus i.
            for (int i = 1; i < 50; i++)
            {
                g.DrawLine(myPen, (float)(79 + sa * i), (float)246, (float)(79 + sa * i), (float)250);
                if (i >= 5 && (Math.IEEERemainder(i, 5) == 0))
                {
                    rect = new RectangleF((float)(79 + (i - 1) * sa), 255, sa * 3, 25);
                    str = string.Format("{0}", liney + i);
                    g.DrawString(str, lgFont, Brushes.Black, rect, tateyokoFormat);
                }
            }
            // Dotted gridlines at y = 50, 90, 130, 170 and 210 line up with the five nonzero axis
            // labels; y = 250 is the axis itself.
            myPen.DashStyle = DashStyle.Dot;
            ld = 50;
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(myPen, (float)79, ld, (float)(79 + len), ld);
                ld = ld + (float)40.0;
            }

            //yplist のデータからグラフを描く
            int idx = 0;
            foreach (PesuiItem p in pslist)
            {
                // Bar height maps the axis top (maxPei × 250,000) to the 200-px plot height. For
                // example, maxPei 3 and a yearly total of 600,000 give 160 px, so the bar spans y
                // = 90 to 250.
                float home = (float)Math.Round(p.Pei * 200.0 / (maxPei * 250000.0), 6, MidpointRounding.AwayFromZero);
                if (home > 0)
                {
                    // The bar fills year idx's slot, from height home above the axis down to y =
                    // 250.
                    rect = new RectangleF((float)(79 + idx * sa), (float)(250 - home), sa, home);
                    var brush = new LinearGradientBrush(rect, Color.Green, Color.LightGreen, LinearGradientMode.Horizontal);
                    g.FillRectangle(brush, rect);
                    // A new gradient brush is created for each bar, because the gradient is tied
                    // to that bar's rectangle, and it is disposed right after use.
                    brush.Dispose();
                }
                idx++;
            }

            //絵を張り付ける
            ExcelPicture facebook2 = sheet1.Drawings.AddPicture("suii", canvas);
            // EPPlus positions are zero-based, so this chart starts at row index 2 moved up 10 px;
            // the second chart starts at row index 15, and the table at row 30 sits below both.
            // SetSize narrows the picture from 752 to 675 px wide.
            facebook2.SetPosition(2, -10, 0, 3);
            facebook2.SetSize(675, 302);
            //描く対象を解放
            g.Dispose();
            // canvas and g are reassigned to a new bitmap for the second chart, so both are
            // disposed here first.
            canvas.Dispose();

            /* ========================================
             * 支払累計グラフ
             * ========================================
             */
            //ペン準備
            myPen.Width = (float)0.5;
            myPen.DashStyle = DashStyle.Solid;
            //縦長のビットマップを用意
            canvas = new Bitmap(752, 302);
            //キャンバスに接続したgraphicsクラス
            g = Graphics.FromImage(canvas);

            //外枠
            g.DrawRectangle(myPen, (float)0.00, (float)0.0, 750, 300);

            //タイトル領域
            rect = new RectangleF((float)204.5, (float)8.0, 300, 24);
            g.FillRectangle(Brushes.Khaki, rect);
            //文字
            str = "今 後 の 支 払 保 険 料 累 計";
            g.DrawString(str, middleFont, Brushes.Black, rect, tateyokoFormat);
            //軸の描画
            double yp = Math.Ceiling(pslist[49].Son / 2500000);

            ///支払い合計累計
            ld = (float)230.0;
            //縦軸
            for (int i = 0; i <= 5; i++)
            {
                double d = (double)(yp * i * 500000);
                rect = new RectangleF(0, ld, 75, 40);
                g.DrawString(d.ToString("#,#"), lgFont, Brushes.Black, rect, hidariueFormat);
                ld = ld - (float)40.0;
            }
            rect.Y = 10;
            rect.Height = 30;
            g.DrawString("円", lgFont, Brushes.Black, rect, hidariueFormat);
            //横軸の尺
            rect = new RectangleF(600, 275, 140, 20);
            g.DrawString(ttlyoko, lgFont, Brushes.Black, rect, hidariueFormat);

            //経過年収入保険料
            myPen.DashStyle = DashStyle.Solid;
            //年軸
            g.DrawLine(myPen, (float)79, (float)50, (float)79, (float)250);
            //経過年軸
            g.DrawLine(myPen, 79, 250, 79 + len, 250);
            rect = new RectangleF(79 - sa, 255, sa * 3, 25);
            g.DrawString(liney.ToString(), lgFont, Brushes.Black, rect, tateyokoFormat);
            for (int i = 1; i < 50; i++)
            {
                g.DrawLine(myPen, (float)(79 + sa * i), (float)246, (float)(79 + sa * i), (float)250);
                if (i >= 5 && (Math.IEEERemainder(i, 5) == 0))
                {
                    rect = new RectangleF((float)(79 + (i - 1) * sa), 255, sa * 3, 25);
                    str = string.Format("{0}", liney + i);
                    g.DrawString(str, lgFont, Brushes.Black, rect, tateyokoFormat);
                }
            }
            myPen.DashStyle = DashStyle.Dot;
            ld = 50;
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(myPen, (float)79, ld, (float)(79 + len), ld);
                ld = ld + (float)40.0;
            }
            //シグナル
            float st = 0;
            idx = 0;

            // The cumulative curve is drawn as a thick red solid line over the gridlines.
            myPen.Width = (float)2.0;
            myPen.DashStyle = DashStyle.Solid;
            myPen.Color = System.Drawing.Color.Red;
            //yplistのデータからグラフを描く
            foreach (PesuiItem p in pslist)
            {
                // Scaled the same way as the axis: yp × 2,500,000 maps to 200 px.
                float home = (float)Math.Round(p.Son * 200.0 / (yp * 2500000), 6, MidpointRounding.AwayFromZero);
                // Segments are skipped only while both ends are at zero height, so leading zero
                // years leave the axis bare.
                if (st > 0 || home > 0)
                {
                    g.DrawLine(myPen, 79 + idx * sa, 250 - st, 79 + (idx + 1) * sa, 250 - home);
                }
                idx++;
                st = home;
            }
            //描く対象を解放
            g.Dispose();
            // The shared pen, fonts and formats are no longer needed once both bitmaps are drawn.
            myPen.Dispose();
            lgFont.Dispose();
            middleFont.Dispose();
            tateyokoFormat.Dispose();
            hidariueFormat.Dispose();
            //絵を張り付ける
            ExcelPicture facebook = sheet1.Drawings.AddPicture("ruikei", canvas);
            facebook.SetPosition(15, 0, 0, 3);
            facebook.SetSize(675, 302);
            //リソース解放
            canvas.Dispose();
            facebook.Dispose();

            //==============================
            //経過年表作成　法人
            //==============================
            //列名

            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                // The newline shows the header in two lines only if the cell wraps text, which is
                // not set here.
                str = "世帯主\n年齢";
            }
            else
            {
                str = "西　暦";
            }
            // Header row of the table, placed below both pictures.
            int row = 30;
            //高さ変更
            sheet1.Row(row).Height = 27.00;
            // The header is written twice: i = 0..3 fills columns 1–4, and i = 4..7 fills columns
            // 6–9, skipping spacer column 5.
            string[] col = new string[4] { "経過", str, "年間保険料", "支払保険料累計" };
            int z;          //表タテガキ列
            for (int i = 0; i < 8; i++)
            {
                z = i + 1;
                int x = i;
                if (i > 3)
                {
                    z = i + 2;
                    x = i - 4;
                }
                range = sheet1.Cells[row, z];
                range.Value = col[x];
                range.Style.Font.Name = "ＭＳ Ｐ明朝";
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Border.BorderAround(ExcelBorderStyle.Medium);     //全体罫線 
            }
            //年軸
            liney = mdate.Year;
            ttlyoko = "年";
            birthday = MyDoc.Hitems[0].Birth;
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                liney = mdate.Year - birthday.Year;
                ttlyoko = "歳";
            }
            // z is the elapsed-year index of each pslist entry.
            z = 0;
            foreach (PesuiItem p in pslist)
            {
                // Only years 0–30, 39 and 40 are written. Years 0–15 fill rows 31–46 of the left
                // block, and years 16–30 fill rows 31–45 of the right block. Years 39 and 40 both
                // land on row 46 of the right block, because for z = 40 none of the row-moving
                // branches apply.
                if (z <= 30 || z == 39 || z == 40)
                {
                    if (z < 16)//15行まで
                    {
                        row++;
                        sheet1.Row(row).Height = 19.50;
                    }
                    else if (z == 16)//16行は最上段に上げる
                    {
                        // Moves back from row 46 to row 31 to start the right-hand block.
                        row = row - 15;
                    }
                    else if (z < 40) //それ以降は1行ずつ下へ
                    {
                        row++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        //各列
                        int t = i + 1;
                        // From year 16 on, cells go to columns 6–9 instead of 1–4.
                        if (z > 15)
                        {
                            t = i + 6;
                        }

                        // Only entry i is used per column; entry 3 is a placeholder, because
                        // column 4 takes a formula or Son instead.
                        double[] ary = { z, liney + z, p.Pei, 0 };
                        // The formats attach units to the numbers, e.g. 5 shows as "5年後" and 2030
                        // with suffix 年 as "2030年". The "#" patterns show 0 as empty.
                        string[] fm = { "#年後", "#" + ttlyoko + "", "#,#円", "#,#円" };
                        // The cumulative cell adds the previous row's cumulative and the previous
                        // row's annual premium, so "z years later" shows the sum of years 0..z-1.
                        // For z = 1 the row above has an empty cumulative, which counts as 0.
                        string st1 = "=R[-1]C+R[-1]C[-1]";
                        //累計　１行目
                        if (z == 16)
                        {
                            // The top row of the right block has no row above, so it reads the
                            // left block's last row instead: 15 rows down, columns 4 and 3 (year
                            // 15's cumulative and annual premium).
                            st1 = "=R[15]C[-5]+R[15]C[-6]";
                        }
                        //累計　１行目以降
                        if (z > 16)
                        {
                            st1 = "=R[-1]C+R[-1]C[-1]";
                        }

                        range = sheet1.Cells[row, t];
                        if (i < 3)
                        {
                            // Year 0 shows the text "現在" instead of 0 in its first cell.
                            if (z == 0 && i == 0)       //現在と記す
                            {
                                range.Value = "現　在";
                                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                            }
                            else if (z != 39)
                            {
                                range.Value = ary[i];
                                range.Style.Numberformat.Format = fm[i];       //表示形式
                            }
                            if (i == 1)
                            {
                                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            }
                        }
                        else
                        {
                            // Year 0 gets no cumulative, and years 39 and 40 get none from a
                            // formula.
                            if (z > 0 && z < 39)
                            {
                                range.FormulaR1C1 = st1;                //式
                                range.Style.Numberformat.Format = fm[i];       //表示形式
                            }
                            if (z == 39)
                            {
                                // The stored cumulative for year 39 is the sum of years 0–39. That
                                // is the total paid before year 40, which matches the z = 40 label
                                // written beside it.
                                range.Value = p.Son;
                                range.Style.Numberformat.Format = fm[i];       //表示形式
                            }
                        }
                        range.Style.Border.Left.Style = ExcelBorderStyle.Medium;        //左線
                        range.Style.Border.Right.Style = ExcelBorderStyle.Medium;       //右線
                        // Row 46 is the last row of both blocks, so it gets the closing bottom
                        // border.
                        if (z == 15 || z > 38)//全行の下線
                        {
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                        }

                    }
                }
                z++;
            }
        }
        /*
        *================================================================================================
        ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝　合計税務金額　法人のみシート作成　＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        *================================================================================================
         */
        public void TotalZei(ExcelPackage package)
        {
            //シート追加
            ExcelWorksheet sheet = package.Workbook.Worksheets.Add("合計税務");

            //印刷設定
            //用紙サイズA4縦
            sheet.PrinterSettings.PaperSize = ePaperSize.A4;
            sheet.PrinterSettings.TopMargin = System.Convert.ToDecimal(0.40);
            sheet.PrinterSettings.BottomMargin = System.Convert.ToDecimal(0.40);
            sheet.PrinterSettings.FooterMargin = System.Convert.ToDecimal(0.40);
            sheet.PrinterSettings.LeftMargin = System.Convert.ToDecimal(0.40);
            sheet.PrinterSettings.RightMargin = System.Convert.ToDecimal(0.40);

            //標準設定
            sheet.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            sheet.Cells.Style.Font.Size = 10;
            // Default height matches the data rows set explicitly below.
            sheet.DefaultRowHeight = 18.75;

            //印刷設定
            //拡大縮小印刷の設定
            sheet.PrinterSettings.FitToPage = true;              //拡大縮小印刷するか否か
            sheet.PrinterSettings.FitToHeight = 1;
            sheet.PrinterSettings.FitToWidth = 1;

            //==============================
            //1行目作成
            //==============================
            //　タイトル

            //列幅作成
            for (int i = 1; i < 7; i++)
            {
                // Column 1 holds the fiscal year; columns 2–6 hold yen amounts.
                double width;
                if (i == 1)
                    width = 12.65;
                else
                    width = 16.65;
                sheet.Column(i).Width = width;
            }
            //高さ変更
            sheet.Row(1).Height = 24.00;
            //文字
            ExcelRange range = sheet.Cells[1, 1];
            // The title is always corporate; this method does not check Parson.
            range.Value = "法　人　合　計　保　険　料　毎　年　の　税　務";
            //セルの結合
            range = sheet.Cells[1, 1, 1, 6];
            range.Merge = true;
            //文字修飾
            range.Style.Font.Size = 12;
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            //色
            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
            range.Style.Fill.BackgroundColor.SetColor(Color.DarkKhaki);

            //セルの高さ
            sheet.Row(2).Height = 9.75;

            //実効税率
            range = sheet.Cells[3, 5];
            range.Value = "実効税率";
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            range.Style.Font.Name = "ＭＳ Ｐ明朝";
            range.Style.Border.BorderAround(ExcelBorderStyle.Medium);         //囲み罫線 

            sheet.Row(3).Height = 18.75;

            range = sheet.Cells[3, 6];
            // TaxRate is a percentage, e.g. 33.58 becomes 0.3358 and shows as "33.58%". Each row's
            // tax-effect formula refers to this cell F3, so editing it in Excel recomputes the
            // whole column.
            range.Value = MyDoc.MakeLepo.TaxRate * 0.01;
            range.Style.Numberformat.Format = "0.00%";
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            range.Style.Border.BorderAround(ExcelBorderStyle.Medium);         //囲み罫線 

            // Rows 2 and 4 are thin spacer rows around the tax-rate line.
            sheet.Row(4).Height = 9.75;

            //==============================
            //表作成
            //==============================
            //列名
            string[] colName = new string[6] { "会計年度", "年 間 保 険 料　(円)", "損 金 算 入 額　(円)", "資 産 計 上 額　(円)", "資産取り崩し(円)", "節 税 効 果\n(損金×税率)円" };
            // Taller header row so the wrapped two-line last heading fits.
            sheet.Row(5).Height = 26.25;
            for (int i = 0; i < 6; i++)
            {
                range = sheet.Cells[5, i + 1];
                range.Value = colName[i];
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Font.Name = "ＭＳ Ｐ明朝";
                range.Style.WrapText = true;
                range.Style.Border.BorderAround(ExcelBorderStyle.Medium);         //囲み罫線 
            }
            //===============================
            //計算領域
            //===============================
            //経過年データ構造体リスト
            List<PesuiItem> pslist = new List<PesuiItem>();

            DateTime mdate = MyDoc.MakeLepo.MakeDate;       //作成年月日
            // This sheet projects 40 years (k = 0..39), filling data rows 6–45.
            for (int k = 0; k < 40; k++)
            {
                double total = 0.0; double totalSon = 0.0;
                int age = 0;
                for (int i = 0; i < MyDoc.Pitems.Count; i++)
                {
                    double pei = 0.0;
                    double spe = 0.0;

                    double son = 0.0;
                    double s_sou = 0.0;

                    DateTime birth = MyDoc.Pitems[i].Keibi;      //計算基準日の生年月日
                    int baseAge = Validation.GetKeiAge(i); //計算時年齢
                    int year = mdate.Year - birth.Year;     //作成年と生年月日の年数

                    age = baseAge + year + k;

                    pei = PrintMath.MainPei(age, i);
                    spe = PrintMath.SpePei(age, i);

                    // The deductible amounts from MainSon and SpeSon are summed as returned; only
                    // pei and spe go through the Harai scaling below.
                    son = PrintMath.MainSon(age, i);
                    s_sou = PrintMath.SpeSon(age, i);

                    //払い方
                    if (MyDoc.PLists[i].Harai == 0)
                    {
                        pei *= 12;
                        spe *= 12;
                    }
                    else if (MyDoc.PLists[i].Harai == 1)
                    {
                        pei *= 2;
                        spe *= 2;
                    }

                    total += pei + spe;
                    totalSon += son + s_sou;

                }
                //経過年構造体
                PesuiItem pt = new PesuiItem() { Pei = total, Son = totalSon };
                //リストに保存
                pslist.Add(pt);
            }
            /*
             * 情報取得
             */
            int ageIndex = 0;
            // Starts at the header row, so the first increment writes data to row 6.
            int sheetRow = 5;
            foreach (PesuiItem p in pslist)
            {
                sheetRow++;
                sheet.Row(sheetRow).Height = 18.75;

                // The premium minus the deductible splits into two columns. For example, Pei
                // 1,000,000 and Son 600,000 put 400,000 in the asset-recorded column. Pei 500,000
                // and Son 800,000 put 300,000 in the drawdown column.
                double diff = p.Pei - p.Son;
                double premium = 0, redun = 0;
                if (diff > 0)
                {
                    premium = diff;          //増加額
                    redun = 0;      //減少額はなし
                }
                else
                {
                    premium = 0;            //増加額
                    redun = -diff;          //減少額
                }
                // Fiscal year is the report's calendar year plus the row index, e.g. 2023, 2024, …
                double[] dAry = { mdate.Year + ageIndex, p.Pei, p.Son, premium, redun };

                for (int i = 0; i < 6; i++)
                {
                    int x = i + 1;
                    range = sheet.Cells[sheetRow, x];
                    if (i < 5)
                    {
                        range.Value = dAry[i];
                        if (i == 0)
                        {
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            // Shows the year as e.g. "2023年度".
                            range.Style.Numberformat.Format = "#年度";
                        }
                        else
                        {
                            // "#,0" keeps a 0 visible, unlike the "#,#" formats on the premium
                            // sheet.
                            range.Style.Numberformat.Format = "#,0";
                        }
                    }
                    else
                    {
                        // From column 6, RC[-3] is column 3 of the same row (the deductible). It
                        // is multiplied by the rate in F3 and rounded to whole yen.
                        string saki = "=ROUND(RC[-3]*F3,0)";
                        range.FormulaR1C1 = saki;
                        range.Style.Numberformat.Format = "#,0";

                    }
                    range.Style.Border.BorderAround(ExcelBorderStyle.Medium);         //囲み罫線
                }
                ageIndex++;
            }

            // The note goes on the row right after the last data row.
            sheetRow++;
            sheet.Row(sheetRow).Height = 18.75;
            range = sheet.Cells[sheetRow, 1];
            range.Value = "※上記金額は、2019年法人税基本通達改正に基づいて計算しています。";
            range.Style.Font.Color.SetColor(Color.Red);

        }
        /*
        *================================================================================================
        ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝　被保険者毎の死亡・傷病保障額合計作成　＝＝＝＝＝＝＝＝＝＝＝＝］
        *================================================================================================
         */
        public void TotalHiho(int hiNo, ExcelPackage package)
        {
            // MaxRow is only a scale factor in the bar heights. yp × 50 × 10 and yp × 50 × 100
            // equal the 500 and 5,000 divisors behind the axis labels, so changing it would
            // misalign bars and labels.
            int MaxRow = 50;
            // The sheet is named after the insured person; Excel requires sheet names to be unique
            // within a workbook.
            string hihoName = MyDoc.Hitems[hiNo].HihoName;
            //シート追加
            ExcelWorksheet sheet1 = package.Workbook.Worksheets.Add(hihoName + "合計");

            //印刷設定
            //用紙サイズA4縦
            sheet1.PrinterSettings.PaperSize = ePaperSize.A4;
            sheet1.PrinterSettings.TopMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.BottomMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.FooterMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.LeftMargin = System.Convert.ToDecimal(0.40);
            sheet1.PrinterSettings.RightMargin = System.Convert.ToDecimal(0.40);

            //標準設定
            sheet1.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            sheet1.Cells.Style.Font.Size = 10;
            sheet1.DefaultRowHeight = 17.25;

            //印刷設定
            //拡大縮小印刷の設定
            sheet1.PrinterSettings.FitToPage = true;              //拡大縮小印刷するか否か
            sheet1.PrinterSettings.FitToHeight = 1;
            sheet1.PrinterSettings.FitToWidth = 1;

            //==============================
            //1行目作成
            //==============================
            //　タイトル

            //列幅作成
            for (int i = 1; i < 10; i++)
            {
                double width = 9.03;
                if (i == 1 || i == 2 || i == 6 || i == 7) width = 8.65;
                if (i == 3 || i == 4 || i == 8 || i == 9) width = 15.28;
                if (i == 5) width = 1.03;
                sheet1.Column(i).Width = width;
            }
            //文字
            String str = String.Format("{0}　様　　　　合　　計　　保　　障", hihoName);
            //高さ変更
            sheet1.Row(1).Height = 24.00;
            //文字
            ExcelRange range = sheet1.Cells[1, 1];
            range.Value = str;
            //セルの結合
            range = sheet1.Cells[1, 1, 1, 9];
            range.Merge = true;
            //文字修飾
            range.Style.Font.Size = 12;
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            //色
            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
            range.Style.Fill.BackgroundColor.SetColor(Color.SkyBlue);

            //===============================
            //計算領域
            //===============================
            //経過年データ構造体リスト
            List<PesuiItem> pslist = new List<PesuiItem>();

            DateTime mdate = MyDoc.MakeLepo.MakeDate;       //作成年月日
            // Projects 50 years, but only for policies whose HiIndex equals hiNo; other policies
            // are ignored.
            for (int k = 0; k < 50; k++)
            {
                int dAmount = 0, nAmount = 0;
                int itemAge = 0;
                for (int i = 0; i < MyDoc.Pitems.Count; i++)
                {
                    DateTime birth;                             //計算基準日の生年月日
                    int year;
                    //被保険者ごとの総死亡保険金額
                    if (MyDoc.Pitems[i].HiIndex == hiNo)
                    {
                        // itemAge passed to the amount lookups is years since Keibi plus k. It
                        // does not include the GetKeiAge base used by the premium sheets.
                        birth = MyDoc.Pitems[i].Keibi;
                        year = mdate.Year - birth.Year;
                        itemAge = year + k;

                        // Amounts are summed as int; the formats below show death totals in 万円 and
                        // hospital daily amounts in yen.
                        dAmount += PrintMath.GetAllAmant(itemAge, i);
                        nAmount += PrintMath.GetAllNyin(itemAge, i);
                    }
                }
                //経過年構造体
                PesuiItem pt = new PesuiItem() { Pei = dAmount, Son = nAmount };
                //リストに保存
                pslist.Add(pt);
            }
            /* ====================================
             * 死亡グラフ
             * ====================================
             * 年齢表現区分作成
             */
            Font lfont = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            Font middle = new Font("ＭＳ Ｐゴシック", 11, FontStyle.Regular);

            //文字フォーマット
            StringFormat tateyokoFormat = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            StringFormat hidariueFormat = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Far
            };

            //ペン準備
            var myPen = new Pen(Color.Black, (float)0.50);      //ペン設定
            //縦長のビットマップを用意
            Bitmap canvas = new Bitmap(752, 302);
            //キャンバスに接続したgraphicsクラス
            Graphics g = Graphics.FromImage(canvas);

            //外枠
            g.DrawRectangle(myPen, (float)0.00, (float)0.0, 750, 300);

            //タイトル領域
            RectangleF rect = new RectangleF((float)204.5, (float)8.0, 300, 24);
            g.FillRectangle(Brushes.Aquamarine, rect);
            //文字
            String str2 = "合 計 死 亡 保 障 の 推 移";
            g.DrawString(str2, middle, Brushes.Black, rect, tateyokoFormat);
            //軸の描画
            int mx = 0;
            //縦軸の尺
            //縦軸の最大値設定
            //最大値を得る
            double yp;      //最大値
            float ld = (float)230.0;
            // Amounts are in 万円. The axis top is yp × 500 in steps of yp × 100; for example, a
            // maximum of 1,200 gives yp 3 and labels 300 … 1,500.
            yp = Math.Ceiling(pslist.Max(d => d.Pei) / 500);
            for (int i = 0; i <= 5; i++)
            {
                rect = new RectangleF(0, ld, 75, 40);
                double d = yp * (100 * i);
                g.DrawString(d.ToString("#,#"), lfont, Brushes.Black, rect, hidariueFormat);
                ld = ld - (float)40.0;
            }
            rect.Y = (float)10.0; rect.Height = (float)30.0;
            g.DrawString("万円", lfont, Brushes.Black, rect, hidariueFormat);
            //横軸の尺
            //横軸の年齢尺は経過年が既定なので 年齢となる
            str2 = "歳";
            rect = new RectangleF(600, 275, 140, 20);
            g.DrawString(str2, lfont, Brushes.Black, rect, hidariueFormat);

            //経過年尺数
            myPen.Width = (float)0.05;
            //年軸
            g.DrawLine(myPen, (float)79, (float)50, (float)79, (float)250);
            //経過年軸
            float sa = (float)(12.2);
            float len = sa * 50;
            g.DrawLine(myPen, 79, 250, 79 + len, 250);
            // The age axis starts at this insured person's age (report year minus birth year), not
            // at the household head's age.
            DateTime birthday = MyDoc.Hitems[hiNo].Birth;
            //現 年齢
            int age = mdate.Year - birthday.Year;
            rect = new RectangleF(79 - sa, 255, sa * 3.0f, 25);
            g.DrawString(age.ToString(), lfont, Brushes.Black, rect, tateyokoFormat);
            for (int i = 1; i < 50; i++)
            {
                g.DrawLine(myPen, (float)(79 + sa * i), (float)246, (float)(79 + sa * i), (float)250);
                if (i >= 5 && (Math.IEEERemainder(i, 5) == 0))
                {
                    rect = new RectangleF((float)(79 + (i - 1) * sa), 255, sa * 3, 25);
                    str2 = string.Format("{0}", age + i);
                    g.DrawString(str2, lfont, Brushes.Black, rect, tateyokoFormat);
                }
            }

            myPen.DashStyle = DashStyle.Dot;
            ld = 50;
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(myPen, (float)79, ld, (float)(79 + len), ld);
                ld = ld + (float)40.0;
            }
            mx = 0;
            foreach (PesuiItem p in pslist)
            {
                // yp × MaxRow × 10 equals yp × 500, the axis top, which maps to 200 px; e.g. 1,200
                // with yp 3 gives 160 px.
                float home = (float)Math.Round(p.Pei * 200.0 / (yp * MaxRow * 10), 6, MidpointRounding.AwayFromZero);
                if (home > 0)
                {
                    rect = new RectangleF((float)(79 + sa * mx), (float)(250 - home), sa, home);
                    var brush = new LinearGradientBrush(rect, Color.Red, Color.LightSalmon, LinearGradientMode.Horizontal);
                    g.FillRectangle(brush, rect);
                    brush.Dispose();
                }
                mx++;
            }
            //絵を張り付ける
            ExcelPicture facebook = sheet1.Drawings.AddPicture("sibou", canvas);
            facebook.SetPosition(2, -10, 0, 3);
            facebook.SetSize(675, 302);
            //描く対象を解放
            g.Dispose();
            canvas.Dispose();

            /*===================================
             * 入院日額のグラフ
             * ===================================
             * 
             */
            //ペン準備
            myPen.DashStyle = DashStyle.Solid;

            //縦長のビットマップを用意
            canvas = new Bitmap(752, 302);
            //キャンバスに接続したgraphicsクラス
            g = Graphics.FromImage(canvas);

            //外枠
            g.DrawRectangle(myPen, (float)0.00, (float)0.0, 750, 300);

            //タイトル領域
            rect = new RectangleF((float)204.5, (float)8.0, 300, 24);
            g.FillRectangle(Brushes.Aquamarine, rect);
            //文字
            str2 = "合 計 入 院 日 額 の 推 移";
            g.DrawString(str2, middle, Brushes.Black, rect, tateyokoFormat);
            //軸の描画

            //縦軸の最大値設定
            //最大値を得る
            yp = Math.Ceiling(pslist.Max(s => s.Son) / 5000);
            ld = (float)230.0;
            for (int i = 0; i <= 5; i++)
            {
                rect = new RectangleF(0, ld, 75, 40);
                double d = yp * (1000 * (i));
                g.DrawString(d.ToString("#,#"), lfont, Brushes.Black, rect, hidariueFormat);
                ld = ld - (float)40.0;
            }
            rect.Y = (float)10.0; rect.Height = (float)30.0;
            g.DrawString("円", lfont, Brushes.Black, rect, hidariueFormat);
            //横軸の尺
            rect = new RectangleF(600, 275, 140, 20);
            g.DrawString("歳", lfont, Brushes.Black, rect, hidariueFormat);

            //経過年尺数
            myPen.DashStyle = DashStyle.Solid;
            //年軸
            g.DrawLine(myPen, (float)79, (float)50, (float)79, (float)250);
            //経過年軸
            g.DrawLine(myPen, 79, 250, 79 + len, 250);
            //現 年齢
            age = mdate.Year - birthday.Year;
            rect = new RectangleF(79 - sa, 255, sa * 3.0f, 25);
            g.DrawString(age.ToString(), lfont, Brushes.Black, rect, tateyokoFormat);
            for (int i = 1; i < 50; i++)
            {
                g.DrawLine(myPen, (float)(79 + sa * i), (float)246, (float)(79 + sa * i), (float)250);
                if (i >= 5 && (Math.IEEERemainder(i, 5) == 0))
                {
                    rect = new RectangleF((float)(79 + (i - 1) * sa), 255, sa * 3, 25);
                    str2 = string.Format("{0}", age + i);
                    g.DrawString(str2, lfont, Brushes.Black, rect, tateyokoFormat);
                }
            }

            myPen.DashStyle = DashStyle.Dot;
            ld = 50;
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(myPen, (float)79, ld, (float)(79 + len), ld);
                ld = ld + (float)40.0;
            }
            mx = 0;
            foreach (PesuiItem p in pslist)
            {
                // yp × MaxRow × 100 equals yp × 5,000, the axis top, which maps to 200 px.
                float home = (float)Math.Round(p.Son * 200.0 / (yp * MaxRow * 100), 6, MidpointRounding.AwayFromZero);
                if (home > 0)
                {
                    rect = new RectangleF((float)(79 + sa * mx), (float)(250 - home), sa, home);
                    var brush = new LinearGradientBrush(rect, System.Drawing.Color.RoyalBlue, System.Drawing.Color.PowderBlue, LinearGradientMode.Horizontal);
                    g.FillRectangle(brush, rect);
                    brush.Dispose();
                }
                mx++;
            }
            //描く対象を解放
            g.Dispose();
            myPen.Dispose();
            lfont.Dispose();
            middle.Dispose();
            tateyokoFormat.Dispose();
            hidariueFormat.Dispose();
            //絵を張り付ける
            ExcelPicture facebook2 = sheet1.Drawings.AddPicture("ruikei", canvas);
            facebook2.SetPosition(15, 0, 0, 3);
            facebook2.SetSize(675, 302);
            //リソース解放
            canvas.Dispose();
            facebook2.Dispose();

            //==============================
            //表作成
            //==============================
            //列名
            string[] colName = new string[4] { "経過", "年齢", "合計死亡保険金額", "合計入院日額" };
            // Header row of the table, below both charts; the two blocks are laid out as on the
            // premium sheet.
            int y = 30;

            //高さ変更
            sheet1.Row(y).Height = 27.00;

            for (int i = 0; i < 8; i++)
            {
                int colNo, hairetu;
                colNo = i + 1;
                hairetu = i;
                if (i > 3)
                {
                    colNo = i + 2;
                    hairetu = i - 4;
                }
                range = sheet1.Cells[y, colNo];
                range.Value = colName[hairetu];
                range.Style.Font.Name = "ＭＳ Ｐ明朝";
                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                range.Style.Border.BorderAround(ExcelBorderStyle.Medium);         //囲み罫線 
            }
            // 保険金表　内容
            double shibou = 0, nyuin = 0;
            for (int i = 0; i < MyDoc.Pitems.Count; i++)
            {
                if (MyDoc.Pitems[i].HiIndex == hiNo)
                {
                    // Main contracts with MainIndex below 3 add their amount to the death total.
                    // MainIndex 2 also adds its hospital daily amount.
                    if (MyDoc.Mitems[i].MainIndex < 3)
                    {
                        shibou += MyDoc.Mitems[i].Amant;
                        if (MyDoc.Mitems[i].MainIndex == 2)         //主契約の種類が入院日額付きの場合
                        {
                            nyuin += MyDoc.Mitems[i].Nyuin;
                        }
                    }
                    // Checks rider slots 0–6 of each policy. TokuIndex 0 counts as death, 1 as
                    // hospital daily, and any other result is skipped.
                    for (int j = 0; j <= 6; j++)
                    {
                        int n = KindName.TokuIndex(MyDoc.SLists[i].SItems[j].SpeKind);
                        if (n == 0)
                        {
                            shibou += MyDoc.SLists[i].SItems[j].Amnt;
                        }
                        else if (n == 1)
                        {
                            nyuin += MyDoc.SLists[i].SItems[j].Amnt;
                        }
                    }
                }
            }
            //　ループ
            int z = 0;
            age = mdate.Year - birthday.Year;
            foreach (PesuiItem p in pslist)
            {
                // Writes entries 0–31. Years 0–15 fill rows 31–46 of the left block, and 16–31
                // fill rows 31–46 of the right block.
                if (z < 32)
                {
                    double p1 = p.Pei;
                    double p2 = p.Son;
                    // The last right-block row shows the directly summed current totals in place
                    // of year 31's projection, while keeping the 31-year and age labels.
                    if (z == 31)
                    {
                        p1 = shibou;
                        p2 = nyuin;
                    }

                    double[] hairetu = { z, age + z, p1, p2 };
                    string[] meji = new string[4] { "#年後", "#歳", "#,0万円", "#,0円" };
                    if (z < 16)     //前半
                    {
                        y++;
                        sheet1.Row(y).Height = 19.50;
                    }
                    else if (z == 16)
                    {
                        // Moves back from row 46 to row 31 to start the right-hand block.
                        y = y - 15;
                    }
                    else                //続き
                    {
                        y++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        //各列
                        int x = i + 1;
                        if (z > 15)
                        {
                            x = i + 6;
                        }
                        range = sheet1.Cells[y, x];
                        //データ入力
                        if (z == 0 && i == 0)       //現在と記す
                        {
                            // Year 0 shows "現在" in place of 0 in its first cell.
                            range.Value = "現在";
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                        }
                        else
                        {
                            range.Value = hairetu[i];
                            if (i == 1) range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                        }

                        str2 = meji[i];       //表示形式
                        if (i == 0) str2 = "#年後";     //表示形式
                        if (i == 1) str2 = "#歳";       //表示形式
                        if (i == 2) str2 = "#,0万円";    //表示形式
                        if (i == 3) str2 = "#,0円";       //表示形式

                        range.Style.Numberformat.Format = str2;
                        range.Style.Border.Left.Style = ExcelBorderStyle.Medium;        //左線
                        range.Style.Border.Right.Style = ExcelBorderStyle.Medium;       //右線
                        // Row 46 closes both blocks with a bottom border.
                        if (z == 15 || z == 31)                  //下線
                        {
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                        }

                    }
                }
                z++;
            }
        }
    }

}
