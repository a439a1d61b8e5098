/*
 * Builds three report pages on an open iTextSharp document: a household or corporate premium
 * projection, a corporate table of yearly tax figures, and a coverage projection for one insured
 * person. Each method reads the shared MyDoc state (policies in Pitems, PLists, Mitems and SLists,
 * insured persons in Hitems, report settings in MakeLepo) and asks PrintMath for per-age amounts.
 * It first fills a list of PesuiItem with one entry per projected year and then draws from that
 * list. The two chart methods draw at absolute positions on the writer's DirectContent, with every
 * coordinate scaled by NewF. The tax method instead builds a PdfPTable and adds it to the document
 * flow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Drawing.Chart;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;

using Rectangle = iTextSharp.text.Rectangle;
using Font = iTextSharp.text.Font;

// PDF:プロトタイプ改
// 2019年，税制改正対応

namespace VisualSeiho2
{
    /// <summary>
    /// Holds no fields; every input comes from the arguments and from MyDoc, so one instance can
    /// draw any number of pages.
    /// </summary>
    class PDF_B
    {
        //-----------------------------------------
        // トータル保険料PDF

        public void TotalpeiPdf(Document doc, PdfWriter pw)
        {
            //	ページサイズ、基本フォントの設定

            Rectangle pageRectA = doc.PageSize;
            // Projects 50 years of total premiums across all policies, then draws a bar chart of
            // yearly premiums, a line chart of the running total, and a two-box table of 32 rows.
            // Everything is drawn at fixed positions on the current page's DirectContent, so the
            // caller should start a fresh page before calling.
            PdfContentByte cbPdfA = pw.DirectContent;
            cbPdfA.SetColorStroke(new BaseColor(Color.Black));

            // The report's creation date, not the clock, anchors projection year 0, so reprinting
            // the same report gives the same figures.
            DateTime nowDt = MyDoc.MakeLepo.MakeDate;
            // One entry per projected year: Pei is that year's total annual premium and Son is the
            // running total up to and including that year.
            List<PesuiItem> pitemsAll = new List<PesuiItem>();

            // 変数の設定
            double pmaxA = 0, smaxA = 0, pmax, smax; // 全期間

            // ------------ 保険料の推移 ---------------

            // 保険料の計算
            for (int age = 0; age < 50; age++) // 全命題：現在から５０年
            {
                double amant = 0;

                for (int i = 0; i < MyDoc.Pitems.Count; i++)
                {
                    DateTime dt = MyDoc.Pitems[i].Keibi;
                    // now_age is the contract age plus the years elapsed since the contract year
                    // plus the offset. Example: contract age 30, contracted 5 calendar years
                    // before the report year, offset 10 gives 45. Only calendar years are
                    // compared, so the months and days of the dates are ignored.
                    int keiAge = Validation.GetKeiAge(i);
                    int base_year = nowDt.Year - dt.Year;
                    int now_age = keiAge + base_year + age;
                    // Main contract premium plus rider premium at that age, per payment period;
                    // the Harai branches below turn it into a yearly figure.
                    double p = PrintMath.MainPei(now_age, i) + PrintMath.SpePei(now_age, i);

                    // 払い方によるなんちゃら
                    if (MyDoc.PLists[i].Harai == 0)
                    {
                        // Harai 0 is multiplied by 12 and Harai 1 by 2; any other Harai value is
                        // added unchanged as an annual amount.
                        p *= 12;
                    }
                    else if (MyDoc.PLists[i].Harai == 1)
                    {
                        p *= 2;
                    }
                    amant += p; // 年間保険料を算出する
                }

                // 保険料比較用
                if (pmaxA < amant)
                {
                    // Tracks the highest yearly total, which sets the bar chart's scale.
                    pmaxA = amant;
                }

                PesuiItem pi = new PesuiItem() { Pei = amant };
                // After the loop, smaxA is the sum of all 50 years, which is the cumulative
                // chart's peak as long as no yearly premium is negative.
                smaxA += amant;
                pi.Son = smaxA;
                pitemsAll.Add(pi);
            }

            // The bar chart's top is pmax × 250,000 yen, split into five grid steps of pmax ×
            // 50,000. Example: a peak of 600,000 gives 2.4, so pmax is 3, the top is 750,000 and
            // the labels run from 150,000 to 750,000. If the peak is 0, pmax is 0 and every bar
            // height below becomes NaN. NaN fails the posY > 0 test, so no bars are drawn, and
            // "#,#" prints 0 labels as empty text.
            pmax = Math.Ceiling(pmaxA / 250000);            // ５万単位が上限用
            // The cumulative chart uses the same five-step scheme in steps of smax × 500,000.
            // Example: a 50-year total of 12,000,000 gives 4.8, so smax is 5 and the top is
            // 12,500,000.
            smax = Math.Ceiling(smaxA / 2500000);           // ５０万単位が上限用

            // 法人の場合は西暦、個人の場合は現在年齢表示

            int year = nowDt.Year;
            // Hitems[0] acts as the household head. For individuals, year becomes the head's age
            // this year, by calendar year only. Otherwise it stays the calendar year. Axis labels
            // and table rows add the year offset to this value.
            DateTime birthdt = MyDoc.Hitems[0].Birth;

            if (MyDoc.MakeLepo.Parson.Equals("個人")) // 個人
            {
                year -= birthdt.Year;
            }

            // 座標指標

            float X = NewF(49); // 表の左上座標
            // Unscaled layout: the premium chart frame starts 47 units below the top margin Y, the
            // cumulative chart 355 below, and the table 663 below. Each chart frame is 300 units
            // tall, so the frames are separated by an 8-unit gap.
            float Y = pageRectA.Height - NewF(49);
            float Y2 = Y - NewF(47);
            float Y3 = Y - NewF(355);
            float Y4 = Y - NewF(663);

            // The full width covers both table boxes: 352 + 5 gap + 352 = 709.
            float widthA = NewF(709);
            float widthA2 = NewF(352);
            float heightA = NewF(300);
            float heightA2 = NewF(384);

            // The page title band spans the full width and is filled in coral.
            cbPdfA.Rectangle(X, Y - NewF(32), widthA, NewF(32)); // 背景
            cbPdfA.SetColorFill(new BaseColor(Color.Coral));
            cbPdfA.Fill();
            cbPdfA.SetLineWidth(0.5f);
            cbPdfA.Rectangle(X, Y2 - heightA, widthA, heightA); // グラフ枠
            cbPdfA.Stroke();
            cbPdfA.Rectangle(X, Y3 - heightA, widthA, heightA); // グラフ枠
            cbPdfA.Stroke();
            // The label boxes are centred horizontally within the frame: (709 − 300) / 2 = 204.5.
            cbPdfA.Rectangle(X + NewF(204.5f), Y2 - NewF(32), NewF(300), NewF(24)); // タイトルボックス
            cbPdfA.SetColorFill(new BaseColor(Color.Khaki));
            cbPdfA.Fill();
            cbPdfA.Rectangle(X + NewF(204.5f), Y3 - NewF(32), NewF(300), NewF(24)); // タイトルボックス
            // The fill colour is still khaki from the previous box, so no new SetColorFill is
            // needed.
            cbPdfA.Fill();            

            // グラフ枠の中
            float sizeA = NewF(12.2f);

            // The plot area starts 79 units right of the frame edge and spans 50 to 250 units
            // below each frame's top, i.e. 200 units of height. Fifty columns of 12.2 units give
            // 610 units of width, one column per projected year. The axis is drawn as one L-shaped
            // path: the vertical edge, then the baseline.
            cbPdfA.MoveTo(X + NewF(79), Y2 - NewF(50));
            cbPdfA.LineTo(X + NewF(79), Y2 - NewF(250));
            cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y2 - NewF(250));
            cbPdfA.Stroke();

            cbPdfA.MoveTo(X + NewF(79), Y3 - NewF(50));
            cbPdfA.LineTo(X + NewF(79), Y3 - NewF(250));
            cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y3 - NewF(250));
            cbPdfA.Stroke();

            // Draws 4-unit ticks on both baselines at the 49 inner column boundaries.
            for (int i = 1; i < 50; i++)
            {
                cbPdfA.MoveTo(X + NewF(79) + sizeA * i, Y2 - NewF(250));
                cbPdfA.LineTo(X + NewF(79) + sizeA * i, Y2 - NewF(246));
                cbPdfA.Stroke();

                cbPdfA.MoveTo(X + NewF(79) + sizeA * i, Y3 - NewF(250));
                cbPdfA.LineTo(X + NewF(79) + sizeA * i, Y3 - NewF(246));
                cbPdfA.Stroke();
            }

            // Uses a 2-unit dash for the five grid lines at 50, 90, 130, 170 and 210 units below
            // the frame top, 40 apart, matching the five value labels drawn later. The later
            // SetLineDash(0) returns to solid lines, which the table frames rely on.
            cbPdfA.SetLineDash(2f, 0);
            for (int i = 0; i < 5; i++)
            {
                cbPdfA.MoveTo(X + NewF(79), Y2 - (NewF(50) + NewF(40) * i)); // 横罫線
                cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y2 - (NewF(50) + NewF(40) * i));
                cbPdfA.Stroke();

                cbPdfA.MoveTo(X + NewF(79), Y3 - (NewF(50) + NewF(40) * i)); // 横罫線
                cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y3 - (NewF(50) + NewF(40) * i));
                cbPdfA.Stroke();
            }
            cbPdfA.SetLineDash(0); // 解除

            // グラフ

            PdfGState gsStatePDFA = new PdfGState();
            // 90% opacity applies to both the bars and the red running-total line drawn in this
            // loop.
            gsStatePDFA.FillOpacity = 0.9f;
            gsStatePDFA.StrokeOpacity = 0.9f;
            cbPdfA.SetGState(gsStatePDFA);
            cbPdfA.SetColorStroke(new BaseColor(Color.Red));
            cbPdfA.SetLineWidth(2);


            // Height of the previous year's point on the cumulative chart; starting at 0 makes the
            // first segment rise from the baseline.
            float lineY = 0;

            for (int i = 0; i < pitemsAll.Count; i++)
            {
                float posX = X + NewF(79) + sizeA * i;
                // Bar height in unscaled units is Pei × 200 / chart top. Example: 600,000 against
                // a top of 750,000 gives 160, which NewF then scales.
                float posY = NewF((float)(pitemsAll[i].Pei * 200 / (pmax * 250000))); // 大きさ調整

                if (posY > 0)
                {
                    // The rectangle runs from the baseline up to the bar height and is one column
                    // wide.
                    Rectangle rec = new Rectangle(posX, Y2 - NewF(250), posX + sizeA, Y2 - (NewF(250) - posY));

                    // The axial shading runs from the left edge to the right edge at the same
                    // height, so each bar shades horizontally from green to light green.
                    ShadingColor fillPatternPdfA = new ShadingColor(
                        new PdfShadingPattern(
                            PdfShading.SimpleAxial(
                                pw, rec.Left, rec.Bottom, rec.Right, rec.Bottom,
                                new BaseColor(Color.Green), new BaseColor(Color.LightGreen), false, false)));
                    rec.BackgroundColor = fillPatternPdfA;
                    // Rectangle(rec) fills the area with the rectangle's background shading rather
                    // than the current fill colour.
                    cbPdfA.Rectangle(rec);
                }

                // Each segment starts at the column's left edge at the previous year's height and
                // ends at its right edge at this year's height.
                cbPdfA.MoveTo(posX, Y3 - (NewF(250) - lineY));

                float posY2 = NewF((float)(pitemsAll[i].Son * 200 / (smax * 2500000))); // 大きさ調整

                // When both ends would lie on the baseline the segment is skipped; the pending
                // MoveTo is simply superseded by the next one.
                if (lineY > 0 || posY2 > 0)
                {
                    cbPdfA.LineTo(posX + sizeA, Y3 - (NewF(250) - posY2));
                    cbPdfA.Stroke();
                }
                lineY = posY2;
            }

            // グラフ下のボックスと収支等

            gsStatePDFA = new PdfGState();
            // Restores full opacity, black stroke and 0.5 width; without this the table frames
            // would inherit the translucent red 2-unit line style.
            gsStatePDFA.FillOpacity = 1;
            gsStatePDFA.StrokeOpacity = 1;
            cbPdfA.SetGState(gsStatePDFA);
            cbPdfA.SetColorStroke(new BaseColor(Color.Black));
            cbPdfA.SetLineWidth(0.5f);
            // Two table boxes sit side by side, each 352 wide and 384 tall, 5 units apart.
            cbPdfA.Rectangle(X, Y4 - heightA2, widthA2, heightA2); // グラフ下の枠
            cbPdfA.Stroke();

            cbPdfA.Rectangle(X + widthA2 + NewF(5), Y4 - heightA2, widthA2, heightA2); // グラフ下の枠
            cbPdfA.Stroke();

            for (int j = 0; j < 2; j++)
            {
                // tmpX is the left edge of box j, i.e. 0 or 357 unscaled units from X.
                float tmpX = X + (widthA2 + NewF(5)) * j;

                // The rule 32 units down separates the header row from the data rows.
                cbPdfA.MoveTo(tmpX, Y4 - NewF(32)); // グラフ下のボックスの２行目スタート
                cbPdfA.LineTo(tmpX + widthA2, Y4 - NewF(32));
                cbPdfA.Stroke();

                for (int i = 0; i < 4; i++) // 括り罫線
                {
                    // Places the column dividers at 56, 112 and 232 units from the box edge. The
                    // fourth pass (i == 3) takes the default 56 again, so three distinct dividers
                    // split each box into four columns.
                    float posX = tmpX + NewF(56);

                    if (i == 1)
                    {
                        posX = tmpX + NewF(112);
                    }
                    else if (i == 2)
                    {
                        posX = tmpX + NewF(232);
                    }

                    cbPdfA.MoveTo(posX, Y4 - heightA2);
                    cbPdfA.LineTo(posX, Y4);
                    cbPdfA.Stroke();
                }
            }

            // タイトル・文字すべて

            cbPdfA.BeginText();

            // All the text below sits inside one BeginText/EndText block, which iText requires
            // around ShowTextAligned.
            string buffA;

            // "個人" selects the household wording and anything else the corporate wording; the same
            // test later switches the axis caption and the table header.
            if (MyDoc.MakeLepo.Parson.Equals("個人"))
            {
                buffA = "世　帯　合　計　保　険　料";
            }
            else
            {
                buffA = "法　人　合　計　保　険　料";
            }
            // Text is painted with the fill colour, which is still khaki from the label boxes, so
            // it has to be set to black here.
            cbPdfA.SetColorFill(new BaseColor(Color.Black));
            cbPdfA.SetFontAndSize(MyFont.Gothic, 12);
            cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, buffA, X + widthA / 2, Y - NewF(24), 0);

            cbPdfA.SetFontAndSize(MyFont.Gothic, 11);
            buffA = "保 険 料 の 推 移";
            // 354.5 is half of 709, the centre of each label box.
            cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, buffA, X + NewF(354.5f), Y2 - NewF(25), 0);
            buffA = "今 後 の 支 払 保 険 料 累 計";
            cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, buffA, X + NewF(354.5f), Y3 - NewF(25), 0);


            cbPdfA.SetFontAndSize(MyFont.Gothic, 9);
            for (int j = 0; j < 2; j++)
            {
                float tmpY = Y2;

                if (j == 1)
                {
                    tmpY = Y3;
                }
                // Places the yen unit right-aligned just left of the plot area, above the top grid
                // line.
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "円", X + NewF(75), tmpY - NewF(30), 0); // 単位１
                buffA = "西暦（年）";

                if (MyDoc.MakeLepo.Parson.Equals("個人"))
                {
                    buffA = "世帯主年齢（歳）";
                }
                // The horizontal axis caption sits near the bottom right of each frame, 300 − 14 =
                // 286 units below its top.
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, buffA, X + widthA - NewF(10), tmpY - (heightA - NewF(14)), 0); // 単位２ 1
            }

            cbPdfA.SetFontAndSize(MyFont.Numlic, 9);
            for (int i = 1; i <= 5; i++)
            {
                double tmp = pmax * i * 50000;
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, tmp.ToString("#,#"), X + NewF(75), Y2 - (NewF(254) - NewF(40) * i), 0);

                tmp = smax * i * 500000;
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, tmp.ToString("#,#"), X + NewF(75), Y3 - (NewF(254) - NewF(40) * i), 0);
            }

            for (int i = 0; i < 50; i++)
            {
                // IEEERemainder(i, 5) is 0 exactly for multiples of 5, so labels appear at offsets
                // 0, 5, …, 45, each centred under its column.
                if (Math.IEEERemainder(i, 5) == 0)
                {
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, (i + year).ToString(), X + NewF(79) + sizeA * (i + 0.5f), Y2 - NewF(266), 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, (i + year).ToString(), X + NewF(79) + sizeA * (i + 0.5f), Y3 - NewF(266), 0);
                }
            }

            // つぎ

            cbPdfA.SetFontAndSize(MyFont.Mincho, 10);

            for (int j = 0; j < 2; j++)
            {
                float tmpX = X + (widthA2 + NewF(5)) * j;
                // Each box gets the same four column headings, centred over the columns split at
                // 56, 112 and 232.
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "経過", tmpX + NewF(28), Y4 - NewF(21), 0);

                if (MyDoc.MakeLepo.Parson.Equals("個人"))
                {
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "世帯主", tmpX + NewF(84), Y4 - NewF(15), 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "年齢", tmpX + NewF(84), Y4 - NewF(28), 0);
                }
                else
                {
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "西　暦", tmpX + NewF(84), Y4 - NewF(21), 0);
                }
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "年 間 保 険 料", tmpX + NewF(172), Y4 - NewF(21), 0);
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "支払保険料累計", tmpX + NewF(292), Y4 - NewF(21), 0);
            }

            cbPdfA.SetFontAndSize(MyFont.Gothic, 9);
            // Fifty years are computed, but only rows 0–31 are drawn (i < 32). Rows 0–15 go in the
            // left box and 16–31 in the right, 22 units apart starting 49 below the table top. The
            // last row in each box therefore lands 379 units down, inside the 384-unit box.
            for (int i = 0; i < pitemsAll.Count; i++)
            {
                string part1;
                string part = "";
                string part2 = "";
                string part3 = "";

                // Row 0 shows only this year's premium, because nothing has been paid before it.
                if (i == 0)
                {
                    part1 = "現在";

                    if (pitemsAll[i].Pei > 0)
                    {
                        part2 = string.Format("{0}円", pitemsAll[i].Pei.ToString("#,#"));
                    }
                }
                else if (i == 31)
                {
                    // Row 31 is relabelled as 40 years ahead and shows year 40's premium with
                    // Son[39], so the table jumps from 30 years to 40 years.
                    part1 = string.Format("{0}年後", 40);  // こいつは40年後

                    if (pitemsAll[40].Pei > 0)
                    {
                        part2 = string.Format("{0}円", pitemsAll[40].Pei.ToString("#,#"));
                    }
                    if (pitemsAll[39].Son > 0)
                    {
                        part3 = string.Format("{0}円", pitemsAll[39].Son.ToString("#,#"));
                    }

                }
                else
                {
                    // Other rows pair Pei[i] with Son[i − 1], the total already paid before year
                    // i. Example: row 3 shows the fourth year's premium and the sum of years 0–2.
                    part1 = string.Format("{0}年後", i);

                    if (pitemsAll[i].Pei > 0)
                    {
                        part2 = string.Format("{0}円", pitemsAll[i].Pei.ToString("#,#"));
                    }
                    if (pitemsAll[i - 1].Son > 0)
                    {
                        part3 = string.Format("{0}円", pitemsAll[i - 1].Son.ToString("#,#"));
                    }
                }

                // The second column shows the age or calendar year; row 31 uses offset 40 to match
                // its label.
                if (MyDoc.MakeLepo.Parson.Equals("個人"))
                {
                    if (i == 31)
                    {
                        part = string.Format("{0}歳", year + 40);
                    }
                    else
                    {
                        part = string.Format("{0}歳", year + i);
                    }
                }
                else
                {
                    if (i == 31)
                    {
                        part = string.Format("{0}年", year + 40);
                    }
                    else
                    {
                        part = string.Format("{0}年", year + i);
                    }
                }
                float tmpX, tmpY;

                if (i < 16)
                {
                    tmpX = X;
                    tmpY = Y4 - NewF(49) - i * NewF(22);
                }
                else
                {
                    // Rows from 16 on move to the right box and restart at its top.
                    tmpX = X + widthA2 + NewF(5);
                    tmpY = Y4 - NewF(49) - (i - 16) * NewF(22);
                }

                if (i < 32)
                {
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part1, tmpX + NewF(52), tmpY, 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part, tmpX + NewF(104), tmpY, 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part2, tmpX + NewF(228), tmpY, 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part3, tmpX + NewF(348), tmpY, 0);
                }
            }

            // Closes the text block opened before the titles; later content-stream drawing needs
            // it closed.
            cbPdfA.EndText();

        }


        //-----------------------------
        // 法人合計保険料の税務PDF

        public void TotalzeiPdf(Document doc, PdfWriter pw)
        {

            // Builds a table for 40 fiscal years starting with the report year and adds it to the
            // document flow, so iText paginates it. Table layout sets all positions; only the
            // fixed cell heights go through NewF.
            pw.DirectContent.SetColorStroke(new BaseColor(Color.Black));

            Font supFont = new Font(MyFont.Gothic, 9);
            Font redFont = new Font(MyFont.Gothic, 9);
            // Same face and size as supFont; only the colour differs, and it is used for the note
            // row.
            redFont.Color = new BaseColor(Color.Red);

            Font tlFont = new Font(MyFont.Gothic, 12);
            Font minFont = new Font(MyFont.Mincho, 9);
            Font numFont = new Font(MyFont.Numlic, 9);


            // Six relative column widths: 84 for the fiscal year and 125 for each amount. The
            // table fills 86% of the page's content width.
            PdfPTable pTable = new PdfPTable(6); // テーブル６列
            pTable.WidthPercentage = 86; // ページに埋める広さ

            int[] intArray = { 84, 125, 125, 125, 125, 125 };
            pTable.SetWidths(intArray); // ６列の幅の配列設定

            // テーブルの中身

            // デフォルト条件
            pTable.DefaultCell.Padding = 0;
            pTable.DefaultCell.BorderWidth = 0.5f;

            // 空白
            PdfPCell cell = new PdfPCell() { Colspan = 6, Border = 0, MinimumHeight = NewF(49) };
            // Row 1: a borderless spacer that gives a 49-unit top margin.
            pTable.AddCell(cell);

            // 見出し

            PdfPCell cell1 = new PdfPCell(new Phrase("法　人　合　計　保　険　料　毎　年　の　税　務", tlFont))
            {
                Colspan = 6,
                Padding = 0,
                BackgroundColor = new BaseColor(Color.DarkKhaki),
                HorizontalAlignment = 1,
                VerticalAlignment = 5,
                Border = 0,
                MinimumHeight = NewF(32)
            };
            // Row 2: HorizontalAlignment 1 and VerticalAlignment 5 are iText's centre and middle
            // constants, which every cell here reuses.
            pTable.AddCell(cell1);

            cell = new PdfPCell() { Colspan = 6, Border = 0, MinimumHeight = NewF(15) };
            // Row 3: spacer below the title.
            pTable.AddCell(cell);

            cell = new PdfPCell() { Colspan = 4, Border = 0, MinimumHeight = NewF(25) };
            // Row 4 starts with a borderless spacer across four columns, so the rate label and its
            // value fill the last two columns.
            pTable.AddCell(cell);

            PdfPCell cell2 = new PdfPCell(new Phrase("実効税率", minFont))
            {
                Padding = 0,
                HorizontalAlignment = 1,
                VerticalAlignment = 5
            };
            pTable.AddCell(cell2);

            // TaxRate is printed as the percentage it holds; the tax-effect column below also
            // reads it as a percentage.
            PdfPCell cell3 = new PdfPCell(new Phrase(string.Format("{0}%", MyDoc.MakeLepo.TaxRate), numFont))
            {
                Padding = 0,
                HorizontalAlignment = 1,
                VerticalAlignment = 5
            };
            pTable.AddCell(cell3);

            cell = new PdfPCell() { Colspan = 6, Border = 0, MinimumHeight = NewF(10) };
            // Row 5: spacer above the column headings.
            pTable.AddCell(cell);

            // テーブルの見出し

            // 六列固定
            string[] thArray = { "会計年度", "年 間 保 険 料（円）", "損 金 算 入 額（円）", "資 産 計 上 額（円）", "資産取り崩し（円）", "節　税　効　果   (損金×税率)円" };

            // Row 6: one heading cell per column; thArray must keep exactly six entries to fill
            // the row.
            for (int i = 0; i < 6; i++)
            {
                PdfPCell cell4 = new PdfPCell(new Phrase(thArray[i], minFont))
                {
                    Padding = 0,
                    HorizontalAlignment = 1,
                    VerticalAlignment = 5,
                    MinimumHeight = NewF(35)
                };

                // 調整
                if (i == 5)
                {
                    // Side padding narrows the text area of the long last heading inside its
                    // 125-unit column.
                    cell4.PaddingLeft = 10;
                    cell4.PaddingRight = 10;
                }

                pTable.AddCell(cell4);
            }

            // テーブルの注意書き

            PdfPCell cell5 = new PdfPCell(new Phrase("※上記金額は、2019年法人税基本通達改正に基づいて計算しています。", redFont))
            {
                Colspan = 6,
                VerticalAlignment = 5,
                Border = 0,
                MinimumHeight = NewF(25)
            };
            // Row 7: the red note across all six columns.
            pTable.AddCell(cell5);

            // テーブルの値

            pTable.HeaderRows = 7;  // 最初の１～７行までを１ページ目の表頭とするための設定。
            // iText takes the footer rows from the end of the header rows. Rows 1–6 therefore
            // repeat at the top of each page, and row 7, the note, repeats at the bottom. Adding
            // or removing a row above shifts which row becomes the footer.
            pTable.FooterRows = 1;  // 最後の1行をページフッターとする設定 

            List<PesuiItem> pitemsAll = new List<PesuiItem>();
            DateTime nowDt = MyDoc.MakeLepo.MakeDate;

            // 保険料の計算
            for (int age = 0; age < 40; age++) // 全命題：現在から40年
            {
                // pei totals the yearly premiums; son totals MainSon and SpeSon as returned, with
                // no Harai conversion.
                double pei = 0, son = 0;

                for (int i = 0; i < MyDoc.Pitems.Count; i++)
                {
                    DateTime dt = MyDoc.Pitems[i].Keibi;
                    int keiAge = Validation.GetKeiAge(i);
                    int base_year = nowDt.Year - dt.Year;
                    // Same calendar-year age formula as the premium page.
                    int now_age = keiAge + base_year + age;

                    // 現在の設計による変換

                    double p = PrintMath.MainPei(now_age, i) + PrintMath.SpePei(now_age, i);
                    double s = PrintMath.MainSon(now_age, i) + PrintMath.SpeSon(now_age, i);

                    if (MyDoc.PLists[i].Harai == 0) // 月払い
                    {
                        p *= 12;
                    }
                    else if (MyDoc.PLists[i].Harai == 1) // 半年払い
                    {
                        p *= 2;
                    }

                    // 一つに積み上げる
                    pei += p;
                    son += s;
                }

                // Unlike the premium page, Son here is that year's deductible amount, not a
                // running total.
                PesuiItem pi = new PesuiItem() { Pei = pei, Son = son };
                pitemsAll.Add(pi);
            }

            // プリント
            int firstYear = MyDoc.MakeLepo.MakeDate.Year;

            // Each year adds six cells, a year cell plus five amounts, which fills exactly one
            // six-column row.
            for (int i = 0; i < pitemsAll.Count; i++)
            {
                PdfPCell cell6 = new PdfPCell(new Phrase(string.Format("{0}年度", (firstYear + i)), supFont)) // 年度
                {
                    Padding = 0,
                    HorizontalAlignment = 1,
                    VerticalAlignment = 5,
                    MinimumHeight = NewF(22.4f)
                };
                pTable.AddCell(cell6);

                double aPei = pitemsAll[i].Pei; // 年間保険料
                double aSon = pitemsAll[i].Son; // 損金算入額

                string sPei = aPei.ToString("#,0"); // 年間保険料
                string sSon = aSon.ToString("#,0"); // 損金算入額

                // Premium above the deductible amount is booked as an asset, clamped at 0.
                // Example: premium 1,000,000 with deductible 400,000 gives an asset of 600,000 and
                // a drawdown of 0.
                double sonkin = aPei - aSon; // 資産計上額
                if (sonkin < 0)
                {
                    sonkin = 0;
                }
                string sSonKin = sonkin.ToString("#,0");

                // Drawdown mirrors the asset case: deductible 1,200,000 against premium 1,000,000
                // gives 200,000 and an asset of 0. At most one of the two columns is non-zero, and
                // "#,0" prints the other as 0.
                double shisan = aSon - aPei; // 資産取り崩し
                if (shisan < 0)
                {
                    shisan = 0;
                }
                string sShisan = shisan.ToString("#,0");

                // The percentage is rounded to two decimals and kept as an integer, e.g. 33.58
                // becomes 3358. Multiplying by 0.0001 turns it back into a fraction, so a
                // deductible of 1,000,000 saves 335,800, rounded half away from zero to whole yen.
                int tRate = (int)Math.Round(MyDoc.MakeLepo.TaxRate * 100, MidpointRounding.AwayFromZero); // 実効税率
                double kekka = Math.Round((aSon * tRate * 0.0001), MidpointRounding.AwayFromZero);
                string sKekka = kekka.ToString("#,0"); // 節税効果

                // 五列作成
                string[] colArray = { sPei, sSon, sSonKin, sShisan, sKekka };

                for (int j = 0; j < 5; j++)
                {
                    // HorizontalAlignment 2 is iText's right alignment, so digits line up in each
                    // amount column.
                    PdfPCell cell7 = new PdfPCell(new Phrase(colArray[j], numFont))
                    {
                        Padding = 0,
                        HorizontalAlignment = 2,
                        VerticalAlignment = 5,
                        MinimumHeight = NewF(22.4f),
                        PaddingRight = 2,
                    };
                    pTable.AddCell(cell7);
                }
            }
            // Once added, the table is laid out by iText and breaks across pages with the header
            // and footer rows repeated.
            doc.Add(pTable);
        }


        //-----------------------------------------
        // トータル保障PDF
        public void TotalhihoPdf(int hiNo, Document doc, PdfWriter pw)
        {
            //	ページサイズ、基本フォントの設定

            Rectangle pageRectA = doc.PageSize;
            // Draws the coverage page for the insured person at index hiNo. For each of 50 years
            // it totals death coverage and the daily hospital benefit across that person's
            // policies. It then draws one bar chart for each total and a table of 31 yearly rows
            // plus one whole-life row.
            PdfContentByte cbPdfA = pw.DirectContent;
            cbPdfA.SetColorStroke(new BaseColor(Color.Black));

            DateTime nowDt = MyDoc.MakeLepo.MakeDate;
            // Here Pei holds death coverage and Son the daily hospital benefit, both summed as
            // whole numbers.
            List<PesuiItem> pitemsAll = new List<PesuiItem>();

            // 変数の設定
            double pmaxA = 0, smaxA = 0, pmax, smax; // 全期間

            // 表示の制度
            double amant, nyin;

            // ------------ 保険料の推移 ---------------

            // 保険料の計算

            for (int age = 0; age < 50; age++) // 全命題：現在から５０年
            {
                int amantA = 0, nyinA = 0;

                for (int i = 0; i < MyDoc.Pitems.Count; i++)
                {
                    // Unlike the premium pages, no contract age is added: the value is the years
                    // since the contract year plus the offset, and that is what GetAllAmant and
                    // GetAllNyin receive.
                    int now_age = nowDt.Year - MyDoc.Pitems[i].Keibi.Year + age;

                    // Only policies whose HiIndex equals hiNo count; policies of other insured
                    // persons are skipped.
                    if (MyDoc.Pitems[i].HiIndex == hiNo)
                    {
                        amantA += PrintMath.GetAllAmant(now_age, i);
                        nyinA += PrintMath.GetAllNyin(now_age, i);
                    }
                }
                PesuiItem pi = new PesuiItem() { Pei = amantA, Son = nyinA };
                pitemsAll.Add(pi);

                // 保険料比較用
                if (amantA > pmaxA)
                {
                    // Each chart scales to its own yearly maximum, tracked separately.
                    pmaxA = amantA;
                }
                if (nyinA > smaxA)
                {
                    smaxA = nyinA;
                }

            }
            // Death scale: the top is pmax × 500, with labels in steps of pmax × 100. Example: a
            // peak of 3,200 gives 6.4, so pmax is 7, the top is 3,500 and the labels run 700 to
            // 3,500. Hospital scale: a peak of 15,000 gives smax 3, a top of 15,000 and labels
            // 3,000 to 15,000.
            pmax = Math.Ceiling(pmaxA / 500); // ５００単位が上限用
            smax = Math.Ceiling(smaxA / 5000); // ５０００単位が上限用

            // 被保険者の現在年齢表示

            DateTime birthdt = MyDoc.Hitems[hiNo].Birth;
            // Chart axes and table ages use this insured person's age this year, by calendar year
            // only.
            int year = nowDt.Year - birthdt.Year;

            // 座標指標

            float X = NewF(49); // 表の左上座標
            float Y = pageRectA.Height - NewF(49);
            float Y2 = Y - NewF(47);
            float Y3 = Y - NewF(355);
            float Y4 = Y - NewF(663);

            float widthA = NewF(709);
            float widthA2 = NewF(352);
            float heightA = NewF(300);
            float heightA2 = NewF(384);

            // Same page geometry as the premium page; only the colours and contents differ.
            cbPdfA.Rectangle(X, Y - NewF(32), widthA, NewF(32)); // 背景
            cbPdfA.SetColorFill(new BaseColor(Color.SkyBlue));
            cbPdfA.Fill();
            cbPdfA.SetLineWidth(0.5f);
            cbPdfA.Rectangle(X, Y2 - heightA, widthA, heightA); // グラフ枠
            cbPdfA.Stroke();
            cbPdfA.Rectangle(X, Y3 - heightA, widthA, heightA); // グラフ枠
            cbPdfA.Stroke();
            cbPdfA.Rectangle(X + NewF(204.5f), Y2 - NewF(32), NewF(300), NewF(24)); // タイトルボックス
            cbPdfA.SetColorFill(new BaseColor(Color.Aquamarine));
            cbPdfA.Fill();
            cbPdfA.Rectangle(X + NewF(204.5f), Y3 - NewF(32), NewF(300), NewF(24)); // タイトルボックス
            cbPdfA.Fill();            

            // グラフ枠の中

            float sizeA = NewF(12.2f);

            cbPdfA.MoveTo(X + NewF(79), Y2 - NewF(50));
            cbPdfA.LineTo(X + NewF(79), Y2 - NewF(250));
            cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y2 - NewF(250));
            cbPdfA.Stroke();

            cbPdfA.MoveTo(X + NewF(79), Y3 - NewF(50));
            cbPdfA.LineTo(X + NewF(79), Y3 - NewF(250));
            cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y3 - NewF(250));
            cbPdfA.Stroke();

            for (int i = 1; i < 50; i++)
            {
                cbPdfA.MoveTo(X + NewF(79) + sizeA * i, Y2 - NewF(250));
                cbPdfA.LineTo(X + NewF(79) + sizeA * i, Y2 - NewF(246));
                cbPdfA.Stroke();

                cbPdfA.MoveTo(X + NewF(79) + sizeA * i, Y3 - NewF(250));
                cbPdfA.LineTo(X + NewF(79) + sizeA * i, Y3 - NewF(246));
                cbPdfA.Stroke();
            }

            cbPdfA.SetLineDash(2f, 0);
            for (int i = 0; i < 5; i++)
            {
                cbPdfA.MoveTo(X + NewF(79), Y2 - (NewF(50) + NewF(40) * i)); // 横罫線
                cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y2 - (NewF(50) + NewF(40) * i));
                cbPdfA.Stroke();

                cbPdfA.MoveTo(X + NewF(79), Y3 - (NewF(50) + NewF(40) * i)); // 横罫線
                cbPdfA.LineTo(X + NewF(79) + sizeA * 50, Y3 - (NewF(50) + NewF(40) * i));
                cbPdfA.Stroke();
            }
            cbPdfA.SetLineDash(0); // 解除

            // グラフ（死亡保障）

            PdfGState gsStatePDFA = new PdfGState();
            gsStatePDFA.FillOpacity = 0.9f;
            gsStatePDFA.StrokeOpacity = 0.9f;
            cbPdfA.SetGState(gsStatePDFA);
            cbPdfA.SetColorStroke(new BaseColor(Color.Red));
            cbPdfA.SetLineWidth(2);

            // Death coverage bars, with the same height formula as the premium chart but against a
            // top of pmax × 500, shaded red to light salmon.
            for (int i = 0; i < pitemsAll.Count; i++)
            {
                float posX = X + NewF(79) + sizeA * i;
                float posY = NewF((float)(pitemsAll[i].Pei * 200 / (pmax * 500))); // 大きさ調整

                if (posY > 0)
                {
                    Rectangle rec = new Rectangle(posX, Y2 - NewF(250), posX + sizeA, Y2 - (NewF(250) - posY));

                    ShadingColor fillPatternPdfA = new ShadingColor(
                        new PdfShadingPattern(
                            PdfShading.SimpleAxial(
                                pw, rec.Left, rec.Bottom, rec.Right, rec.Bottom,
                                new BaseColor(Color.Red), new BaseColor(Color.LightSalmon), false, false)));
                    rec.BackgroundColor = fillPatternPdfA;
                    cbPdfA.Rectangle(rec);
                }
            }

            // グラフ（入院給付金）

            for (int i = 0; i < pitemsAll.Count; i++)
            {
                float posX = X + NewF(79) + sizeA * i;
                // Hospital bars on the second chart, against a top of smax × 5,000, shaded blue.
                float posY = NewF((float)(pitemsAll[i].Son * 200 / (smax * 5000))); // 大きさ調整

                if (posY > 0)
                {
                    Rectangle rec = new Rectangle(posX, Y3 - NewF(250), posX + sizeA, Y3 - (NewF(250) - posY));

                    ShadingColor fillPatternPdfA = new ShadingColor(
                        new PdfShadingPattern(
                            PdfShading.SimpleAxial(
                                pw, rec.Left, rec.Bottom, rec.Right, rec.Bottom,
                                new BaseColor(Color.RoyalBlue), new BaseColor(Color.PowderBlue), false, false)));
                    rec.BackgroundColor = fillPatternPdfA;
                    cbPdfA.Rectangle(rec);
                }
            }

            // グラフ下のボックスと収支等

            gsStatePDFA = new PdfGState();
            // Restores opaque black 0.5-unit lines for the table frames after the translucent
            // chart drawing.
            gsStatePDFA.FillOpacity = 1;
            gsStatePDFA.StrokeOpacity = 1;
            cbPdfA.SetGState(gsStatePDFA);
            cbPdfA.SetColorStroke(new BaseColor(Color.Black));
            cbPdfA.SetLineWidth(0.5f);

            cbPdfA.Rectangle(X, Y4 - heightA2, widthA2, heightA2); // グラフ下の枠
            cbPdfA.Stroke();

            cbPdfA.Rectangle(X + widthA2 + NewF(5), Y4 - heightA2, widthA2, heightA2); // グラフ下の枠
            cbPdfA.Stroke();

            for (int j = 0; j < 2; j++)
            {
                float tmpX = X + (widthA2 + NewF(5)) * j;

                cbPdfA.MoveTo(tmpX, Y4 - NewF(32)); // グラフ下のボックスの２行目スタート
                cbPdfA.LineTo(tmpX + widthA2, Y4 - NewF(32));
                cbPdfA.Stroke();

                for (int i = 0; i < 4; i++) // 括り罫線
                {
                    float posX = tmpX + NewF(56);

                    if (i == 1)
                    {
                        posX = tmpX + NewF(112);
                    }
                    else if (i == 2)
                    {
                        posX = tmpX + NewF(232);
                    }
                    cbPdfA.MoveTo(posX, Y4 - heightA2);
                    cbPdfA.LineTo(posX, Y4);
                    cbPdfA.Stroke();
                }
            }

            // タイトル・文字すべて

            cbPdfA.BeginText();

            string buffA;

            buffA = string.Format("{0}　様　　　　合　　計　　保　　障", MyDoc.Hitems[hiNo].HihoName);
            cbPdfA.SetColorFill(new BaseColor(Color.Black));
            cbPdfA.SetFontAndSize(MyFont.Gothic, 12);
            cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, buffA, X + widthA / 2, Y - NewF(24), 0);

            cbPdfA.SetFontAndSize(MyFont.Gothic, 11);
            buffA = "合 計 死 亡 保 障 の 推 移";
            cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, buffA, X + NewF(354.5f), Y2 - NewF(25), 0);
            buffA = "合 計 入 院 日 額 の 推 移";
            cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, buffA, X + NewF(354.5f), Y3 - NewF(25), 0);


            cbPdfA.SetFontAndSize(MyFont.Gothic, 9);
            // Units per chart, indexed by j: 万円 for death coverage and 円 for the daily hospital
            // amount.
            string[] tani = { "万円", "円" };

            for (int j = 0; j < 2; j++)
            {
                float tmpY = Y2;

                if (j == 1)
                {
                    tmpY = Y3;
                }

                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, tani[j], X + NewF(75), tmpY - NewF(30), 0); // 単位１
                buffA = "歳";
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, buffA, X + widthA - NewF(10), tmpY - (heightA - NewF(14)), 0); // 単位２ 
            }

            cbPdfA.SetFontAndSize(MyFont.Numlic, 9);
            for (int i = 1; i <= 5; i++)
            {
                double tmp = pmax * i * 100;
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, tmp.ToString("#,#"), X + NewF(75), Y2 - (NewF(254) - NewF(40) * i), 0);

                tmp = smax * i * 1000;
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, tmp.ToString("#,#"), X + NewF(75), Y3 - (NewF(254) - NewF(40) * i), 0);
            }

            for (int i = 0; i < 50; i++)
            {
                if (Math.IEEERemainder(i, 5) == 0)
                {
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, (i + year).ToString(), X + NewF(79) + sizeA * (i + 0.5f), Y2 - NewF(266), 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, (i + year).ToString(), X + NewF(79) + sizeA * (i + 0.5f), Y3 - NewF(266), 0);
                }
            }

            // つぎ

            cbPdfA.SetFontAndSize(MyFont.Mincho, 10);

            for (int j = 0; j < 2; j++)
            {
                float tmpX = X + (widthA2 + NewF(5)) * j;

                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "経過", tmpX + NewF(28), Y4 - NewF(21), 0);
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "年齢", tmpX + NewF(84), Y4 - NewF(21), 0);
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "合計死亡保険金額", tmpX + NewF(172), Y4 - NewF(21), 0);
                cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "合計入院日額", tmpX + NewF(292), Y4 - NewF(21), 0);
            }

            cbPdfA.SetFontAndSize(MyFont.Gothic, 9);


            // 終身リストの下部分


            // その人の今現在の合計額

            amant = 0;
            // The whole-life totals come from the policy and rider settings rather than the yearly
            // projection, so the table's last row can show coverage beyond the 30 years listed.
            nyin = 0;

            // Pitems と Mitems が同じ順番。MyDoc.Hitems　は関数を通してMyDoc.Pitemsから生成しているため同じ。

            for (int i = 0; i < MyDoc.Pitems.Count; i++)
            {
                if (MyDoc.Pitems[i].HiIndex == hiNo)
                {
                    // M（wL/L/DD）タイプの死亡保障と入院の加算分

                    if (MyDoc.Mitems[i].MainIndex < 3)
                    {
                        // Main contracts with MainIndex below 3 add their death amount; only
                        // MainIndex 2 also adds its hospital amount, and other main types add
                        // nothing.
                        amant += MyDoc.Mitems[i].Amant;

                        if (MyDoc.Mitems[i].MainIndex == 2)
                        {
                            nyin += MyDoc.Mitems[i].Nyuin;
                        }
                    }

                    // 特約７種類の加算分

                    for (int j = 0; j <= 6; j++)
                    {
                        // Seven rider slots per policy (j = 0 to 6): TokuIndex 0 adds the rider's
                        // amount to death coverage, 1 adds it to the hospital amount, and any
                        // other value is ignored.
                        int ind = KindName.TokuIndex(MyDoc.SLists[i].SItems[j].SpeKind); //SName kind

                        if (ind == 0) // 死亡保障
                        {
                            amant += MyDoc.SLists[i].SItems[j].Amnt;
                        }
                        else if (ind == 1) // 入院保障
                        {
                            nyin += MyDoc.SLists[i].SItems[j].Amnt;
                        }
                    }
                }
            }

            // 終身の列だけは下端だけ突き出ているため、移動量の調整が必要なので
            // for文の最後に終身の列だけを後付しておく

            for (int i = 0; i < pitemsAll.Count; i++)
            {
                string part1, part2, part3, part4;
                part1 = "";
                part2 = "";
                part3 = "";
                part4 = "";

                if (i == 0)
                {
                    part1 = "現在";
                    part2 = string.Format("{0}歳", year + i);

                    if (pitemsAll[i].Pei > 0)
                    {
                        // The 万円 suffix is added without dividing, so the death figures are
                        // printed as amounts already in units of 10,000 yen, matching the chart's
                        // unit.
                        part3 = string.Format("{0}万円", (pitemsAll[i].Pei.ToString("#,#"))); // ここが万単位に
                    }
                    if (pitemsAll[i].Son > 0)
                    {
                        part4 = string.Format("{0}円", pitemsAll[i].Son.ToString("#,#"));
                    }
                }
                else if (i == 31)
                {
                    // Row 31 is the whole-life row: both label columns say so, and it shows the
                    // amant and nyin totals instead of projection year 31.
                    part1 = "終身";
                    part2 = "終身";

                    if (amant > 0)
                    {
                        part3 = string.Format("{0}万円", amant.ToString("#,#"));
                    }
                    if (nyin > 0)
                    {
                        part4 = string.Format("{0}円", nyin.ToString("#,#"));
                    }
                }
                else
                {
                    part1 = string.Format("{0}年後", i);
                    part2 = string.Format("{0}歳", year + i);

                    if (pitemsAll[i].Pei > 0)
                    {
                        part3 = string.Format("{0}万円", pitemsAll[i].Pei.ToString("#,#"));
                    }
                    if (pitemsAll[i].Son > 0)
                    {
                        part4 = string.Format("{0}円", pitemsAll[i].Son.ToString("#,#"));
                    }
                }

                float tmpX, tmpY;

                // Same two-box row layout as the premium page; rows 32–49 are computed but not
                // drawn.
                if (i < 16)
                {
                    tmpX = X;
                    tmpY = Y4 - NewF(49) - i * NewF(22);
                }
                else
                {
                    tmpX = X + widthA2 + NewF(5);
                    tmpY = Y4 - NewF(49) - (i - 16) * NewF(22);
                }

                if (i < 32)
                {
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part1, tmpX + NewF(52), tmpY, 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part2, tmpX + NewF(104), tmpY, 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part3, tmpX + NewF(228), tmpY, 0);
                    cbPdfA.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, part4, tmpX + NewF(348), tmpY, 0);
                }
            }

            cbPdfA.EndText();

        }

        /// <summary>
        /// Scales a layout value by 0.742, so figures given in the layout's own units become PDF
        /// points; e.g. the 49-unit margin becomes about 36.4 points. Every chart-page coordinate
        /// and every fixed table height passes through here, so changing the factor rescales them
        /// all together.
        /// </summary>
        private float NewF(float f)
        {
            return (f * 0.742f);
        }
    }
}
