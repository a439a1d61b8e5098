/*
 * Draws one printed page for the policy at index polNo, using the shared MyDoc lists and the
 * Validation and PrintMath helpers. SyokenPeiPriDoc first builds a running total of premiums for
 * each age from the start age up to 99. It then draws a title band, a table frame with headings,
 * and a chart. The chart shows that running total as a red line over surrender values drawn as
 * gradient bars. Last, it fills up to 40 table rows. Chart column n and table row n read the same
 * total entry and the same HenList item, and HasMorePages is set to false, so no further page
 * follows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;           // DashStyle用
using System.Drawing.Printing;
namespace VisualSeiho2
{
    class PrintDocD
    {
        /// <summary>
        /// Everything is drawn on e.Graphics at offsets from x00 and y00 (directly or through y01
        /// and y02), so moving those two values moves the whole page.
        /// </summary>
        public void SyokenPeiPriDoc(int polNo, PrintPageEventArgs e)
        {
            string hono = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;
            int sAge = Validation.GetKeiAge(polNo);
            int mAge = Validation.GetMainMankiAge(polNo, 0);
            int kAge = Validation.GetSumiAge(polNo);

            // a multiplies the values returned by PrintMath before they are summed, and also MP
            // for the reserve part: Harai 2 gives 1, Harai 1 gives 2 and any other value gives 12.
            int a;
            if (MyDoc.PLists[polNo].Harai == 2)
                a = 1;
            else if (MyDoc.PLists[polNo].Harai == 1)
                a = 2;
            else
                a = 12;

            // 払込保険料累計
            List<PesuiItem> pes = new List<PesuiItem>();
            double allPei = 0.0;
            // pes gets one entry per age from sAge to 99, so it holds 100 - sAge running totals,
            // and entry i is the total over the first i + 1 years. With sAge 30 that is 70
            // entries, the same count as alw below. sAge must stay below 100, because the scale
            // code reads the last entry.
            for (int n = sAge; n < 100; n++)
            {
                allPei += (PrintMath.MainPei(n, polNo) + PrintMath.SpePei(n, polNo)) * a;
                PesuiItem wkPes = new PesuiItem
                {
                    Pei = allPei
                };
                pes.Add(wkPes);
            }
            HenList hs = MyDoc.HenLists[polNo];
            double mp = 0.0;
            // For MainIndex 5 the reserve part is MP times a times the years from sAge to kAge; it
            // is printed under the total only when positive.
            if (MyDoc.Mitems[polNo].MainIndex == 5)           // 積立75
            {
                mp = (double)MyDoc.PLists[polNo].MP * a * (kAge - sAge);
            }
            // Fonts and formats are created on each call and disposed at the end. The three
            // StringFormats centre, right-align and left-align text, all centred vertically, and
            // NoClip lets text spill out of its rectangle.
            Font f10 = new Font("ＭＳ Ｐゴシック", 12, FontStyle.Regular);
            Font f8 = new Font("ＭＳ Ｐ明朝", 9, FontStyle.Regular);
            Font f8g = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            StringFormat sfctr = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            StringFormat sfrgt = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Far
            };
            StringFormat sflft = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Near
            };

            //x = 49 y = 49 右端 = 49 + 709
            float x00 = 49;
            float y00 = 49;
            float w00 = 709;    // 右端 x00 + w00
            float h00 = 32;
            RectangleF rect = new RectangleF(x00, y00, w00, h00);
            e.Graphics.FillRectangle(Brushes.LightGreen, rect);
            string txt = string.Format("　証券({0})　　{1} 様　　　　払込保険料累計と解約返戻金　"
                , polNo + 1, hono);
            e.Graphics.DrawString(txt, f10, Brushes.Black, rect, sflft);

            // グラフ枠線描画
            Pen p = new Pen(Color.Black, 0.5f);
            // From the top: title band at y00, chart frame 260 high at y01 = y00 + 47, then table
            // frame 724 high at y02 = y01 + 268, which leaves an 8-unit gap.
            float y01 = y00 + 47;       // グラフの円歳線
            e.Graphics.DrawRectangle(p, x00, y01, w00, 260);
            float y02 = y01 + 268;      // 縦罫線の上端
            e.Graphics.DrawRectangle(p, x00, y02, w00, 724);    // 年齢行
            e.Graphics.DrawLine(p, x00, y02 + 24, x00 + 709, y02 + 24);
                                        // 横罫線
            e.Graphics.DrawLine(p, x00 + 60, y02, x00 + 60, y02 + 724);
            // Column edges 60, 120, 225.8, 331.6, 437.4, 497.4 and 603.2 give widths 60, 60,
            // 105.8, 105.8, 105.8, 60, 105.8 and 105.8, which add up to the 709 frame. The
            // heading, unit and data rectangles reuse these offsets, so a column change must be
            // made in all three places.
            e.Graphics.DrawLine(p, x00 + 120, y02, x00 + 120, y02 + 724);
            e.Graphics.DrawLine(p, x00 + 225.8f, y02, x00 + 225.8f, y02 + 724);
            e.Graphics.DrawLine(p, x00 + 331.6f, y02, x00 + 331.6f, y02 + 724);
            e.Graphics.DrawLine(p, x00 + 437.4f, y02, x00 + 437.4f, y02 + 724);
            e.Graphics.DrawLine(p, x00 + 497.4f, y02, x00 + 497.4f, y02 + 724);
            e.Graphics.DrawLine(p, x00 + 603.2f, y02, x00 + 603.2f, y02 + 724);
            // 表内見出し 経過年数　年齢　払込保険料累計　普通死亡保障額　解約返戻金　返戻率
            rect = new RectangleF(x00, y02, 60, 24);
            e.Graphics.DrawString("経過年数", f8, Brushes.Black, rect, sfctr);
            rect = new RectangleF(x00 + 60, y02, 60, 24);
            e.Graphics.DrawString("年齢", f8, Brushes.Black, rect, sfctr);
            rect = new RectangleF(x00 + 120, y02, 105.8f, 24);
            e.Graphics.DrawString("払込保険料累計", f8, Brushes.Black, rect, sfctr);
            // MainIndex 12 and 13 only relabel this column; its values still come from GetAllAmant
            // in the row loop.
            if (MyDoc.Mitems[polNo].MainIndex == 12 || MyDoc.Mitems[polNo].MainIndex == 13)
            {
                txt = "遺族年金総額";
            }
            else
            {
                txt = "普通死亡保障額";
            }
            rect = new RectangleF(x00 + 225.8f, y02, 105.8f, 24);
            e.Graphics.DrawString(txt, f8, Brushes.Black, rect, sfctr);
            rect = new RectangleF(x00 + 331.6f, y02, 105.8f, 24);
            e.Graphics.DrawString("解約返戻金", f8, Brushes.Black, rect, sfctr);
            rect = new RectangleF(x00 + 437.4f, y02, 60, 24);
            e.Graphics.DrawString("返戻率", f8, Brushes.Black, rect, sfctr);
            rect = new RectangleF(x00 + 497.4f, y02, 105.8f, 24);
            e.Graphics.DrawString("満期保険金", f8, Brushes.Black, rect, sfctr);
            rect = new RectangleF(x00 + 603.2f, y02, 105.8f, 24);
            e.Graphics.DrawString("生存給付金", f8, Brushes.Black, rect, sfctr);
            // The second heading row, 17 high, holds the units, right-aligned like the numbers
            // below them.
            rect = new RectangleF(x00, y02 + 24, 60, 17);
            e.Graphics.DrawString("年", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 60, y02 + 24, 60, 17);
            e.Graphics.DrawString("歳", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 120, y02 + 24, 105.8f, 17);
            e.Graphics.DrawString("円", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 225.8f, y02 + 24, 105.8f, 17);
            e.Graphics.DrawString("円", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 331.6f, y02 + 24, 105.8f, 17);
            e.Graphics.DrawString("円", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 437.4f, y02 + 24, 60, 17);
            e.Graphics.DrawString("%", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 497.4f, y02 + 24, 105.8f, 17);
            e.Graphics.DrawString("円", f8, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 603.2f, y02 + 24, 105.8f, 17);
            e.Graphics.DrawString("円", f8, Brushes.Black, rect, sfrgt);

            // 縦軸スケール文字
            double vei = pes[pes.Count - 1].Pei;
            // The vertical scale must cover both the final premium total and the largest surrender
            // value. kei falls back to 1 when both are zero or negative, so dS is never zero.
            double kei = vei;
            if (kei < PrintMath.MaxHenrei(hs))
            {
                kei = PrintMath.MaxHenrei(hs);
            }
            if (kei <= 0)
            {
                kei = 1;
            }
            // dS counts the 2,500,000 steps needed, rounded up, so the top of the scale, dS *
            // 2,500,000, is at least kei. Example: kei 6,000,000 gives dS 3, labels from 0 to
            // 7,500,000 in steps of 1,500,000, and 200 units of height standing for 7,500,000.
            double dS = Math.Ceiling(kei / 2500000);
            // The labels are 40 high and vertically centred, so starting at 212 and moving up 40
            // at a time centres them at y01 + 232, 192 and so on up to 32. That is within 2 units
            // of the baseline at 230 and of the dotted lines at 190, 150, 110, 70 and 30.
            float y = 212;
            for (int n = 0; n <= 5; n++)
            {
                double s = dS * (n * 500000);
                rect = new RectangleF(x00, y01 + y, 75, 40);
                e.Graphics.DrawString(s.ToString("#,#"), f8g, Brushes.Black, rect, sfrgt);
                y -= 40;
            }
            // rect still holds the last label box, so only its Y and Height change to place the
            // unit label at the chart's top left.
            rect.Y = y01;
            rect.Height = 30;
            e.Graphics.DrawString("(円)", f8g, Brushes.Black, rect, sfrgt);
            rect = new RectangleF(x00 + 709 - 30, y01 + 243, 30, 20);
            e.Graphics.DrawString("(歳)", f8g, Brushes.Black, rect, sfctr);
            // 横軸補助線描画
            p.Width = (float)0.05;
            // The plot origin is x00 + 79, and the vertical axis runs 200 units from y01 + 30, the
            // top of the scale, down to the baseline at y01 + 230.
            e.Graphics.DrawLine(p, x00 + 79, y01 + 30, x00 + 79, y01 + 230);
            // dW is the width of one year column: 610 divided by the year count, rounded to 6
            // decimals, and w00 is reused as the axis length. With sAge 30, alw is 70, dW is
            // 8.714286 and the axis is about 610 long.
            int alw = 100 - sAge;
            float dW = (float)Math.Round(610.0 / alw, 6, MidpointRounding.AwayFromZero);
            w00 = dW * alw;
            e.Graphics.DrawLine(p, x00 + 79, y01 + 230, x00 + 79 + w00, y01 + 230);
            // The start-age label is centred half a column right of the origin. Each later label
            // sAge + n is centred at (n + 0.5) * dW, the middle of bar column n, and only
            // multiples of 5 get one.
            rect = new RectangleF(x00 + 79 - dW, y01 + 230, dW * 3, 25);
            e.Graphics.DrawString(sAge.ToString(), f8g, Brushes.Black, rect, sfctr);
            for (int n = 1; n <= alw; n++)          // 年齢縦補助線
            {
                e.Graphics.DrawLine(p, x00 + 79 + dW * n, y01 + 226, x00 + 79 + dW * n, y01 + 230);
                if (n >= 5 && Math.IEEERemainder(n, 5.0) == 0.0)
                {
                    rect = new RectangleF(x00 + 79 + (n - 1) * dW - dW / 2, y01 + 230, dW * 4, 25);
                    txt = string.Format("{0}", sAge + n);
                    e.Graphics.DrawString(txt, f8g, Brushes.Black, rect, sfctr);
                }
            }
            p.DashStyle = DashStyle.Dot;
            // Five dotted lines at y01 + 30 to 190, 40 apart, each a fifth of the 200-unit scale,
            // drawn with the thin pen set for the axis.
            y = 30;
            for (int n = 0; n < 5; n++)              // 金額横補助線
            {
                e.Graphics.DrawLine(p, x00 + 79, y01 + y, x00 + 79 + w00, y01 + y);
                y += 40;
            }
            // The same pen becomes a thick solid red for the legend sample and the premium line,
            // and it is disposed right after that line.
            p.Width = 2;
            p.DashStyle = DashStyle.Solid;
            p.Color = Color.Red;
            // 見出し表示
            e.Graphics.DrawLine(p, x00 + 88, y01 + 40, x00 + 108, y01 + 40);
            rect = new RectangleF(x00 + 110, y01 + 30, 100, 20);
            e.Graphics.DrawString("支払保険料累計", f8g, Brushes.Black, rect, sflft);
            rect = new RectangleF(x00 + 92, y01 + 50, 12, 18);
            LinearGradientBrush b = new LinearGradientBrush(rect, Color.Goldenrod
                                                        , Color.Yellow, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(b, rect);
            b.Dispose();
            rect = new RectangleF(x00 + 110, y01 + 50, 100, 20);
            e.Graphics.DrawString("解約返戻金", f8g, Brushes.Black, rect, sflft);

            // Bar n1, counted from 1, fills column n1 up from the baseline by k = H * 200 / (dS *
            // 2,500,000); for example, H 3,000,000 with dS 3 gives 80. n1 advances even when H is
            // not positive, so the remaining bars stay on their years.
            int n1 = 1;
            double hei;
            float k;
            foreach (HenItem obj in hs.HenItems)
            {
                hei = obj.H;
                if (hei > 0)
                {
                    k = (float)Math.Round(hei * 200 / (dS * 2500000), 6, MidpointRounding.AwayFromZero);
                    rect = new RectangleF(x00 + 79 + n1 * dW, y01 + 230 - k, dW, k);
                    b = new LinearGradientBrush(rect, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(b, rect);
                    b.Dispose();
                }
                n1++;
            }
            // 支払保険料累計折線表示
            n1 = 0;
            // Each total draws a segment from the previous height k0 at column n1 to its own
            // height at column n1 + 1. k0 starts at 0, so the line begins on the baseline at the
            // origin, and segments are skipped while both ends are zero. With alw entries, the
            // line ends at w00.
            float k0 = 0;
            foreach (PesuiItem obj in pes)
            {
                k = (float)Math.Round(obj.Pei * 200 / (dS * 2500000), 6, MidpointRounding.AwayFromZero);
                if (k0 > 0 || k > 0)
                {
                    e.Graphics.DrawLine(p, x00 + 79 + n1 * dW, y01 + 230 - k0, x00 + 79 + (n1 + 1) * dW, y01 + 230 - k);
                }
                k0 = k;
                n1++;
            }
            p.Dispose();

            // kei is above 1 only when the premium total or the largest surrender value exceeds 1.
            if (kei > 1)        // 総払込保険料累計表示
            {
                rect = new RectangleF(x00 + 389 - 30, y01, 300, 20);
                // A kAge of 105 or more selects the label marking the total as the one at age 100;
                // vei is the same sum either way.
                if (kAge < 105)
                {
                    txt = "総払込保険料　" + vei.ToString("#,#") + "円";
                }
                else
                {
                    txt = "総払込保険料(100歳時)　" + vei.ToString("#,#") + "円";
                }
                e.Graphics.DrawString(txt, f8g, Brushes.Black, rect, sfrgt);
            }
            if (mp > 0)
            {
                rect = new RectangleF(x00 + 389 - 30, y01 + 15, 300, 20);
                txt = "( 内積立部分　" + mp.ToString("#,#") + "円 )";
                e.Graphics.DrawString(txt, f8g, Brushes.Black, rect, sfrgt);
            }
            n1 = 0;
            foreach (PesuiItem obj in pes)
            {
                n1++;
                // At most 40 rows are shown, whatever the length of pes. Row n1 starts at y02 + 24
                // + 17 * n1, so row 40 ends at y02 + 721, inside the 724 frame.
                if (n1 > 40) { break; }
                double pei1 = obj.Pei;
                // Row n1 pairs the age after n1 years with pes[n1 - 1], the total paid over those
                // years, and with HenItems[n1 - 1], the item drawn as bar n1.
                int age = sAge + n1;
                float h = 17 * n1;
                rect = new RectangleF(x00, y02 + 24 + h, 60, 17);       // 経過年数
                e.Graphics.DrawString(n1.ToString(), f8g, Brushes.Black, rect, sfctr);
                rect = new RectangleF(x00 + 60, y02 + 24 + h, 60, 17);  // 年齢
                e.Graphics.DrawString(age.ToString(), f8g, Brushes.Black, rect, sfctr);
                rect = new RectangleF(x00 + 120, y02 + 24 + h, 105.8f, 17);     // 払込保険料累計
                e.Graphics.DrawString(pei1.ToString("#,#"), f8g, Brushes.Black, rect, sfrgt);
                // GetAllAmant takes the zero-based year index, and its result is multiplied by
                // 10,000 for the yen column.
                double ser1 = PrintMath.GetAllAmant(n1 - 1, polNo) * 10000;
                rect = new RectangleF(x00 + 225.8f, y02 + 24 + h, 105.8f, 17);  // 直接死亡保障額
                e.Graphics.DrawString(ser1.ToString("#,#"), f8g, Brushes.Black, rect, sfrgt);
                // The surrender and survival columns are filled only while HenList has an item for
                // the year, and each value only when it is not negative.
                if (n1 <= hs.HenItems.Count)
                {
                    double hrei1 = hs.HenItems[n1 - 1].H;
                    if (0.0 <= hrei1)
                    {
                        rect = new RectangleF(x00 + 331.6f, y02 + 24 + h, 105.8f, 17);  // 解約返戻金
                        // The format #,0 prints a zero surrender value as 0, whereas #,# prints
                        // nothing for zero.
                        e.Graphics.DrawString(hrei1.ToString("#,0"), f8g, Brushes.Black, rect, sfrgt);
                        if (pei1 > 0) // 返戻率出す
                        {
                            // Return rate in percent, rounded half away from zero to 2 decimals,
                            // with pei1 > 0 guarding the division. Example: 900,000 returned on
                            // 1,200,000 paid gives 75.00.
                            double rh = Math.Round(hrei1 * 100 / pei1, 2, MidpointRounding.AwayFromZero);
                            rect = new RectangleF(x00 + 437.4f, y02 + 24 + h, 60, 17);
                            e.Graphics.DrawString(rh.ToString("0.00"), f8g, Brushes.Black, rect, sfrgt);
                        }
                    }
                    double kh = hs.HenItems[n1 - 1].K;
                    if (kh >= 0)
                    {
                        rect = new RectangleF(x00 + 603.2f, y02 + 24 + h, 105.8f, 17);
                        e.Graphics.DrawString(kh.ToString("#,#"), f8g, Brushes.Black, rect, sfrgt);
                    }
                }
                // The maturity amount M is printed only on the row whose age equals mAge, and not
                // at all if none of the 40 rows matches.
                if (age == mAge)
                {
                    double mh = hs.M;
                    rect = new RectangleF(x00 + 497.4f, y02 + 24 + h, 105.8f, 17);
                    e.Graphics.DrawString(mh.ToString("#,#"), f8g, Brushes.Black, rect, sfrgt);
                }
            }
            f10.Dispose(); // メモリを開放
            f8.Dispose();
            f8g.Dispose();
            sfctr.Dispose();
            sfrgt.Dispose();
            sflft.Dispose();

            e.HasMorePages = false;
        }
    }
}
