/*
 * Lays out one policy's contract-summary page on a PDF page through iTextSharp's direct content.
 * It draws a title band, a coverage graph over the ages, contract detail tables with a
 * renewal-premium box, and a premium bar chart. SyokenHosyoPdf loads the policy's ages and items
 * from MyDoc and Validation into fields and builds the rider list and per-age premium list. It
 * then calls YkoJiku, MainGraf, PolicyDiagrm and PeiGra in that order; each helper reads that
 * shared state and the coordinates passed down. Every length goes through NewF, and every coverage
 * height is an amount divided by one shared scale maximum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Linq.Expressions;
using static VisualSeiho2.PrintMath;
using Rectangle = iTextSharp.text.Rectangle;
using Font = iTextSharp.text.Font;

namespace VisualSeiho2
{
    /// <summary>
    /// Holds per-page state in its fields. The fields are filled by SyokenHosyoPdf and only read by
    /// the private drawing helpers, so the helpers are meaningful only after that method has set
    /// them for a policy.
    /// </summary>
    class PDF_C
    {
        /// <summary>
        /// Index of the policy being drawn. It is used for every lookup into MyDoc and for every
        /// call to Validation and the amount and premium functions.
        /// </summary>
        int polNo;
        /// <summary>
        /// Age from Validation.GetKeiAge. It is printed as the contract age and is the left end of
        /// every age axis, so year offsets throughout are "age minus keiNen".
        /// </summary>
        int keiNen;
        /// <summary>
        /// End age of the main contract's term, from GetMainMankiAge(polNo, 0). The value 105 is
        /// the one the detail table prints as 終身, and several branches test for it.
        /// </summary>
        int mainManNen;
        /// <summary>
        /// Age from GetSumiAge, shown by the 払済 marker and in the bottom table row. The value 105
        /// switches both to the 終身払 form.
        /// </summary>
        int sumiNen;
        /// <summary>
        /// End age from GetMainMankiAge(polNo, 1). It is used instead of mainManNen wherever the
        /// main contract's Kousin flag is 1.
        /// </summary>
        int mainkoMan;
        /// <summary>
        /// Main contract item. The initial empty instance is replaced by MyDoc.Mitems[polNo] before
        /// any helper reads it.
        /// </summary>
        MainItem mitem = new MainItem();
        /// <summary>
        /// Rider slots for the policy. Every loop in this class reads exactly indices 0 to 6.
        /// </summary>
        readonly List<SpeItem> splist = new List<SpeItem>();
        /// <summary>
        /// Premium per age. Entry k holds the combined premium at age keiNen + k, so index 0 is the
        /// contract-time premium.
        /// </summary>
        readonly List<PesuiItem> peysuii = new List<PesuiItem>();

        /// <summary>
        /// Draws the whole page for policy pNo onto doc's current page through pw's direct content.
        /// The fields and both lists are filled before any drawing because every helper reads them.
        /// splist and peysuii are only appended to, and the helpers read splist[0..6] and peysuii
        /// from index 0. The values drawn are therefore those added by the first call on an
        /// instance.
        /// </summary>
        public void SyokenHosyoPdf(int pNo, Document doc, PdfWriter pw)
        {
            Rectangle pageSize = doc.PageSize;
            PdfContentByte cb = pw.DirectContent;
            // Sets the stroke color once for the page. Later code switches stroke colors and
            // resets them to black after each colored section.
            cb.SetColorStroke(new BaseColor(Color.Black));

            polNo = pNo;
            // Looks up the insured's name through the policy's HiIndex into MyDoc.Hitems, for the
            // title line.
            string hname = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;

            keiNen = Validation.GetKeiAge(polNo);
            mainManNen = Validation.GetMainMankiAge(polNo, 0);
            sumiNen = Validation.GetSumiAge(polNo);
            // 満期予定年齢
            mainkoMan = Validation.GetMainMankiAge(polNo, 1);
            mitem = MyDoc.Mitems[polNo];

            // Copies the seven rider slots in order. Slot position i also picks the rider's colors
            // through mCol and mbCol.
            for (int i = 0; i<=6; i++)
            {
                splist.Add(MyDoc.SLists[polNo].SItems[i]);
            }

            // Builds one entry per age from keiNen up to 99. For example, keiNen 30 gives 70
            // entries for ages 30 to 99. PolicyDiagrm reads entry 0, so keiNen must be below 100.
            for (int i = keiNen; i < 100; i++)
            {
                PesuiItem peyuii = new PesuiItem
                {
                    Pei = MainPei(i, polNo) + SpePei(i, polNo)
                };
                peysuii.Add(peyuii);
            }
            float xb1 = NewF(49);   // 表の左位置
            float y1 = pageSize.Height - NewF(49);    // 表の上位置
            float x1 = xb1 + NewF(59);  // 表のx目盛位置

            float width = NewF(719);  // 表の幅

            float height = NewF(32);  // 表の高さ

            // Paints the 32-unit title band at the top-left margin. The title text is written into
            // it later.
            cb.Rectangle(xb1, y1 - height, width, height);
            cb.SetColorFill(new BaseColor(Color.Thistle));
            cb.Fill();

            // The half-point line width stays in effect for every later stroke on the page,
            // including the graph frame and all marker outlines.
            cb.SetLineWidth(0.5f);

            // Moves y1 from the band top down to the graph frame's top. y2, a further 47 below, is
            // the top of the amount axis, which runs 200 units down to the baseline used by
            // MainGraf and YkoJiku (y1 - 247).
            y1 -= NewF(47);
            float y2 = y1 - NewF(47);
            height = NewF(310);     // グラフの高さ

            cb.Rectangle(xb1, y1 - height, width, height);
            cb.Stroke();

            // 表の目盛
            int dan;
            // Main kinds 3, 4 and 15 scale the graph by the main amount alone. All others use
            // TotalAmant, which sums the main contract and the graphed riders. One scale step is
            // 500 of the amount, rounded up: a total of 1,200 gives dan 3.
            if (mitem.MainIndex == 3 || mitem.MainIndex == 4 || mitem.MainIndex == 15)
            {
                dan = (int)Math.Ceiling(mitem.Amant / 500.0);
            }
            else
            {
                dan = (int)Math.Ceiling(TotalAmant() / 500.0);
            }

            // Keeps the scale at least one step. When all amounts are zero, the later divisions by
            // sMax still get 500 rather than 0.
            if (dan < 1)
            {
                dan = 1;
            }

            // Vertical amount axis, 200 units long from y2 down to the graph baseline. Six ticks
            // at 40-unit spacing split it into five equal steps.
            cb.MoveTo(x1, y2);
            cb.LineTo(x1, y2 - NewF(200));
            cb.Stroke();

            for (int i = 0; i <= 5; i++)
            {
                cb.MoveTo(x1 - NewF(4), y2 - NewF(40) * i);
                cb.LineTo(x1, y2 - NewF(40) * i);
                cb.Stroke();
            }

            // Fill color must return to black here because the last fill used Thistle for the
            // band.
            cb.BeginText();
            cb.SetColorFill(new BaseColor(Color.Black));
            cb.SetFontAndSize(MyFont.Gothic, 12);
            // Shows the policy number 1-based: polNo 0 prints as 証券(1).
            string font = String.Format("　証券({0})　　{1} 様　　　　　　　契　約　内　容", polNo + 1, hname);
            cb.ShowTextAligned(Element.ALIGN_LEFT, font, xb1, pageSize.Height - NewF(49) - NewF(22), 0);
            cb.SetFontAndSize(MyFont.Gothic, 9);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, "万円", x1 - NewF(6), y1 - NewF(28), 0);
            // Axis labels run from 0 at the bottom to dan * 500 at the top in steps of dan * 100.
            // With dan 3 they read 0, 300, 600, 900, 1,200, 1,500, and each label sits 4 units
            // below its tick so it centres on it.
            for (int i = 0; i < 6; i++)
            {
                string s = (dan * 100 * i).ToString("#,0");
                cb.ShowTextAligned(Element.ALIGN_RIGHT, s, x1 - NewF(6), y2 - (NewF(204) - NewF(40) * i), 0);
            }
            cb.EndText();

            // Width of one year on the age axis, chosen so the ages from keiNen up to 100 span 630
            // units. keiNen 30 gives 630 / 70 = 9.0, which NewF turns into 6.678. The same
            // per-year width is passed to YkoJiku, MainGraf and PeiGra so their columns line up.
            float b1 = (float)Math.Round(630.0 / (100 - keiNen), 6, MidpointRounding.AwayFromZero);
            YkoJiku(cb, xb1, y1, NewF(b1));

            // sMax equals the top axis label. MainGraf maps an amount equal to sMax to 200 scaled
            // units, which is the axis length, so bar heights read directly against the labels.
            float sMax = dan * 500;
            MainGraf(cb, xb1, y1, NewF(b1), sMax);

            // Top of the contract tables, 8 units under the graph frame's bottom edge.
            float y3 = y1 - height - NewF(8);

            PolicyDiagrm(cb, xb1, y3, width);

            // Top of the premium chart, leaving 410 units for the tables drawn by PolicyDiagrm
            // plus a 5-unit gap.
            float ss = y3 - NewF(410) - NewF(5);
            PeiGra(cb, xb1, ss, NewF(b1), width);

        }

        /// <summary>
        /// Draws the markers under the graph baseline: a small filled triangle with a two-line
        /// label (event and age) at contract, each renewal, maturity and paid-up age. haba is the
        /// scaled width of one year, so an age a sits at x1 + haba * (a - keiNen). Main kind 5 also
        /// gets a band showing the 積立金 period, and the markers move 20 units lower to make room for
        /// it.
        /// </summary>
        private void YkoJiku(PdfContentByte cb, float x, float y1, float haba)
        {
            // Age from Validation.GetSpeSumi. It is only drawn, as a 特約 marker, when payment is
            // whole-life (sumiNen 105) and the value is above zero.
            int s = Validation.GetSpeSumi(polNo);
            float y = y1;

            // Uses the same horizontal origin (x + 71) and baseline (247 below the frame top) as
            // MainGraf, so the markers fall exactly under the year columns of the bars.
            float x1 = x + NewF(71);
            float y2 = y1 - NewF(247);
            int d;

            // For kind 5 the marker row is pushed 20 units down. The band drawn here occupies the
            // 20 units just below the baseline.
            if (mitem.MainIndex == 5)
            {
                y -= NewF(20);
                // With a whole-life term the band is one green shape that rises from zero height
                // at the contract age to full height near the right edge, with a point at x + 700.
                if (mainManNen == 105)
                    {
                    cb.MoveTo(x1, y2 - NewF(20));
                    cb.LineTo((x+NewF(690)), y2 );
                    cb.LineTo((x+ NewF(700)), y2 - NewF(10));
                    cb.LineTo((x + NewF(690)), y2 -NewF(20));
                    cb.SetColorFill(new BaseColor(Color.LightGreen));
                    cb.Fill();
                    cb.BeginText();
                    cb.SetColorFill(new BaseColor(Color.Black));
                    cb.ShowTextAligned(Element.ALIGN_LEFT, "積立金", (x + NewF(361)), y2 - NewF(14), 0);
                    cb.EndText();
                }
                else
                {
                    // k1 is the number of years to maturity. The green wedge ends there, and a red
                    // pointed band labelled 終身保険 continues from just right of it to the right
                    // edge.
                    int k1 = mainManNen - keiNen;
                    cb.MoveTo(x1, y2 - NewF(20));
                    cb.LineTo(x1 + (haba * k1), y2);
                    cb.LineTo(x1 + (haba * k1), y2 - NewF(20));
                    cb.SetColorFill(new BaseColor(Color.LightGreen));
                    cb.Fill();

                    cb.MoveTo((x + NewF(75)) + (haba * k1), y2);
                    cb.LineTo((x + NewF(690)), y2);
                    cb.LineTo((x + NewF(700)), y2 - NewF(10));
                    cb.LineTo((x + NewF(690)), y2 - NewF(20));
                    cb.LineTo((x + NewF(75)) + (haba * k1), y2 - NewF(20));
                    cb.SetColorFill(new BaseColor(Color.Red));
                    cb.Fill();

                    cb.BeginText();
                    cb.SetColorFill(new BaseColor(Color.Black));
                    // The 積立金 label is placed at the horizontal midpoint of the green wedge.
                    cb.ShowTextAligned(Element.ALIGN_LEFT, "積立金", (x1 + (haba *k1 * 0.5f)), y2 - NewF(14), 0);
                    cb.SetColorFill(new BaseColor(Color.White));
                    cb.ShowTextAligned(Element.ALIGN_LEFT, "終身保険", (x1 + (NewF(690) + (haba * k1)) * 0.5f - NewF(20)), y2 - NewF(14), 0);
                    cb.EndText();

                }

            }
            // Recomputed from y rather than y1, so for kind 5 every marker below sits under the
            // band; for other kinds this equals the earlier value.
            y2 = y - NewF(247);

            // Contract marker: apex on the baseline at the contract age, 8 units wide and 7 deep,
            // with the label 20 and 33 units below.
            cb.SetColorFill(new BaseColor(Color.Black));
            cb.MoveTo(x1, y2);
            cb.LineTo(x1 - NewF(4), y2 - NewF(7));
            cb.LineTo(x1 + NewF(4), y2 - NewF(7));
            cb.Fill();

            cb.BeginText();
            cb.ShowTextAligned(Element.ALIGN_CENTER, "契約", x1, y2 - NewF(20), 0);
            cb.ShowTextAligned(Element.ALIGN_CENTER, keiNen.ToString() + "歳", x1, y2 - NewF(33), 0);
            cb.EndText();
            

            // d is the length of one main term in years; renewal markers repeat at multiples of
            // it.
            d = mainManNen - keiNen;
            if (mitem.Kousin == 1)
            {
                // k is the number of years to the final end age and h is its x position, where the
                // 満了 marker goes.
                int k = mainkoMan - keiNen;
                float h = x1 + (haba * k);

                //更新データ入力
                int koshin = (int)Math.Floor(Convert.ToDouble(k / d));
                for (int i=1; i <= koshin; i++)
                {
                    float koshinX = x1 + (haba * d * i);
                    // A renewal marker is skipped when it lies within NewF(25) of the 満了 marker,
                    // or is not beyond NewF(25) from the page's left edge. In the example the
                    // age-80 candidate coincides with h and is dropped, while age 70 is 10 years
                    // (66.8 units with haba 6.678) away and is drawn.
                    if (h - koshinX > NewF(25) && koshinX > NewF(25))
                    {
                        cb.MoveTo(koshinX, y2);
                        cb.LineTo(koshinX - NewF(4), y2 - NewF(7));
                        cb.LineTo(koshinX + NewF(4), y2 - NewF(7));
                        cb.Fill();

                        cb.BeginText();
                        cb.ShowTextAligned(Element.ALIGN_CENTER, "更新", koshinX, y2 - NewF(20), 0);
                        cb.ShowTextAligned(Element.ALIGN_CENTER, String.Format("{0}歳", (keiNen + d * i)), koshinX, y2 - NewF(33), 0);
                        cb.EndText();
                    }

                }

                // 満了年齢入力
                cb.MoveTo(h, y2);
                cb.LineTo(h - NewF(4), y2 - NewF(7));
                cb.LineTo(h + NewF(4), y2 - NewF(7));
                cb.Fill();


                cb.BeginText();
                cb.ShowTextAligned(Element.ALIGN_CENTER, "満了", h, y2 - NewF(20), 0);
                cb.ShowTextAligned(Element.ALIGN_CENTER, String.Format("{0}歳", mainkoMan), h, y2 - NewF(33), 0);
                cb.EndText();

            }
            else
            {
                // For a non-renewable main contract the 満了 marker appears only for a finite term;
                // a term of 105 has no end marker on the axis.
                if (mainManNen < 105)
                {
                    float h = x1 + (haba * d);

                    cb.MoveTo(h, y2);
                    cb.LineTo(h - NewF(4), y2 - NewF(7));
                    cb.LineTo(h + NewF(4), y2 - NewF(7));
                    cb.Fill();

                    cb.BeginText();
                    cb.ShowTextAligned(Element.ALIGN_CENTER, "満了", h, y2 - NewF(20), 0);
                    cb.ShowTextAligned(Element.ALIGN_CENTER, String.Format("{0}歳", mainManNen), h, y2 - NewF(33), 0);
                    cb.EndText();
                }

                // Rider renewal markers are drawn only when the main contract itself is not
                // renewable. Each renewable rider adds its own set at multiples of its term.
                for (int i = 0; i < 7; i++)
                {
                    if (splist[i].Kousin == 1)
                    {
                        // si is the rider's end age for one term, from its Manryo, NenIndex and
                        // the contract age; sk is its final end age, from Syuryo.
                        int si = Validation.IntManryo(splist[i].Manryo, splist[i].NenIndex, keiNen);
                        int sk = Validation.IntManryo(splist[i].Syuryo);
                        int sn = si - keiNen;
                        int sk1 = sk - keiNen;
                        // Same count and overlap rule as for the main contract, measured against
                        // the rider's final end position saishu.
                        int koshin = (int)Math.Floor(Convert.ToDouble(sk1 / sn));
                        float saishu = x1 + (haba * sk1);
                        for (int j = 1; j <= koshin; j++)
                        {
                            float koshinX = x1 + (haba * sn * j);
                            if (saishu - koshinX > NewF(25) && koshinX > NewF(25))
                            {
                                cb.MoveTo(koshinX, y2);
                                cb.LineTo(koshinX - NewF(4), y2 - NewF(7));
                                cb.LineTo(koshinX + NewF(4), y2 - NewF(7));
                                cb.Fill();

                                cb.BeginText();
                                cb.ShowTextAligned(Element.ALIGN_CENTER, "更新", koshinX, y2 - NewF(20), 0);
                                cb.ShowTextAligned(Element.ALIGN_CENTER, String.Format("{0}歳", (keiNen + (sn * j))), koshinX, y2 - NewF(33), 0);
                                cb.EndText();
                            }

                        }
                    }
                }

            }

            // With a finite payment period, the 払済 marker is placed at sumiNen. It is dropped when
            // it lies within NewF(25) to the left of the main maturity marker, so the two labels
            // do not collide.
            if (sumiNen < 105)
            {
                float seisan = x1 + (haba * (sumiNen - keiNen));
                // When the two ages are equal the difference is 0, so only the maturity marker is
                // drawn.
                if (x1 + (haba * (mainManNen - keiNen)) - seisan > NewF(25))
                {
                    cb.MoveTo(seisan, y2);
                    cb.LineTo(seisan - NewF(4), y2 - NewF(7));
                    cb.LineTo(seisan + NewF(4), y2 - NewF(7));
                    cb.Fill();

                    cb.BeginText();
                    cb.ShowTextAligned(Element.ALIGN_CENTER, "払済", seisan, y2 - NewF(20), 0);
                    cb.ShowTextAligned(Element.ALIGN_CENTER, String.Format("{0}歳", sumiNen), seisan, y2 - NewF(33), 0);
                    cb.EndText();
                }
            }
            else
            {
                // Whole-life payment draws an outlined arrow near the right edge labelled 終身払
                // instead of a marker.
                cb.MoveTo(x + NewF(650), y2 - NewF(17));
                cb.LineTo(x + NewF(680), y2 - NewF(17));
                cb.LineTo(x + NewF(690), y2 - NewF(23));
                cb.LineTo(x + NewF(680), y2 - NewF(29));
                cb.LineTo(x + NewF(650), y2 - NewF(29));
                cb.LineTo(x + NewF(660), y2 - NewF(23));
                cb.ClosePathStroke();
                cb.BeginText();
                cb.ShowTextAligned(Element.ALIGN_CENTER, "終身払", x + NewF(625), y2 - NewF(27), 0);
                cb.EndText();
                // Marks the rider age s only when GetSpeSumi returned a positive age.
                if (s > 0)
                {
                    float sp = x1 + (haba * (s - keiNen));
                    cb.MoveTo(sp, y2);
                    cb.LineTo(sp - NewF(4), y2 - NewF(7));
                    cb.LineTo(sp + NewF(4), y2 - NewF(7));
                    cb.Fill();

                    cb.BeginText();
                    cb.ShowTextAligned(Element.ALIGN_CENTER, "特約", sp, y2 - NewF(20), 0);
                    cb.ShowTextAligned(Element.ALIGN_CENTER, String.Format("{0}歳", s), sp, y2 - NewF(33), 0);
                    cb.EndText();
                }
            }

        }

        /// <summary>
        /// Draws the coverage graph: the main contract's band on the baseline, then each rider with
        /// a positive amount stacked on top of it. Every height is amount / scelMax * 200, passed
        /// through NewF. Years are columns of width haba from xx. A renewable coverage is drawn
        /// once per term, with later terms at 0.2 fill opacity. A label is written inside a band
        /// only when the band is at least NewF(12) tall.
        /// </summary>
        private void MainGraf(PdfContentByte cb, float x, float y1, float haba, float scelMax)
        {
            float xx = x + NewF(71);
            cb.SetFontAndSize(MyFont.Gothic, 9);
            float yy = y1 - NewF(247);
            // Height of the main band. It stays 0 when the main amount is not positive, so the
            // riders then start on the baseline.
            float ppp = 0;

            //補償額グラフ

            if (mitem.Amant > 0)
            {
                int mannen;
                // The graph runs to the final end age for a renewable main contract, otherwise to
                // the end of the single term.
                if (mitem.Kousin == 1)
                {
                    mannen = mainkoMan;
                }
                else
                {
                    mannen = mainManNen;
                }
                // n is the term length, n1 the total span and koshin the number of terms, rounded
                // up. For example, n 10 and n1 25 give koshin 3, covering years 0–9, 10–19 and
                // 20–24.
                int n = mainManNen - keiNen;

                int n1 = mannen - keiNen;
                int koshin = (int)Math.Ceiling((double)n1 / n);

                // Kinds up to 4 draw a single pointed band to the right edge at x + 700.
                // Multiplying by 100 and then doubling after NewF gives the same height as the 200
                // factor used elsewhere.
                if (mitem.MainIndex <= 4)
                {
                    ppp = NewF((float)Math.Round((mitem.Amant / scelMax) * 100.0, 6, MidpointRounding.AwayFromZero)) * 2;
                    cb.MoveTo(xx, yy + ppp);
                    cb.LineTo((x + NewF(700) - (ppp * 0.5f)), yy + ppp);
                    cb.LineTo(x + NewF(700), yy + (ppp * 0.5f));
                    cb.LineTo((x + NewF(700) - (ppp * 0.5f)), yy);
                    cb.LineTo(xx, yy);
                    string s;

                    switch (mitem.MainIndex)
                    {
                        case 3: //がん
                            cb.SetColorFill(new BaseColor(Color.DarkKhaki));
                            s = "がん死亡";
                            break;
                        case 4: // 傷害
                            cb.SetColorFill(new BaseColor(Color.SkyBlue));
                            s = "傷害死亡";
                            break;
                        default:
                            cb.SetColorFill(new BaseColor(Color.IndianRed));
                            s = mitem.KindName;
                            break;
                    }
                    cb.Fill();

                    cb.SetColorFill(new BaseColor(Color.Black));
                    // Text 9 points high needs room; shorter bands stay unlabelled.
                    if (ppp >= NewF(12))
                    {
                        cb.BeginText();
                        cb.ShowTextAligned(Element.ALIGN_CENTER, s, xx + NewF(268), yy - NewF(4) + (ppp * 0.5f), 0);
                        cb.EndText();

                    }
                }
                else
                {
                    // Kind 10 draws a stepped outline per term, one step per year, from
                    // GetMainAmant for that year offset. Each term's path is closed down to the
                    // baseline and filled and stroked.
                    if (mitem.MainIndex == 10) //更新型
                    {
                        for (int i = 0; i < koshin; i++)
                        {
                            int n2;
                            // Clamps the last term to the total span, so a partial final term
                            // stops at year n1.
                            if ((i + 1) * n > n1)
                            {
                                n2 = n1;
                            }
                            else
                            {
                                n2 = (i + 1) * n;
                            }

                            cb.SetColorFill(new BaseColor(Color.IndianRed));
                            cb.SetColorStroke(new BaseColor(Color.IndianRed));
                            for (int j = n * i; j < n2; j++)
                            {
                                float ppp1 = NewF((float)Math.Round(GetMainAmant(j, polNo) / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));

                                // The first year of a term starts the path on the baseline at the
                                // term's left edge.
                                if (j - (n * i) == 0)
                                {
                                    cb.MoveTo(xx + (haba * j), yy);
                                    cb.LineTo(xx + (haba * j), yy + ppp1);
                                    cb.LineTo(xx + (haba * (j + 1)), yy + ppp1);
                                }
                                else
                                {
                                    if (j < n2 - 1)
                                    {
                                        cb.LineTo(xx + (haba * j), yy + ppp1);
                                        cb.LineTo(xx + (haba * (j + 1)), yy + ppp1);
                                    }
                                    else
                                    {
                                        // The last year of a term drops back to the baseline and
                                        // closes the path.
                                        cb.LineTo(xx + (haba * j), yy + ppp1);
                                        cb.LineTo(xx + (haba * (j + 1)), yy + ppp1);
                                        cb.LineTo(xx + (haba * (j + 1)), yy);
                                        // Fill opacity set here stays in effect for all later
                                        // fills until gs1 resets it after the loop.
                                        if (i > 0)
                                        {
                                            PdfGState gs2 = new PdfGState
                                            {
                                                FillOpacity = 0.2f
                                            };
                                            cb.SetGState(gs2);
                                        }
                                        cb.ClosePathFillStroke();
                                    }
                                }

                            }
                        }

                        // Restores full opacity so the label and the rider bands that follow are
                        // not drawn faded.
                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);

                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        // The label height comes from the main amount, and the label is centred
                        // over the middle of the total span n1.
                        ppp = NewF((float)Math.Round(mitem.Amant / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                        if (ppp >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, mitem.KindName, xx + NewF(4) + (haba * n1 * 0.5f), yy - NewF(4) + (ppp * 0.5f), 0);
                            cb.EndText();

                        }

                    }
                    else if (mitem.MainIndex == 11) //逓増型
                    {
                        // Kind 11 draws one filled bar per year for the first term only. ppp1 ends
                        // holding the last year's amount, which sets the label height.
                        float ppp1 = 0;
                        for (int i = 0; i < n; i++)
                        {
                            ppp1 = GetMainAmant(i, polNo);
                            float ppp2 = NewF((float)Math.Round(ppp1 / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                            cb.Rectangle(xx + haba * i, yy, haba, ppp2);
                            cb.SetColorFill(new BaseColor(Color.IndianRed));
                            cb.Fill();
                        }

                        cb.SetColorFill(new BaseColor(Color.Black));
                        ppp = NewF((float)Math.Round(ppp1 / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                        if (ppp >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, mitem.KindName, xx + NewF(4) + (haba * n1 * 0.5f), yy - NewF(4) + (ppp * 0.5f), 0);
                            cb.EndText();

                        }

                    }
                    else if (mitem.MainIndex == 12) // 逓増更新
                    {
                        // Kind 12 paints every year of every term as a gradient bar, then strokes
                        // an outline around each term after the first. The outlines keep the faded
                        // later terms readable.
                        float ppp1 = 0;
                        cb.SetColorStroke(new BaseColor(Color.IndianRed));
                        for (int i = 0; i < koshin; i++)
                        {
                            int n2;
                            if ((i + 1) * n > n1)
                            {
                                n2 = n1;
                            }
                            else
                            {
                                n2 = (i + 1) * n;
                            }

                            for (int j = n * i; j < n2; j++)
                            {
                                float ppp2 = GetMainAmant(j, polNo);
                                // The amount at year offset 0 is kept and used for the label
                                // height after the loops.
                                if (j == 0)
                                {
                                    ppp1 = ppp2;
                                }

                                float hei = NewF((float)Math.Round(ppp2 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));
                                // The gradient runs along the bar's bottom edge, so the color
                                // shades from IndianRed at the left to LightCoral at the right
                                // within each yearly bar.
                                Rectangle rect = new Rectangle(xx + (haba * j), yy, xx + (haba * (j + 1)), yy + hei);
                                rect.BackgroundColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter,
                                    rect.Left, rect.Bottom, rect.Right, rect.Bottom,
                                    new BaseColor(Color.IndianRed), new BaseColor(Color.LightCoral), false, false)));
                                if (i > 0)
                                {
                                    PdfGState gs2 = new PdfGState
                                    {
                                        FillOpacity = 0.2f
                                    };
                                    cb.SetGState(gs2);
                                }
                                cb.Rectangle(rect);
                            }
                        }

                        // Starts at the second term; the first term's bars are fully opaque and
                        // get no outline.
                        for (int i = 1; i < koshin; i++)
                        {
                            int n2;
                            if ((i + 1) * n > n1)
                            {
                                n2 = n1;
                            }
                            else
                            {
                                n2 = (i + 1) * n;
                            }

                            for (int j = n * i; j < n2; j++)
                            {
                                float ppp2 = GetMainAmant(j, polNo);
                                float hei = NewF((float)Math.Round(ppp2 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));

                                if (j - (n * i) == 0)
                                {
                                    cb.MoveTo(xx + (haba * j), yy);
                                    cb.LineTo(xx + (haba * j), yy + hei);
                                    cb.LineTo(xx + (haba * (j + 1)), yy + hei);
                                }
                                else
                                {
                                    if (j < n2 - 1)
                                    {
                                        cb.LineTo(xx + (haba * j), yy + hei);
                                        cb.LineTo(xx + (haba * (j + 1)), yy + hei);
                                    }
                                    else
                                    {
                                        cb.LineTo(xx + (haba * j), yy + hei);
                                        cb.LineTo(xx + (haba * (j + 1)), yy + hei);
                                        cb.LineTo(xx + (haba * (j + 1)), yy);
                                        cb.ClosePathStroke();
                                    }
                                }
                            }

                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);

                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        ppp = NewF((float)Math.Round(ppp1 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));
                        if (ppp >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, mitem.KindName, xx + NewF(4) + (haba * n1 * 0.5f), yy - NewF(4) + (ppp * 0.5f), 0);
                            cb.EndText();

                        }
                    }
                    else if (mitem.MainIndex == 13) // 得増型
                    {
                        // Kind 13 has a constant height of Amant * MainLep1, the same product
                        // TotalAmant counts for this kind. It is drawn as gradient bars plus
                        // outlines on later terms, like kind 12.
                        ppp = NewF((float)Math.Round(mitem.Amant * mitem.MainLep1 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));

                        cb.SetColorStroke(new BaseColor(Color.IndianRed));
                        for (int i = 0; i < koshin; i++)
                        {
                            int n2;
                            if ((i + 1) * n > n1)
                            {
                                n2 = n1;
                            }
                            else
                            {
                                n2 = (i + 1) * n;
                            }

                            for (int j = n * i; j < n2; j++)
                            {
                                Rectangle rect = new Rectangle(xx + (haba * j), yy, xx + (haba * (j + 1)), yy + ppp);
                                rect.BackgroundColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter,
                                    rect.Left, rect.Bottom, rect.Right, rect.Bottom,
                                    new BaseColor(Color.IndianRed), new BaseColor(Color.LightCoral), false, false)));
                                if (i > 0)
                                {
                                    PdfGState gs2 = new PdfGState
                                    {
                                        FillOpacity = 0.2f
                                    };
                                    cb.SetGState(gs2);
                                }
                                cb.Rectangle(rect);
                            }

                        }

                        for (int i = 1; i < koshin; i++)
                        {
                            int n2;
                            if ((i + 1) * n > n1)
                            {
                                n2 = n1;
                            }
                            else
                            {
                                n2 = (i + 1) * n;
                            }

                            for (int j = n * i; j < n2; j++)
                            {
                                // Each term's outline begins at its left edge on the baseline and
                                // rises to the band height.
                                if (j - (n * i) == 0)
                                {
                                    cb.MoveTo(xx + (haba * j), yy);
                                    cb.LineTo(xx + (haba * j), yy + ppp);
                                }
                                // The outline reaches the right edge only at the term's last year,
                                // so each term becomes one rectangle.
                                if (j == n2 - 1)
                                {

                                    cb.LineTo(xx + (haba * (j + 1)), yy + ppp);
                                    cb.LineTo(xx + (haba * (j + 1)), yy);
                                    cb.ClosePathStroke();
                                }
                            }

                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);

                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        if (ppp >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, mitem.KindName, xx + NewF(4) + (haba * n1 * 0.5f), yy - NewF(4) + (ppp * 0.5f), 0);
                            cb.EndText();

                        }
                    }
                    else
                    {
                        // 定期保険，定期更新，最大逓減保険
                        ppp = NewF((float)Math.Round(mitem.Amant / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                        string s;
                        // Kind 15 uses the DarkKhaki coloring and the fixed がん死亡 label. Other
                        // kinds reaching this branch use IndianRed and the kind's name.
                        if (mitem.MainIndex == 15)
                        {
                            cb.SetColorFill(new BaseColor(Color.DarkKhaki));
                            cb.SetColorStroke(new BaseColor(Color.DarkKhaki));
                            s = "がん死亡";
                        }
                        else
                        {
                            cb.SetColorFill(new BaseColor(Color.IndianRed));
                            cb.SetColorStroke(new BaseColor(Color.IndianRed));
                            s = mitem.KindName;

                        }
                        // Draws one filled rectangle per term at the flat main amount. Terms after
                        // the first are drawn at 0.2 opacity.
                        for (int i = 0; i < koshin; i++)
                        {
                            int n2;
                            if ((i + 1) * n > n1)
                            {
                                n2 = n1;
                            }
                            else
                            {
                                n2 = (i + 1) * n;
                            }

                            for (int j = n * i; j < n2; j++)
                            {
                                if (j - (n * i) == 0)
                                {
                                    cb.MoveTo(xx + (haba * j), yy);
                                    cb.LineTo(xx + (haba * j), yy + ppp);
                                }
                                if (j == n2 - 1)
                                {

                                    cb.LineTo(xx + (haba * (j + 1)), yy + ppp);
                                    cb.LineTo(xx + (haba * (j + 1)), yy);
                                    if (i > 0)
                                    {
                                        PdfGState gs2 = new PdfGState
                                        {
                                            FillOpacity = 0.2f
                                        };
                                        cb.SetGState(gs2);
                                    }
                                    cb.ClosePathFillStroke();

                                }
                            }

                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);

                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        if (ppp >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, s, xx + NewF(4) + (haba * n1 * 0.5f), yy - NewF(4) + (ppp * 0.5f), 0);
                            cb.EndText();

                        }
                    }
                }
            }

            // Lifts the baseline to the top of the main band so the first rider stacks on it.
            yy += ppp;

            //特約1~7
            for (int i = 0; i < 7; i++)
            {
                SpeItem sit = splist[i];
                // The rider kind index from KindName.TokuIndex picks which drawing branch below
                // applies. Kinds that match none of them add no height, because speK stays 0.
                int tk = KindName.TokuIndex(sit.SpeKind);

                // Riders with no amount are skipped entirely and add no height.
                if (sit.Amnt > 0)
                {
                    BaseColor col = mCol(i);
                    // Rider end ages for one term (index 0) and the final end (index 1). As for
                    // the main contract, the final one is used only when the rider's Kousin flag
                    // is 1.
                    int spe = Validation.GetSpeMankiAge(polNo, i, 0);
                    int speKo = Validation.GetSpeMankiAge(polNo, i, 1);
                    int speM;

                    if (sit.Kousin == 1)
                    {
                        speM = speKo;
                    }
                    else
                    {
                        speM = spe;
                    }

                    // n, speN and speKaisu play the same roles as n, n1 and koshin for the main
                    // contract. For example, a 10-year rider renewable to 20 years beyond the
                    // contract gives two terms.
                    int n = spe - keiNen;
                    int speN = speM - keiNen;
                    float speK = 0;
                    int speKaisu = (int)Math.Ceiling((double)speN / n);

                    //計算
                    if (tk == 0) // 生存給付金
                    {
                        // Kind 0 draws a pointed band across to the right edge, like main kinds up
                        // to 4.
                        speK = NewF((float)Math.Round(sit.Amnt / scelMax * 100.0, 6, MidpointRounding.AwayFromZero)) * 2;
                        cb.SetColorFill(col);
                        cb.MoveTo(xx, yy + speK);
                        cb.LineTo((x + NewF(700) - (speK * 0.5f)), yy + speK);
                        cb.LineTo(x + NewF(700), yy + (speK * 0.5f));
                        cb.LineTo((x + NewF(700) - (speK * 0.5f)), yy);
                        cb.LineTo(xx, yy);
                        cb.Fill();

                        cb.SetColorFill(new BaseColor(Color.Black));
                        if (speK >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, sit.SpeName, xx + NewF(268), yy - NewF(4) + (speK * 0.5f), 0);
                            cb.EndText();
                        }

                    }

                    // 定期更型
                    if (tk >= 7 && tk <= 10)
                    {
                        // Kinds 7 to 10 draw a flat rectangle per term at the rider amount, with
                        // later terms faded.
                        speK = NewF((float)Math.Round(sit.Amnt / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                        cb.SetColorFill(col);
                        cb.SetColorStroke(col);
                        for (int j = 0; j < speKaisu; j++)
                        {
                            int n2;
                            if ((j + 1) * n > speN)
                            {
                                n2 = speN;
                            }
                            else
                            {
                                n2 = (j + 1) * n;
                            }

                            for (int k = n * j; k < n2; k++)
                            {
                                if (k - (n * j) == 0)
                                {
                                    cb.MoveTo(xx + (haba * k), yy);
                                    cb.LineTo(xx + (haba * k), yy + speK);
                                }
                                if (k == n2 - 1)
                                {


                                    cb.LineTo(xx + (haba * (k + 1)), yy + speK);
                                    cb.LineTo(xx + (haba * (k + 1)), yy);
                                    if (j > 0)
                                    {
                                        PdfGState gs2 = new PdfGState
                                        {
                                            FillOpacity = 0.2f
                                        };
                                        cb.SetGState(gs2);
                                    }
                                    cb.ClosePathFillStroke();

                                }
                            }

                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);


                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        if (speK >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, sit.SpeName, xx + NewF(4) + (haba * speN * 0.5f), yy - NewF(4) + (speK * 0.5f), 0);
                            cb.EndText();

                        }
                    }

                    // 定期逓増
                    if (tk == 11)
                    {
                        // Kind 11 draws a stepped outline per term from GetSpeAmant for each year,
                        // using the same path logic as main kind 10.
                        for (int j = 0; j < speKaisu; j++)
                        {
                            int n2;
                            if ((j + 1) * n > speN)
                            {
                                n2 = speN;
                            }
                            else
                            {
                                n2 = (j + 1) * n;
                            }

                            cb.SetColorFill(col);
                            cb.SetColorStroke(col);
                            for (int k = n * j; k < n2; k++)
                            {
                                float speK1 = NewF((float)Math.Round(GetSpeAmant(k, polNo, i) / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));

                                if (k - (n * j) == 0)
                                {
                                    cb.MoveTo(xx + (haba * k), yy);
                                    cb.LineTo(xx + (haba * k), yy + speK1);
                                    cb.LineTo(xx + (haba * (k + 1)), yy + speK1);
                                }
                                else
                                {
                                    if (k < n2 - 1)
                                    {
                                        cb.LineTo(xx + (haba * k), yy + speK1);
                                        cb.LineTo(xx + (haba * (k + 1)), yy + speK1);
                                    }
                                    else
                                    {
                                        cb.LineTo(xx + (haba * k), yy + speK1);
                                        cb.LineTo(xx + (haba * (k + 1)), yy + speK1);
                                        cb.LineTo(xx + (haba * (k + 1)), yy);
                                        if (j > 0)
                                        {
                                            PdfGState gs2 = new PdfGState
                                            {
                                                FillOpacity = 0.2f
                                            };
                                            cb.SetGState(gs2);
                                        }
                                        cb.ClosePathFillStroke();
                                    }
                                }
                            }
                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);


                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        // The label height for this kind comes from the rider's face amount, not
                        // from a yearly value.
                        speK = NewF((float)Math.Round(sit.Amnt / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));

                        if (speK >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, sit.SpeName, xx + NewF(4) + (haba * speN * 0.5f), yy - NewF(4) + (speK * 0.5f), 0);
                            cb.EndText();

                        }
                    }

                    // 定期逓増更新
                    if (tk == 12)
                    {
                        // Kind 12 draws one bar per year for the first term only. j ends holding
                        // the last year's amount, which sets the label height.
                        int j = 0;
                        for (int k = 0; k < n; k++)
                        {
                            j = GetSpeAmant(k, polNo, i);
                            float speK1 = NewF((float)Math.Round(j / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                            cb.Rectangle(xx + haba * k, yy, haba, speK1);
                            cb.SetColorFill(col);
                            cb.Fill();
                        }
                        cb.SetColorFill(new BaseColor(Color.Black));
                        speK = NewF((float)Math.Round(j / scelMax * 200.0, 6, MidpointRounding.AwayFromZero));
                        if (speK >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, sit.SpeName, xx + NewF(4) + (haba * speN * 0.5f), yy - NewF(4) + (speK * 0.5f), 0);
                            cb.EndText();

                        }
                    }

                    // 定期逓増更新
                    if (tk == 13)
                    {
                        // Kind 13 uses gradient bars from the slot's mCol to its mbCol color, then
                        // outlines on later terms; j keeps the year-0 amount for the label.
                        int j = 0;
                        cb.SetColorStroke(col);

                        for (int k = 0; k < speKaisu; k++)
                        {
                            int n2;
                            if ((k + 1) * n > speN)
                            {
                                n2 = speN;
                            }
                            else
                            {
                                n2 = (k + 1) * n;
                            }

                            for (int l = n * k; l < n2; l++)
                            {
                                int ppp2 = GetSpeAmant(l, polNo, i);
                                if (l == 0)
                                {
                                    j = ppp2;
                                }

                                float hei = NewF((float)Math.Round(ppp2 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));

                                Rectangle rect = new Rectangle(xx + (haba * l), yy, xx + (haba * (l + 1)), yy + hei);
                                rect.BackgroundColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter,
                                    rect.Left, rect.Bottom, rect.Right, rect.Bottom,
                                    col, mbCol(i), false, false)));
                                if (k > 0)
                                {
                                    PdfGState gs2 = new PdfGState
                                    {
                                        FillOpacity = 0.2f
                                    };
                                    cb.SetGState(gs2);
                                }
                                cb.Rectangle(rect);
                            }
                        }

                        // Outline pass for terms after the first, mirroring main kind 12.
                        for (int k = 1; k < speKaisu; k++)
                        {
                            int n2;
                            if ((k + 1) * n > speN)
                            {
                                n2 = speN;
                            }
                            else
                            {
                                n2 = (k + 1) * n;
                            }

                            for (int l = n * k; l < n2; l++)
                            {
                                int ppp2 = GetSpeAmant(l, polNo, i);
                                float hei = NewF((float)Math.Round(ppp2 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));

                                if (l - (n * k) == 0)
                                {
                                    cb.MoveTo(xx + (haba * l), yy);
                                    cb.LineTo(xx + (haba * l), yy + hei);
                                    cb.LineTo(xx + (haba * (l + 1)), yy + hei);
                                }
                                else
                                {
                                    if (l < n2 - 1)
                                    {
                                        cb.LineTo(xx + (haba * l), yy + hei);
                                        cb.LineTo(xx + (haba * (l + 1)), yy + hei);
                                    }
                                    else
                                    {
                                        cb.LineTo(xx + (haba * l), yy + hei);
                                        cb.LineTo(xx + (haba * (l + 1)), yy + hei);
                                        cb.LineTo(xx + (haba * (l + 1)), yy);
                                        cb.ClosePathStroke();
                                    }
                                }
                            }
                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);


                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        speK = NewF((float)Math.Round(j * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));

                        if (speK >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, sit.SpeName, xx + NewF(4) + (haba * speN * 0.5f), yy - NewF(4) + (speK * 0.5f), 0);
                            cb.EndText();

                        }
                    }

                    //定期得増
                    if (tk == 14)
                    {
                        // Kind 14 has a constant height of Amnt * SpeLep1 and uses gradient bars
                        // plus outlines, like main kind 13.
                        speK = NewF((float)Math.Round(sit.Amnt * sit.SpeLep1 * 200.0 / scelMax, 6, MidpointRounding.AwayFromZero));
                        cb.SetColorStroke(col);

                        for (int j = 0; j < speKaisu; j++)
                        {
                            int n2;
                            if ((j + 1) * n > speN)
                            {
                                n2 = speN;
                            }
                            else
                            {
                                n2 = (j + 1) * n;
                            }

                            for (int k = n * j; k < n2; k++)
                            {

                                Rectangle rect = new Rectangle(xx + (haba * k), yy, xx + (haba * (k + 1)), yy + speK);
                                rect.BackgroundColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter,
                                    rect.Left, rect.Bottom, rect.Right, rect.Bottom,
                                    col, mbCol(i), false, false)));
                                if (j > 0)
                                {
                                    PdfGState gs2 = new PdfGState
                                    {
                                        FillOpacity = 0.2f
                                    };
                                    cb.SetGState(gs2);
                                }
                                cb.Rectangle(rect);
                            }
                        }

                        for (int j = 1; j < speKaisu; j++)
                        {
                            int n2;
                            if ((j + 1) * n > speN)
                            {
                                n2 = speN;
                            }
                            else
                            {
                                n2 = (j + 1) * n;
                            }

                            for (int k = n * j; k < n2; k++)
                            {
                                if (k - (n * j) == 0)
                                {
                                    cb.MoveTo(xx + (haba * k), yy);
                                    cb.LineTo(xx + (haba * k), yy + speK);
                                }
                                if (k == n2 - 1)
                                {

                                    cb.LineTo(xx + (haba * (k + 1)), yy + speK);
                                    cb.LineTo(xx + (haba * (k + 1)), yy);
                                    cb.ClosePathStroke();
                                }
                            }
                        }

                        PdfGState gs1 = new PdfGState
                        {
                            FillOpacity = 1.0f
                        };
                        cb.SetGState(gs1);


                        cb.SetColorFill(new BaseColor(Color.Black));
                        cb.SetColorStroke(new BaseColor(Color.Black));
                        if (speK >= NewF(12))
                        {
                            cb.BeginText();
                            cb.ShowTextAligned(Element.ALIGN_CENTER, sit.SpeName, xx + NewF(4) + (haba * speN * 0.5f), yy - NewF(4) + (speK * 0.5f), 0);
                            cb.EndText();

                        }


                    }
                    // Raises the baseline by this rider's height, so the next drawn rider sits
                    // directly on top of it.
                    yy += speK;
                }
                
            }


        }

        /// <summary>
        /// Builds the detail tables under the graph: a header row (company, product, contract age),
        /// then a seven-column table with a main contract row, a seven-line rider block and a
        /// premium row. Below them sits a 100-unit box holding either the estimated premiums after
        /// each renewal or the main item's comment. Each table is written with WriteSelectedRows at
        /// an absolute position computed from the heights of the tables above it.
        /// </summary>
        private void PolicyDiagrm(PdfContentByte cb, float x, float y2, float width)
        {
            // Gothic is used for values and Mincho for fixed labels throughout these tables.
            Font fgo = new Font(MyFont.Gothic, 9);
            Font fmi = new Font(MyFont.Mincho, 9);

            // 表の上
            PdfPTable table = new PdfPTable(6)
            {
                TotalWidth = width
            };

            // The relative widths add up to 719, the same figure passed through NewF for the table
            // width, so each width unit equals one layout unit.
            table.SetWidths(new int[] { 80, 185, 80, 185, 80, 109 });
            table.DefaultCell.BorderWidth = 0.5f;
            string[] s = new string[6];
            s[0] = "保険会社";
            s[1] = MyDoc.Pitems[polNo].CompName;
            s[2] = "商 品 名";
            s[3] = MyDoc.Pitems[polNo].TradName;
            s[4] = "契約年齢";
            s[5] = String.Format("満{0}歳", keiNen);
            for (int i = 0; i < 6; i++)
            {
                Font f;
                // Odd columns hold values and get Gothic; even columns hold labels and get Mincho.
                if (i % 2 == 1)
                {
                    f = fgo;
                }
                else
                {
                    f = fmi;
                }

                PdfPCell cell = new PdfPCell(new Phrase(s[i], f))
                {
                    HorizontalAlignment = Element.ALIGN_CENTER,
                    VerticalAlignment = Element.ALIGN_MIDDLE,
                    FixedHeight = NewF(25)
                };
                table.AddCell(cell);
            }

            // Writes every row (0 to -1) with the table's top-left corner at (x, y2). TotalHeight
            // is known afterwards because TotalWidth was set.
            table.WriteSelectedRows(0, -1, x, y2, cb);

            //中段

            PdfPTable table2 = new PdfPTable(7)
            {
                TotalWidth = width
            };

            // These relative widths also add up to 719.
            table2.SetWidths(new int[] { 20, 150, 90, 70, 70, 200, 119 });
            table2.DefaultCell.BorderWidth = 0.5f;

            // The header row has six cells; the last spans two columns to fill all seven.
            string[] s2 = new string[] { "", "保　険　種　類", "保険金額", "保険期間", "自動更新","備　　　　　考" };
            for (int i = 0; i < 6; i++)
            {
                PdfPCell cell = new PdfPCell(new Phrase(s2[i], fmi))
                {
                    HorizontalAlignment = Element.ALIGN_CENTER,
                    VerticalAlignment = Element.ALIGN_MIDDLE,
                    FixedHeight = NewF(25)
                };


                if (i == 5)
                {
                    cell.Colspan = 2;
                }

                table2.AddCell(cell);
            }

            // The header array is reused for the main contract row's values.
            s2[0] = "主契約";
            s2[1] = mitem.KindName;
            
            // For kind 5 the amount column shows 積立金に応ず instead of a figure.
            if (mitem.MainIndex == 5)
            {
                s2[2] = "積立金に応ず";
            }
            else
            {
                s2[2] = String.Format("{0}万円", mitem.Amant.ToString("#,0"));
                
            }
            // A renewable main contract shows its term in years and, in the renewal column, the
            // final end age. Otherwise the term column shows 終身 for 105 or the end age, and the
            // renewal column stays empty.
            if (mitem.Kousin == 1)
            {
                s2[3] = String.Format("{0}年間", (mainManNen - keiNen));
                s2[4] = String.Format("{0}歳まで", mainkoMan);
            }
            else
            {
                if (mainManNen == 105)
                {
                    s2[3] = "終身";
                }
                else
                {
                    s2[3] = String.Format("{0}歳まで", mainManNen);
                }
                s2[4] = "";

            }
            s2[5] = mitem.Biko;
            // The first column uses Mincho as a label and the rest use Gothic.
            for (int i = 0; i < 6; i++)
            {
                Font f;
                if (i == 0)
                {
                    f = fmi;
                }
                else
                {
                    f = fgo;
                }

                if (i == 1 || i == 2)
                {
                    // For kinds 2, 3, 14 and 15, the kind and amount cells become nested two-row
                    // tables of 25 units each, which together match the 50-unit row. The lower row
                    // holds the hospital daily amount.
                    if (mitem.MainIndex == 2 || mitem.MainIndex == 3 || mitem.MainIndex == 14 || mitem.MainIndex == 15)
                    {
                        string[] s22 = new string[2];
                        s22[0] = "(入院日額)";
                        if (mitem.Nyuin > 0)
                        {
                            s22[1] = mitem.Nyuin.ToString("#,0") + "円";
                        }
                        else
                        {
                            s22[1] = "";
                        }
                        PdfPTable table22 = new PdfPTable(1)
                        {
                            WidthPercentage = 100
                        };
                        PdfPCell cell22 = new PdfPCell(table22)
                        {
                            Padding = 0
                        };
                        for (int j = 0; j < 2; j++)
                        {
                            string str;
                            if (j == 0)
                            {
                                str = s2[i];
                            }
                            else
                            {
                                // For column 1 this picks the (入院日額) caption, and for column 2 the
                                // formatted daily amount, or an empty string when Nyuin is not
                                // positive.
                                str = s22[i - 1];
                            }

                            PdfPCell cell222 = new PdfPCell(new Phrase(str, f))
                            {
                                FixedHeight = NewF(25),
                                HorizontalAlignment = Element.ALIGN_RIGHT,
                                Border = 0
                            };

                            // The upper cell is bottom-aligned with 3 units of padding so the two
                            // lines sit close; the kind name is left-aligned while the amounts
                            // stay right-aligned.
                            if (j == 0)
                            {
                                cell222.PaddingBottom = 3;
                                cell222.VerticalAlignment = Element.ALIGN_BOTTOM;
                                if (i == 1)
                                {
                                    cell222.HorizontalAlignment = Element.ALIGN_LEFT;
                                }
                            }

                            table22.AddCell(cell222);
                        }
                        table2.AddCell(cell22);
                    }
                    else
                    {
                        PdfPCell cell = new PdfPCell(new Phrase(s2[i], f))
                        {
                            VerticalAlignment = Element.ALIGN_MIDDLE,
                            FixedHeight = NewF(50)
                        };

                        if (i == 2)
                        {
                            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                        }

                        table2.AddCell(cell);
                    }
                }
                else
                {
                    PdfPCell cell = new PdfPCell(new Phrase(s2[i], f))
                    {
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        FixedHeight = NewF(50)
                    };

                    // The label, term and renewal columns are centred; the kind name keeps the
                    // cell's default alignment.
                    if (i == 0 || i == 3 || i == 4)
                    {
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    }

                    if (i == 5)
                    {
                        cell.Colspan = 2;
                    }


                    table2.AddCell(cell);
                }
            }
            // Rider block: column 0 is one tall label cell, and columns 1 to 5 are nested
            // one-column tables with one 25-unit row per rider slot.
            for (int i = 0; i < 6; i++)
            {

                if (i == 0)
                {
                    // 175 units is the height of seven rider rows at 25 units each.
                    PdfPCell cell = new PdfPCell(new Phrase("主　な　特　約", fmi))
                    {
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        HorizontalAlignment = Element.ALIGN_CENTER,
                        FixedHeight = NewF(175)
                    };

                    table2.AddCell(cell);
                }

            
            
                else
                {
                    PdfPTable table22 = new PdfPTable(1)
                    {
                        WidthPercentage = 100
                    };
                    PdfPCell cell22 = new PdfPCell(table22)
                    {
                        Padding = 0
                    };

                    // The remarks column spans the last two columns, as in the header row.
                    if (i == 5)
                    {
                        cell22.Colspan = 2;
                    }

                    for (int j = 0; j < 7; j++)
                    {
                        int td = KindName.TokuIndex(splist[j].SpeKind);
                        int ss = Validation.GetSpeMankiAge(polNo, j, 0);
                        int s1 = Validation.GetSpeMankiAge(polNo, j, 1);
                        string str = "";
                        if (i == 1)
                        {
                            str = splist[j].SpeName;
                        }

                        // The amount appears only for a positive amount, with the prefix from
                        // SpeGak and the unit from SpeTan. For example, kind 2 and 5,000 give
                        // 日額5,000円.
                        if (i == 2 && splist[j].Amnt > 0)
                        {
                            str = String.Format("{0}{1}{2}", SpeGak(td), splist[j].Amnt.ToString("#,0"), SpeTan(td));
                        }

                        // The term column is left blank for kind indices of 100 and above. A
                        // renewable rider shows its term in years; otherwise it shows 終身 for 105
                        // or the end age.
                        if (i == 3 && td < 100)
                        {
                            if(splist[j].Kousin !=1)
                            {
                                if (ss == 105)
                                {
                                    str = "終身";
                                }
                                else
                                {
                                    str = String.Format("{0}歳まで", ss);
                                }
                            }
                            else
                            {
                                str = String.Format("{0}年間", (ss - keiNen));
                            }
                        }

                        // The renewal column shows the final end age only for renewable riders.
                        if (i == 4 && splist[j].Kousin == 1)
                        {
                            str = String.Format("{0}歳まで", s1);
                        }

                        if (i == 5)
                        {
                            str = splist[j].Biko;
                        }

                        PdfPCell cell222 = new PdfPCell(new Phrase(str, fgo))
                        {
                            VerticalAlignment = Element.ALIGN_MIDDLE,
                            FixedHeight = NewF(25),
                            Border = 0
                        };

                        if (i == 2)
                        {
                            cell222.HorizontalAlignment = Element.ALIGN_RIGHT;
                        }

                        if (i == 3 || i == 4)
                        {
                            cell222.HorizontalAlignment = Element.ALIGN_CENTER;
                        }

                        table22.AddCell(cell222);
                    }
                    table2.AddCell(cell22);
                }
            }

            // 下段
            string[] sbottom = new string[4];
            sbottom[0] = "契 約 時 保 険 料";
            string heno;
            // Harai 2 is shown as annual payment, 1 as half-yearly, and any other value as
            // monthly.
            if (MyDoc.PLists[polNo].Harai == 2)
            {
                heno = "年払";
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                heno = "半年払";
            }
            else
            {
                heno = "月払";
            }
            // The contract-time premium is the entry for age keiNen.
            double ppp = peysuii[0].Pei;
            sbottom[1] = heno + "　" + ppp.ToString("#,0") + "円";
            sbottom[2] = "払 済 年 齢";
            // Whole-life payment takes precedence over the renewable case when choosing the
            // paid-up text.
            if (sumiNen == 105)
            {
                sbottom[3] = "終身払";
            }
            else if (mitem.Kousin == 1)
            {
                sbottom[3] = "全期間";
            }
            else
            {
                sbottom[3] = String.Format("{0}歳", sumiNen);
            }

            for (int i = 0; i < 4; i++)
            {
                Font f;
                if (i % 2 == 1)
                {
                    f = fgo;
                }
                else
                {
                    f = fmi;
                }

                PdfPCell cell222 = new PdfPCell(new Phrase(sbottom[i], f))
                {
                    VerticalAlignment = Element.ALIGN_MIDDLE,
                    HorizontalAlignment = Element.ALIGN_CENTER,
                    FixedHeight = NewF(25)
                };

                // Spans of 2, 3, 1 and 1 fill the seven columns.
                if (i == 0)
                {
                    cell222.Colspan = 2;
                }

                if (i == 1)
                {
                    cell222.Colspan = 3;
                }

                table2.AddCell(cell222);

            }
            // Placed 5 units under the header table.
            table2.WriteSelectedRows(0, -1, x, y2 - table.TotalHeight - NewF(5), cb);

            //保険料推移表

            float yy2 = y2 - table.TotalHeight - NewF(5) - table2.TotalHeight - NewF(5);
            // Frame of the renewal-premium box, 100 units tall, just below the detail tables.
            cb.Rectangle(x, yy2 - NewF(100), width, NewF(100));
            cb.Stroke();
            int hizuu = 0;
            int hizuuHaba = 0;
            // hizuu is the number of renewals after the first term and hizuuHaba is the term
            // length. For example, contract age 30, a 10-year term and a final age of 80 give
            // ceil(50 / 10) - 1 = 4 renewals, at ages 40, 50, 60 and 70.
            if (mitem.Kousin == 1)
            {
                hizuu = (int)Math.Ceiling(((double)mainkoMan - (double)keiNen) / (mainManNen - keiNen)) - 1;
                hizuuHaba = mainManNen - keiNen;

            }
            else
            {
                // When the main contract is not renewable, the first renewable rider slot in order
                // decides the renewals, and later slots are ignored.
                for (int i = 0; i <= 6; i++)
                {
                    int spe = Validation.GetSpeMankiAge(polNo, i, 0);
                    int s1 = Validation.GetSpeMankiAge(polNo, i, 1);

                    if (splist[i].Kousin == 1)
                    {
                        hizuu = (int)Math.Ceiling(((double)s1 - (double)keiNen) / (spe - keiNen)) - 1;
                        hizuuHaba = spe - keiNen;
                        break;
                    }
                }
            }

            // With no renewals the box shows the main item's comment instead.
            if (hizuu > 0)
            {
                PdfPTable table3 = new PdfPTable(1)
                {
                    TotalWidth = NewF(150)
                };
                table3.DefaultCell.Border = 0;

                PdfPTable table4 = new PdfPTable(1)
                {
                    TotalWidth = NewF(150)
                };
                table4.DefaultCell.Border = 0;

                PdfPTable table5 = new PdfPTable(1)
                {
                    TotalWidth = NewF(150)
                };
                table5.DefaultCell.Border = 0;

                PdfPTable table6 = new PdfPTable(1)
                {
                    TotalWidth = NewF(150)
                };
                table6.DefaultCell.Border = 0;
                for (int i = 0; i < hizuu; i++)
                {
                    // Reads the premium at each renewal age; entry hizuuHaba * (i + 1) of peysuii
                    // is age keiNen + hizuuHaba * (i + 1).
                    double ppp1 = peysuii[hizuuHaba * (i + 1)].Pei;
                    string sss = String.Format("{0}歳時　約{1}円", (hizuuHaba * (i + 1) + keiNen), ppp1.ToString("#,0"));
                    // Entries are split into columns of four: the first column also carries the
                    // heading row, and entries from the sixteenth on are not placed in any table.
                    if (i < 4)
                    {
                        if (i == 0)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase("更新後の保険料(推定)", fgo))
                            {
                                Border = 0,
                                FixedHeight = NewF(20),
                                VerticalAlignment = Element.ALIGN_MIDDLE
                            };
                            table3.AddCell(cell);
                        }

                        PdfPCell cell222 = new PdfPCell(new Phrase(sss, fgo))
                        {
                            Border = 0,
                            FixedHeight = NewF(20),
                            VerticalAlignment = Element.ALIGN_MIDDLE
                        };
                        table3.AddCell(cell222);
                    }
                    else if (i < 8)
                    {
                        PdfPCell cell222 = new PdfPCell(new Phrase(sss, fgo))
                        {
                            Border = 0,
                            FixedHeight = NewF(20),
                            VerticalAlignment = Element.ALIGN_MIDDLE
                        };
                        table4.AddCell(cell222);
                    }
                    else if (i < 12)
                    {
                        PdfPCell cell222 = new PdfPCell(new Phrase(sss, fgo))
                        {
                            Border = 0,
                            FixedHeight = NewF(20),
                            VerticalAlignment = Element.ALIGN_MIDDLE
                        };
                        table5.AddCell(cell222);
                    }
                    else if (i < 16)
                    {
                        PdfPCell cell222 = new PdfPCell(new Phrase(sss, fgo))
                        {
                            Border = 0,
                            FixedHeight = NewF(20),
                            VerticalAlignment = Element.ALIGN_MIDDLE
                        };
                        table6.AddCell(cell222);
                    }
                }


                // Columns are 170 units apart. The first starts at the box top because of its
                // heading, and the others start 20 units lower so their entries line up with it.
                table3.WriteSelectedRows(0, -1, x + NewF(20), yy2, cb);
                table4.WriteSelectedRows(0, -1, x + NewF(190), yy2 - NewF(20), cb);
                table5.WriteSelectedRows(0, -1, x + NewF(360), yy2 - NewF(20), cb);
                table6.WriteSelectedRows(0, -1, x + NewF(530), yy2 - NewF(20), cb);
            }
            else
            {
                PdfPTable table7 = new PdfPTable(1)
                {
                    TotalWidth = NewF(640)
                };
                table7.DefaultCell.Border = 0;
                PdfPCell cell = new PdfPCell(new Phrase(mitem.Coment, fgo))
                {
                    Border = 0,
                    FixedHeight = NewF(80)
                };
                table7.AddCell(cell);
                // The comment table is 640 units wide with an 80-unit cell, inset 20 from the left
                // and 10 from the box top.
                table7.WriteSelectedRows(0, -1, x + NewF(20), yy2 - NewF(10), cb);
            }
        }

        /// <summary>
        /// Draws the premium chart in a 260-unit frame: a title band, a 200-unit vertical scale
        /// with five gridlines, a year tick per age, and one gradient bar per entry of peysuii.
        /// haba is the same per-year width as the coverage graph, so the bars for the ages up to 99
        /// span NewF(630).
        /// </summary>
        private void PeiGra(PdfContentByte cb, float x, float y3, float haba, float width)
        {
            cb.Rectangle(x, y3 - NewF(260), width, NewF(260));
            cb.Stroke();

            // Title band 200 units wide. The fill is set back to black right after it for the
            // strokes and text that follow.
            cb.Rectangle(x + NewF(284), y3 - NewF(30), NewF(200), NewF(25));
            cb.SetColorFill(new BaseColor(Color.GreenYellow));
            cb.Fill();
            cb.SetColorFill(new BaseColor(Color.Black));

            // The axis sits 59 units in from the left edge, and the baseline 235 below the frame
            // top.
            float x1 = x + NewF(59);
            float y1 = y3 - NewF(235);
            cb.MoveTo(x1, y1);
            cb.LineTo(x1, y1 + NewF(200));
            cb.Stroke();

            // The baseline is solid; the upper five gridlines are dashed.
            for (int i = 0; i < 6; i++)
            {
                if (i > 0)
                {
                    cb.SetLineDash(2, 0);
                }

                cb.MoveTo(x1, y1 + (NewF(40) * i));
                cb.LineTo(x1 + (haba * (100 - keiNen)), y1 + (NewF(40) * i));
                cb.Stroke();
            }
            // Turns dashing off so later strokes on the page are solid.
            cb.SetLineDash(0);

            // Marks each year boundary along the baseline, one tick per age column.
            for (int i = 0; i < 100 - keiNen; i++)
            {
                cb.MoveTo(x1 + (haba * (i + 1)), y1);
                cb.LineTo(x1 + (haba * (i + 1)), y1 + NewF(4));
                cb.Stroke();
            }

            cb.BeginText();
            cb.SetFontAndSize(MyFont.Gothic, 11);
            cb.ShowTextAligned(Element.ALIGN_CENTER, "保 険 料 の 推 移", x + NewF(385), y3 - NewF(24), 0);

            cb.SetFontAndSize(MyFont.Gothic, 9);
            string str;
            // Harai 0 is labelled monthly, 1 half-yearly, and any other value yearly.
            if (MyDoc.PLists[polNo].Harai == 0)
            {
                str = "月額(円)";
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                str = "半年額(円)";
            }
            else
            {
                str = "年額(円)";
            }
            cb.ShowTextAligned(Element.ALIGN_RIGHT, str, x1, y3 - NewF(20), 0);

            //計算
            double peyMax = 0;
            // Finds the highest premium to size the scale; the loop starts at 0, so an all-zero
            // list leaves the maximum at 0.
            foreach (PesuiItem pp in peysuii)
            {
                if (pp.Pei > peyMax)
                {
                    peyMax = pp.Pei;
                }
            }
            // One scale step is 1,000 per unit of peyDan, rounded up so the top line (peyDan *
            // 5000) covers the maximum. For example, a maximum of 12,300 gives peyDan 3, a top of
            // 15,000, and labels 3,000 to 15,000. The minimum of 1 keeps the divisor nonzero.
            double peyDan = Math.Ceiling(peyMax / 5000);
            if (peyDan < 1)
            {
                peyDan = 1;
            }

            //目盛
            for (int i = 1; i < 6; i++)
            {
                double ppp = peyDan * 1000 * i;
                cb.ShowTextAligned(Element.ALIGN_RIGHT, ppp.ToString("#,#"), x1 - NewF(4), y1 - NewF(4) + (NewF(40) * i), 0);
            }
            // The (歳) caption sits under the last year column.
            cb.ShowTextAligned(Element.ALIGN_CENTER, "(歳)", x1 + (haba * (100 - keiNen - 0.5f)), y1 - NewF(16), 0);
            for (int i = 0; i < 100 - keiNen; i++)
            {
                // Age labels are left out in the last four columns so they do not run into the (歳)
                // caption.
                if (i < 100 - keiNen - 4)
                {
                    // Labels every fifth column counted from the contract age. For example, a
                    // contract age of 32 gives labels 32, 37, 42 and so on.
                    if (Math.IEEERemainder(i, 5) == 0.0)
                    {
                        cb.ShowTextAligned(Element.ALIGN_CENTER, (i + keiNen).ToString(), x1 + (haba * (i + 0.5f)), y1 - NewF(16), 0);
                    }
                }

            }
            cb.EndText();

            // Bars are drawn at 0.9 fill opacity, which is reset to full after the loop.
            PdfGState gs = new PdfGState
            {
                FillOpacity = 0.9f
            };

            cb.SetGState(gs);
            for (int i = 0; i < peysuii.Count; i++)
            {
                // Bar height is the premium divided by the scale top, times 200. With a top of
                // 15,000, a premium of 7,500 gives 100 before NewF.
                float py1 = NewF((float)Math.Round(peysuii[i].Pei * 200.0 / (peyDan * 5000), 6, MidpointRounding.AwayFromZero));
                Rectangle rect = new Rectangle(x1 + (haba * i), y1, x1 + (haba * (i + 1)), y1 + py1);
                rect.BackgroundColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter,
                    rect.Left, rect.Bottom, rect.Right, rect.Bottom,
                    new BaseColor(Color.Green), new BaseColor(Color.LightGreen), false, false)));
                cb.Rectangle(rect);
            }
            PdfGState gs1 = new PdfGState
            {
                FillOpacity = 1.0f
            };
            cb.SetGState(gs1);
        }

        /// <summary>
        /// Sums the amounts that MainGraf stacks, so SyokenHosyoPdf can size the amount axis. The
        /// main contract is left out for kinds 3, 4 and 15; for those kinds the caller uses the
        /// main amount alone.
        /// </summary>
        private int TotalAmant()
        {
            int amnt = 0;
            int n;
            int s;

            // n is the number of graphed years for the main contract, used to pick the last year's
            // amount for kind 11.
            if (mitem.Kousin == 1)
            {
                n = mainkoMan - keiNen;
            }
            else
            {
                n = mainManNen - keiNen;
            }

            if (mitem.MainIndex != 3 && mitem.MainIndex != 4 && mitem.MainIndex != 15)
            {
                if (mitem.MainIndex == 13)
                {
                    // Kind 13 counts the product Amant * MainLep1, matching the flat height drawn
                    // in MainGraf.
                    amnt = amnt + (mitem.Amant * mitem.MainLep1);
                }
                else if (mitem.MainIndex == 12)
                {
                    // Kind 12 counts the amount at year offset 0.
                    amnt = amnt + GetMainAmant(0, polNo);
                }
                else if (mitem.MainIndex == 11)
                {
                    // Kind 11 counts the amount at the last graphed year, n - 1.
                    amnt = amnt + GetMainAmant(n - 1, polNo);
                }
                else
                {
                    amnt += mitem.Amant;
                }
            }

            for (int i = 0; i <= 6; i++)
            {
                int dte = splist[i].NenIndex;
                int case1 = Validation.IntManryo(splist[i].Manryo, dte, keiNen);
                int s1 = Validation.IntManryo(splist[i].Syuryo);
                // s is the rider's graphed span in years: up to its final end age when renewable,
                // otherwise to the end of one term.
                if (splist[i].Kousin == 1)
                {
                    s = s1 - keiNen;
                }
                else
                {
                    s = case1 - keiNen;
                }

                int ss = KindName.TokuIndex(splist[i].SpeKind);
                int ss1 = splist[i].Amnt;
                int ss2 = splist[i].SpeLep1;
                // Rider kinds 1 to 6 and those of 15 and above add nothing. Kind 14 adds Amnt *
                // SpeLep1, kind 13 the year-0 amount, kind 12 the amount at year s - 1, and every
                // other kind its face amount.
                if (ss != 1 && ss != 2 && ss != 3 && ss != 4 && ss != 5 && ss != 6 && ss < 15)
                {
                    if (ss == 14)
                    {
                        amnt = amnt + (ss1 * ss2);
                    }
                    else if (ss == 13)
                    {
                        amnt = amnt + GetSpeAmant(0, polNo, i);
                    }
                    else if (ss == 12)
                    {
                        amnt = amnt + GetSpeAmant(s - 1, polNo, i);
                    }
                    else
                    {
                        amnt = amnt + ss1;
                    }
                }
            }
            return amnt;
        }

        /// <summary>
        /// Unit suffix for a rider amount in the detail table: 円 for kinds 1 to 4, 6 and 17 to 20,
        /// and 万円 for every other kind.
        /// </summary>
        private string SpeTan(int ss)
        {
            string tan;
            if (ss == 1 || ss == 2 || ss == 3 || ss == 4 || ss == 6 || (ss >= 17 && ss <= 20))
            {
                tan = "円";
            }
            else
            {
                tan = "万円";
            }

            return tan;
        }

        /// <summary>
        /// Prefix for a rider amount: 日額 for kinds 1 to 4, 6 and 17 to 20, 年額 for 13 and 14, and
        /// nothing otherwise. SpeTan supplies the unit that follows the figure.
        /// </summary>
        private string SpeGak(int idx)
        {
            string str;
            if (idx >= 1 && idx <= 4)
            {
                str = "日額";
            }
            else if (idx == 6)
            {
                str = "日額";
            }
            else if (idx == 13 || idx == 14)
            {
                str = "年額";
            }
            else if (idx >= 17 && idx <= 20)
            {
                str = "日額";
            }
            else
            {
                str = "";
            }

            return str;
        }

        /// <summary>
        /// Main color for rider slot i in the graph, one per slot 0 to 6, with white for any other
        /// index.
        /// </summary>
        private BaseColor mCol(int i)
        {
            Color col;
            switch (i)
            {
                case 0:
                    col = Color.CornflowerBlue;
                    break;
                case 1:
                    col = Color.DarkGreen;
                    break;
                case 2:
                    col = Color.DarkCyan;
                    break;
                case 3:
                    col = Color.DarkOliveGreen;
                    break;
                case 4:
                    col = Color.SteelBlue;
                    break;
                case 5:
                    col = Color.SeaGreen;
                    break;
                case 6:
                    col = Color.DarkTurquoise;
                    break;
                default:
                    col = Color.White;
                    break;
            }

            return new BaseColor(col);
        }

        /// <summary>
        /// Lighter partner color for rider slot i, used as the far end of the gradient in the rider
        /// bars of kinds 13 and 14.
        /// </summary>
        private BaseColor mbCol(int i)
        {
            Color col;
            switch (i)
            {
                case 0:
                    col = Color.LightBlue;
                    break;
                case 1:
                    col = Color.LightGreen;
                    break;
                case 2:
                    col = Color.Cyan;
                    break;
                case 3:
                    col = Color.YellowGreen;
                    break;
                case 4:
                    col = Color.LightSteelBlue;
                    break;
                case 5:
                    col = Color.MediumSeaGreen;
                    break;
                case 6:
                    col = Color.PaleTurquoise;
                    break;
                default:
                    col = Color.White;
                    break;
            }

            return new BaseColor(col);
        }

        /// <summary>
        /// Scales a layout figure to page units by 0.742. For example, NewF(700) is 519.4 and
        /// NewF(25) is 18.55; every position and size on the page passes through it.
        /// </summary>
        private float NewF(float f)
        {
            return f * 0.742f;
        }
    }
}
