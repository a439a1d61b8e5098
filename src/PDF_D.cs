/*
 * Draws one policy's page of cumulative premiums paid against surrender values onto the writer's
 * direct content: a heading band, a chart and a yearly table. It first builds pItems, one running
 * premium total per age from keiAge to 99, from PrintMath.MainPei and SpePei scaled by a
 * payment-frequency factor, then reads the refund list in MyDoc.HenLists[polNo]. The chart is
 * scaled by the larger of the final premium total and PrintMath.MaxHenrei, and shows refund bars
 * and a red premium line. The table repeats these figures for up to 40 years. All positions pass
 * through NewF and are measured down from the page top, and line width, dash, colour and opacity
 * are set and reset in sequence, so the order of the drawing steps matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;


namespace VisualSeiho2
{
    class PDF_D
    {
        /// <summary>
        /// polNo must index MyDoc.Pitems, PLists, HenLists and Mitems. doc supplies only the page
        /// size, and every mark goes onto pw.DirectContent, which means the current page of pw.
        /// </summary>
        public void SyokenPeiPdf(int polNo, iTextSharp.text.Document doc, iTextSharp.text.pdf.PdfWriter pw)
        {
            //master.cs中のAddPage時に必ず呼ぶようにすること

            Rectangle dSize = doc.PageSize;
            PdfContentByte cb = pw.DirectContent;

            //デフォルトの色を白から黒に変更, 線の色も黒に変更
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Black));

            //被保険者名
            string hihoName = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;

            //契約年齢
            int keiAge = Validation.GetKeiAge(polNo);

            //主契約の満期年齢
            int mankiAge = Validation.GetMainMankiAge(polNo, 0);

            //既履行年数
            int sumiAge = Validation.GetSumiAge(polNo);

            //払込回数の係数
            int haraiCount;
            // Worked mapping: a Harai of 2 gives a factor of 1 and a Harai of 1 gives 2. Any other
            // value, such as 9 or 12, gives 12.
            if (MyDoc.PLists[polNo].Harai == 2) //年払い
            {
                haraiCount = 1;
            }
            else if (MyDoc.PLists[polNo].Harai == 1) //半年払い
            {
                haraiCount = 2;
            }
            else //月払い(9または12）
            {
                haraiCount = 12;
            }

            //払込保険料累計一覧作成
            List<PesuiItem> pItems = new List<PesuiItem>();
            // Each pItems entry holds the running total, not that year's premium. With keiAge 40
            // the loop covers ages 40 to 99, so it yields 60 entries, and the last one is the
            // total through age 99.
            double pei = 0;
            for (int i = keiAge; i < 100; i++)
            {
                pei += (PrintMath.MainPei(i, polNo) + PrintMath.SpePei(i, polNo)) * haraiCount; //ひと月分の計算式に haraiCount を掛ける こと！

                PesuiItem item = new PesuiItem
                {
                    Pei = pei
                };
                pItems.Add(item);
            }

            HenList henItem = MyDoc.HenLists[polNo];

            //説明枠
            var sx = NewF(49); //左端位置
            // PDF y grows upward from the page bottom, so the top edge is the page height minus
            // the margin, and every later block is placed below it.
            var sy = (dSize.Height - NewF(49)); //上端位置
            var sWidth = NewF(709); //横幅
            // The band is 32 high and hangs below sy. The fill is set back to black after filling
            // so that the heading text is not drawn in light green.
            cb.Rectangle(sx, sy - NewF(32), sWidth, NewF(32));
            cb.SetColorFill(new BaseColor(System.Drawing.Color.LightGreen));
            cb.Fill();
            cb.SetColorFill(new BaseColor(System.Drawing.Color.Black));
            cb.BeginText();
            cb.SetFontAndSize(MyFont.Gothic, 12);
            string heading = string.Format("　証券({0})　　{1} 様　　　払込保険料累計と解約返戻金", polNo + 1, hihoName);
            cb.ShowTextAligned(Element.ALIGN_LEFT, heading, sx, sy - NewF(22), 0);
            cb.EndText();

            //グラフ枠
            cb.SetLineWidth(0.5f);

            //グラフ左上の座標
            var gx = sy - NewF(47);
            // gx and gy are y positions. gx is the top of the chart frame, and gy, 230 lower, is
            // the plot baseline. The plot is 200 high, so its top is at gy + NewF(200).
            var gy = gx - NewF(230);

            //グラフ原点
            var zx = sx + NewF(79);
            // zx is the x of the vertical axis, 79 in from the left edge. zy is the bottom of the
            // outer chart frame, 260 below gx.
            var zy = gx - NewF(260);

            //経過年数
            var gGann = 100 - keiAge;

            //ひと目盛の横幅
            var yWidth = NewF(Convert.ToSingle(Math.Round(610d / gGann, 6, System.MidpointRounding.AwayFromZero)));

            //グラフ横敵せ
            var gWidth = yWidth * gGann;

            // yWidth example: with keiAge 40, gGann is 60, and 610/60 rounds to 10.166667 before
            // NewF, so the 60 year columns together span about NewF(610).
            cb.Rectangle(sx, zy, sWidth, NewF(260)); //グラフ外枠
            cb.MoveTo(zx, gy + NewF(200));           //横軸
            cb.LineTo(zx, gy);                       //縦軸
            cb.Stroke();

            for (int i = 0; i < 6; i++)
            {
                cb.MoveTo(zx, gy + NewF(40) * i);
                cb.LineTo(zx + gWidth, gy + NewF(40) * i);
                if (i > 0) { cb.SetLineDash(2.0f, 0); } //2ピクセル線2ピクセル空白
                cb.Stroke();
            }
            cb.SetLineDash(0f);

            // Each of the gGann year columns gets a short tick on the baseline at its right
            // boundary.
            for (int i = 0; i < gGann; i++)
            {
                cb.MoveTo(zx + yWidth * (i + 1), gy);
                cb.LineTo(zx + yWidth * (i + 1), gy + NewF(4));
                cb.Stroke();
            }

            //累計の100歳時が累計解約返戻金最大値とグラフ最大値を下回る場合は最大値を置き換える
            var allPei = pItems[pItems.Count - 1].Pei;
            // The scale top is the larger of the final premium total and the largest refund, with
            // a floor of 0.
            var grapMax = allPei;
            if (grapMax < PrintMath.MaxHenrei(henItem)) { grapMax = PrintMath.MaxHenrei(henItem); }
            if (grapMax < 0) { grapMax = 0; }

            //グラフ最大値を 250万の倍数に変更
            var grapBaios250 = Math.Ceiling(grapMax / 2500000);

            //背景色を薄くする
            PdfGState state0 = new PdfGState();
            // The refund bars are filled at 90% opacity. Opacity goes back to 1.0 before the lines
            // are drawn, so the red line stays fully opaque.
            state0.FillOpacity = 0.9f;
            cb.SetGState(state0);

            //凡例枠
            Rectangle rect = new Rectangle(zx + NewF(13), gx - NewF(68), zx + NewF(25), gx - NewF(50));
            // This legend swatch uses the same horizontal goldenrod-to-yellow gradient as the bars
            // and sits beside the refund label at gx - 64.
            ShadingColor sColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter, rect.Left, rect.Bottom, rect.Right, rect.Bottom, new BaseColor(System.Drawing.Color.Goldenrod), BaseColor.Yellow, false, false)));
            rect.BackgroundColor = sColor;
            cb.Rectangle(rect);

            //グラフ：解約返戻金
            for (int i = 0; i < henItem.HenItems.Count(); i++)
            {
                double num = henItem.HenItems[i].H;
                if (num > 0)
                {
                    // Heights map values onto the 200-unit plot. For example, grapMax 7,300,000
                    // gives 2.92, which is ceiled to 3, so the top is 7,500,000; a refund of
                    // 3,000,000 then gives 3,000,000 × 200 / 7,500,000 = 80 before NewF.
                    float gHeight = NewF(Convert.ToSingle(Math.Round((num * 200) / (grapBaios250 * 2500000), 6, System.MidpointRounding.AwayFromZero)));
                    // HenItems[i] fills the column between widths i+1 and i+2, one column to the
                    // right of premium segment i, which spans i to i+1.
                    Rectangle r = new Rectangle(zx + yWidth * (i + 1), gy, zx + yWidth * (i + 2), gy + gHeight);
                    ShadingColor scolor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter, r.Left, r.Bottom, r.Right, r.Bottom, new BaseColor(System.Drawing.Color.Goldenrod), BaseColor.Yellow, false, false)));
                    r.BackgroundColor = scolor;
                    cb.Rectangle(r);
                }
            }

            //背景色を元に戻す
            PdfGState state = new PdfGState();
            state.FillOpacity = 1.0f;
            cb.SetGState(state);

            //グラフ：支払保険料累計
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Red));
            // The premium line is red and 2.0 wide. Its legend sample is drawn at gx - 40, beside
            // the label at gx - 44.
            cb.SetLineWidth(2.0f);

            //見本線
            cb.MoveTo(zx + NewF(9), gx - NewF(40));
            cb.LineTo(zx + NewF(29), gx - NewF(40));
            cb.Stroke();

            // prevGH carries each segment's end height into the next segment so the line is
            // continuous. Because it starts at 0, the first segment rises from the baseline.
            float prevGH = 0;
            for (int i = 0; i < pItems.Count; i++)
            {
                float gHeight = NewF(Convert.ToSingle(Math.Round(pItems[i].Pei * 200 / (grapBaios250 * 2500000), 6, System.MidpointRounding.AwayFromZero)));
                cb.MoveTo(zx + yWidth * (i), gy + prevGH);
                // A segment is stroked only if one of its ends is above zero, so a stretch of zero
                // values leaves no line on the baseline.
                if (prevGH > 0 || gHeight > 0)
                {
                    cb.LineTo(zx + yWidth * (i + 1), gy + gHeight);
                    cb.Stroke();
                }
                prevGH = gHeight;
            }

            // Black and 0.5 are restored here because the table frame and rules below are stroked
            // with the current state.
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Black));
            cb.SetLineWidth(0.5f);

            cb.BeginText();
            cb.SetFontAndSize(MyFont.Gothic, 9);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, "(円)", zx - NewF(4), gx - NewF(16), 0);
            cb.ShowTextAligned(Element.ALIGN_LEFT, "支払保険料", zx + NewF(31), gx - NewF(44), 0);
            cb.ShowTextAligned(Element.ALIGN_LEFT, "解約返戻金", zx + NewF(31), gx - NewF(64), 0);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, "(歳)", sx + sWidth - NewF(6), zy + NewF(4), 0);
            // The total is printed only when the scale is positive. The (100歳時) form is used when
            // sumiAge is 105 or more.
            if (grapMax > 0)
            {
                string sitem;
                if (sumiAge < 105)
                {
                    sitem = "総払込保険料　" + allPei.ToString("#,#") + "円";
                }
                else
                {
                    sitem = "総払込保険料(100歳時)　" + allPei.ToString("#,#") + "円";
                }
                cb.ShowTextAligned(Element.ALIGN_RIGHT, sitem, sx + sWidth - NewF(50), gx - NewF(16), 0);
            }


            for (int i = 0; i <= gGann; i++)
            {
                // For these non-negative integers, IEEERemainder by 5 is zero exactly at multiples
                // of 5, so ages keiAge, keiAge+5 and so on are labelled, each centred on column i.
                // Because i runs up to gGann, the last label can be age 100.
                if (Math.IEEERemainder(i, 5) == 0)
                {
                    string sitem = string.Format("{0}", keiAge + i);
                    cb.ShowTextAligned(Element.ALIGN_CENTER, sitem, zx + yWidth * (i + 0.5f), gy - NewF(14), 0);
                }
            }

            cb.SetFontAndSize(MyFont.Numlic, 9);

            // There is one label per grid line, in steps of grapBaios250 × 500,000; with 3 that
            // gives 1,500,000 up to 7,500,000. Each label is shifted down by 4 so it sits centred
            // on its line.
            for (int i = 1; i <= 5; i++)
            {
                double sitem = grapBaios250 * (i * 500000);
                cb.ShowTextAligned(Element.ALIGN_RIGHT, sitem.ToString("#,#"), zx - NewF(4), gy - NewF(4) + NewF(40) * i, 0);
            }
            cb.EndText();

            //付表枠
            float fx = gx - NewF(268);  //付表枠山際   
            // fx is the table top, 268 below gx, which is 8 below the chart frame bottom. fWidth
            // 721 equals the 24 heading row, plus the 17 unit row, plus 40 rows of 17 (680), so
            // the frame fits a full 40-row table.
            var fWidth = NewF(721);               //付表枠縦幅
            cb.Rectangle(sx, fx - fWidth, sWidth, fWidth);
            cb.Stroke();
            // This rule separates the 24-high heading row from the unit row.
            cb.MoveTo(sx, fx - NewF(24));
            cb.LineTo(sx + sWidth, fx - NewF(24));
            cb.Stroke();

            //付表：罫線
            float[] dWidthP = { NewF(60), NewF(60),
                            NewF(106), NewF(105), NewF(106),
                            NewF(60),
                            NewF(106)
                          };

            // haaLeft accumulates column widths, so each rule falls at the right edge of one of
            // the first seven columns; the frame closes the eighth. The widths sum to 709
            // unscaled, matching the table's SetWidths.
            float haaLeft = sx;
            for (int i = 0; i < 7; i++)
            {
                haaLeft += dWidthP[i];
                cb.MoveTo(haaLeft, fx);
                cb.LineTo(haaLeft, fx - fWidth);
                cb.Stroke();
            }

            //付表テーブル
            Font cFont = new iTextSharp.text.Font(MyFont.Mincho, 9);
            Font dFont = new iTextSharp.text.Font(MyFont.Numlic, 9);

            // WriteSelectedRows needs TotalWidth to be set; SetWidths only gives relative
            // proportions.
            PdfPTable table = new PdfPTable(8);
            table.TotalWidth = sWidth;
            table.SetWidths(new int[] { 60, 60, 106, 105, 106, 60, 106, 106 });

            string[] items = { "経過年数",
                                "年齢",
                                "払込保険料累計",
                                "普通死亡保障額" ,
                                "解約返戻金",
                                "返戻率",
                                "満期保険金",
                                "生存給付金"
                                };
            // A MainIndex of 12 or 13 relabels the fourth column only; its values still come from
            // GetAllAmant.
            if ((MyDoc.Mitems[polNo].MainIndex == 12) || (MyDoc.Mitems[polNo].MainIndex == 13))
            {
                items[3] = "遺族年金総額";
            }

            //見出部
            for (int i = 0; i < 8; i++)
            {
                PdfPCell celL = new PdfPCell(new Phrase(items[i], cFont))
                {
                    PaddingTop = 3,
                    PaddingBottom = 0,
                    FixedHeight = NewF(24),
                    HorizontalAlignment = Element.ALIGN_CENTER,
                    Border = 0
                };
                table.AddCell(celL);
            }

            //単位
            string[] units = { "年", "歳", "円", "円", "円", "%", "円", "円" };

            for (int i = 0; i < 8; i++)
            {
                PdfPCell celL = new PdfPCell(new Phrase(units[i], cFont))
                {
                    PaddingTop = 0,
                    PaddingBottom = 0,
                    FixedHeight = NewF(17),
                    HorizontalAlignment = Element.ALIGN_RIGHT,
                    Border = 0
                };
                table.AddCell(celL);
            }

            //表示行数は40行まで
            int maxI = pItems.Count;
            // With keiAge 40, pItems has 60 entries, but only years 1 to 40 (ages 41 to 80) are
            // listed. With keiAge 70, all 30 are listed.
            if (maxI > 40)
            {
                maxI = 40;
            }

            // Row i reads index i-1 of pItems and HenItems but is labelled age keiAge + i.
            for (int i = 1; i <= maxI; i++)
            {
                string[] sitems = new string[8];

                //経過年数
                sitems[0] = i.ToString();

                //歳 
                sitems[1] = (i + keiAge).ToString();

                //払込保険料累計
                double amants = pItems[i - 1].Pei;
                // The "#,#" format turns 0 into an empty string, so zero amounts show as blank
                // cells.
                sitems[2] = amants.ToString("#,#");

                //普通死亡保障額
                var yenRes = PrintMath.GetAllAmant(i - 1, polNo) * 10000;
                // GetAllAmant is multiplied by 10,000 to give yen.
                sitems[3] = yenRes.ToString("#,#");

                //返戻金に数字があるとき
                if (i <= henItem.HenItems.Count)
                {
                    //解約返戻金
                    double ldam = henItem.HenItems[i - 1].H;
                    if (ldam > 0)
                    {
                        sitems[4] = ldam.ToString("#,#");

                        //返戻率
                        if (amants > 0)
                        {
                            // For example, a refund of 1,800,000 against 2,000,000 paid gives
                            // 90.00.
                            var harr = Math.Round(ldam * 100 / amants, 2, System.MidpointRounding.AwayFromZero);
                            sitems[5] = harr.ToString("0.00");
                        }
                    }

                    //生存給付金 （返戻金とK列にある数が同じ）
                    double havl = henItem.HenItems[i - 1].K;
                    // Zero still passes this test, but the "#,#" format prints it blank.
                    if (havl >= 0)
                    {
                        sitems[7] = havl.ToString("#,#");
                    }
                }

                //満期金
                if ((i + keiAge == mankiAge) && (henItem.M > 0))
                {
                    // The maturity amount appears only on the row whose age equals mankiAge, and
                    // only when M is positive.
                    sitems[6] = henItem.M.ToString("#,#");
                }

                //セルを出力
                for (int j = 0; j < 8; j++)
                {
                    PdfPCell cel = new PdfPCell(new Phrase(sitems[j], dFont))
                    {
                        PaddingTop = 0,
                        PaddingBottom = 0,
                        FixedHeight = NewF(17),
                        Border = 0
                    };

                    // The year and age columns are centred, and the amount columns are
                    // right-aligned.
                    if (j < 2)
                    {
                        cel.HorizontalAlignment = Element.ALIGN_CENTER;
                    }
                    else
                    {
                        cel.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }

                    table.AddCell(cel);
                }
            }

            // All rows are written with their top-left corner at (sx, fx), inside the frame and
            // rules already stroked. The cells have no borders.
            table.WriteSelectedRows(0, -1, sx, fx, cb);

        }

        /// <summary>
        /// Every layout number is multiplied by 0.742, so changing this factor rescales the whole
        /// page uniformly.
        /// </summary>
        private float NewF(float f)
        {
            return f * 0.742f;
        }
    }
}
