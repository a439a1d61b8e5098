/*
 * Draws a one-page policy summary onto a print page for the policy at index pNo: a coverage graph
 * over an age axis, a contract table, and a chart of premiums by age. SyokenHosyoPriDoc is the
 * entry point. It loads the ages, the main item, seven rider slots and a per-age premium list into
 * fields, then draws the title and the graph frame. It then calls YkoJiku, MainGraf, PolicyDiagrm
 * and PeiGra in that order, and each of these reads those fields rather than taking them as
 * parameters. Band heights scale against a maximum taken from TotalAmant or the main amount, and
 * horizontal positions give each year of age the same fixed width.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace VisualSeiho2
{
    /// <summary>
    /// 証券印刷 PrintDoucument
    /// </summary>
    class PrintDocC
    {
        /// <summary>
        /// Index of the policy being printed. SyokenHosyoPriDoc sets it, and the drawing methods
        /// and TotalAmant use it to look up policy, rider and premium data through MyDoc,
        /// Validation and PrintMath.
        /// </summary>
        private int polNo;
        /// <summary>
        /// Age at contract. Every age-to-position conversion subtracts it, so position 0 on both
        /// axes is this age and peysuii[k] holds the premium at age keiNen + k.
        /// </summary>
        private int keiNen;
        /// <summary>
        /// End age of the main contract term (mode 0 of GetMainMankiAge). The value 105 is treated
        /// as whole life: it is printed as 終身 and has no 満了 marker.
        /// </summary>
        private int mainManNen;
        /// <summary>
        /// Paid-up age from GetSumiAge. Below 105 it gets a 払済 marker and an age in the table; at
        /// 105 the graph and table show 終身払 instead.
        /// </summary>
        private int sumiNen;
        /// <summary>
        /// Final age of a renewing main contract (mode 1 of GetMainMankiAge). It is used whenever
        /// mitem.Kousin is 1, and mainManNen - keiNen then serves as the length of each renewal
        /// term.
        /// </summary>
        private int mainkoMan;

        /// <summary>
        /// Main contract item, replaced by MyDoc.Mitems[polNo] in SyokenHosyoPriDoc before any
        /// helper or TotalAmant reads it.
        /// </summary>
        private MainItem mitem = new MainItem();
        /// <summary>
        /// The seven rider slots of the policy. Every loop in this class walks indexes 0 to 6, and
        /// the slot number also picks the colours in mCol, mbCol, saCol and sbCol.
        /// </summary>
        private readonly List<SpeItem> splist = new List<SpeItem>();
        /// <summary>
        /// Combined main and rider premium for each age from keiNen up to 99, in age order, so an
        /// index counts years since contract.
        /// </summary>
        private readonly List<PesuiItem> peysuii = new List<PesuiItem>();
        // *--------------------------------------------
        /// <summary>
        /// SyokenHosyo PageDocument
        /// </summary>
        /// <param name="pNo"></param>
        /// <param name="e"></param>
        public void SyokenHosyoPriDoc(int pNo, PrintPageEventArgs e)
        {
            // Ages and items are stored in fields before any drawing because every helper called
            // below reads them from there.
            polNo = pNo;
            string hiName = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;
            keiNen = Validation.GetKeiAge(polNo);
            mainManNen = Validation.GetMainMankiAge(polNo, 0);
            sumiNen = Validation.GetSumiAge(polNo);
            mainkoMan = Validation.GetMainMankiAge(polNo, 1);
            mitem = MyDoc.Mitems[polNo];

            // Copies exactly seven rider slots, so SItems for this policy needs at least seven
            // entries.
            for (int i = 0; i <= 6; i++)
            {
                splist.Add(MyDoc.SLists[polNo].SItems[i]);
            }
            // One entry per age from contract age through 99. With keiNen 30 that is 70 entries,
            // and peysuii[10] is the premium at age 40. The premium for each age is the main
            // premium plus the rider premium from PrintMath.
            for (int i = keiNen; i < 100; i++)
            {
                PesuiItem item = new PesuiItem
                {
                    Pei = PrintMath.MainPei(i, polNo) + PrintMath.SpePei(i, polNo)
                };
                peysuii.Add(item);
            }

            // Page Title
            int x = 49;
            int y = 49;
            int wi = 719;
            int he = 32;
            // Title bar: a filled band 719 wide and 32 high at (49, 49). Every later section uses
            // the same x and a y shifted down from here.
            Rectangle rt = new Rectangle(x, y, wi, he);
            e.Graphics.FillRectangle(Brushes.Thistle, rt);
            Font fo = new Font("ＭＳ Ｐゴシック", 12, FontStyle.Regular);
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Near
            };
            // The policy number is shown one-based, so polNo 0 prints as 証券(1); the insured's name
            // comes from the Hitems entry that the policy's HiIndex points to.
            string stTi = string.Format("　証券({0})　　{1} 様　　　　　　　契　約　内　容",polNo+1, hiName);
            e.Graphics.DrawString(stTi, fo, Brushes.Black, rt, sf);

            Pen pen = new Pen(Color.Black, 0.5f);
            // y moves to 96, the top of the 310-high graph frame. This y is passed to every
            // helper, and each adds its own offsets to it.
            y += 47;
            he = 310;
            rt = new Rectangle(x, y, wi, he);
            e.Graphics.DrawRectangle(pen, rt);
            // Vertical amount axis at x + 59, running from y + 47 to y + 247. The graph's zero
            // line is y + 247, and 200 units of height equal the scale maximum.
            e.Graphics.DrawLine(pen, x + 59, y + 47, x + 59, y + 247);
            fo.Dispose(); // メモリを開放
            fo = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            // Far alignment right-aligns the unit caption and the tick values against the axis.
            sf.Alignment = StringAlignment.Far;
            stTi = "万円";
            rt = new Rectangle(x, y + 10, 59, 27);
            e.Graphics.DrawString(stTi, fo, Brushes.Black, rt, sf);

            int kiAmt;
            // Types 3, 4 and 15 (drawn as がん死亡 or 傷害死亡 in MainGraf) scale on the main amount
            // alone; all other types scale on TotalAmant, which also adds rider amounts. The scale
            // step is the amount / 500 rounded up, so 1,200 gives 3 and the axis tops out at
            // 1,500.
            if ((mitem.MainIndex == 3) || (mitem.MainIndex == 4) || (mitem.MainIndex == 15))
            {
                kiAmt = (int)Math.Ceiling(mitem.Amant / 500d);
            }
            else
            {
                kiAmt = (int)Math.Ceiling(TotalAmant() / 500d);
            }
            // The floor of 1 keeps the step positive for a zero or negative amount, so scelMax,
            // which MainGraf divides by, never becomes zero.
            if (kiAmt < 1)
            {
                kiAmt = 1;
            }

            // Six ticks run from the baseline (yp 247) up to yp 47, 40 units apart, labelled 0,
            // kiAmt*100, …, kiAmt*500. With kiAmt 3 the labels read 0, 300, …, 1,500.
            int yp = 247;
            for (int i = 0; i <= 5; i++)
            {
                e.Graphics.DrawLine(pen, x + 55, y + yp, x + 59, y + yp);
                stTi = string.Format("{0:#,0}", kiAmt * i * 100);
                // Each label box is 40 high and starts 18 above the tick, so with centred line
                // alignment the text's middle sits at yp + 2, level with its tick.
                rt = new Rectangle(x, y + yp - 18, 56, 40);
                e.Graphics.DrawString(stTi, fo, Brushes.Black, rt, sf);
                yp -= 40;
            }

            // Horizontal units per year of age. The 630 units from x + 71 cover ages keiNen to
            // 100, so keiNen 30 gives 9 per year and age 100 lands at x + 701.
            float haba = (float)Math.Round(630d / (100d - keiNen), 6, MidpointRounding.AwayFromZero);
            YkoJiku(e, x, y, haba);
            // scelMax is the amount drawn at the full 200-unit height; MainGraf turns an amount a
            // into a height of a / scelMax * 200.
            float scelMax = kiAmt * 500f;
            // The helpers fill separate regions: the age markers below the baseline, the coverage
            // bands above it, the contract table under the frame and the premium chart at the
            // bottom.
            MainGraf(e, x, y, haba, scelMax);
            PolicyDiagrm(e, x, y);
            PeiGra(e, x, y);
            fo.Dispose();
            sf.Dispose();
            pen.Dispose();
            e.HasMorePages = false; // 一枚
        }

        // ********************************************
        /// <summary>
        /// 契約横軸
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="haba"></param>
        private void YkoJiku(PrintPageEventArgs e, int x, int y, float haba)
        {
            // Rider paid-up age. It is used only when the main contract pays for life (sumiNen
            // 105), and then only if it is positive.
            int speSumi = Validation.GetSpeSumi(polNo);
            Font fo = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            using Pen pen = new Pen(Color.Black, 0.5f);
            float fX = x;
            float dY;
            // Type 5 gets a 20-unit band under the baseline (y + 247 to y + 267) for its 積立金 and
            // 終身保険 shapes. For that type dY pushes every age marker and label below the band;
            // other types keep dY = y.
            if (mitem.MainIndex == 5)
            {
                dY = y + 20;
                // At 105 (whole life) one green shape covers the whole axis. It rises from the
                // contract point to full band height at x + 690 and points at x + 700, and it is
                // labelled 積立金.
                if (mainManNen == 105)
                {
                    PointF pt1 = new PointF(fX + 71, dY + 247);
                    PointF pt2 = new PointF(fX + 690, y + 247);
                    PointF pt3 = new PointF(fX + 700, y + 257);
                    PointF pt4 = new PointF(fX + 690, dY + 247);
                    PointF[] points = { pt1, pt2, pt3, pt4 };
                    e.Graphics.FillPolygon(Brushes.LightGreen, points);
                    RectangleF rect = new RectangleF(fX + 361, y + 247, 50, 20);
                    string str = "積立金";
                    e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                }
                else
                {
                    // For a finite term, a green wedge rises from zero height at the contract
                    // point to the full band at the term end, and its label box starts halfway
                    // along. For example, keiNen 30, mainManNen 60 and haba 9 give a wedge 270
                    // units long.
                    int nhaba = mainManNen - keiNen;
                    PointF pt1 = new PointF(fX + 71, dY + 247);
                    PointF pt2 = new PointF(fX + 71 + haba * nhaba, y + 247);
                    PointF pt3 = new PointF(fX + 71 + haba * nhaba, dY + 247);
                    PointF[] points = { pt1, pt2, pt3 };
                    e.Graphics.FillPolygon(Brushes.LightGreen, points);
                    RectangleF rect = new RectangleF(fX + 71 + (float)Math.Round(haba * nhaba * 0.5, 6, MidpointRounding.AwayFromZero), y + 247, 50, 20);
                    string str = "積立金";
                    e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                    // A red arrow starts 4 units past the wedge and runs to x + 700. Its 70-wide
                    // white 終身保険 label is centred between the wedge end and x + 690.
                    pt1 = new PointF(fX + 71 + haba * nhaba + 4, y + 247);
                    pt2 = new PointF(fX + 690, y + 247);
                    pt3 = new PointF(fX + 700, y + 257);
                    PointF pt4 = new PointF(fX + 690, dY + 247);
                    PointF pt5 = new PointF(fX + 71 + haba * nhaba + 4, dY + 247);
                    PointF[] points2 = { pt1, pt2, pt3, pt4, pt5 };
                    e.Graphics.FillPolygon(Brushes.Red, points2);
                    rect = new RectangleF(fX + 71 + haba * nhaba + ((690 - (71 + haba * nhaba)) / 2) - 35, y + 247, 70, 20);
                    str = "終身保険";
                    e.Graphics.DrawString(str, fo, Brushes.White, rect, sf);
                }
            }
            else
            {
                // Do - else
                dY = y;
            }
            // Contract marker: an 8-wide upward triangle at x + 71, with 契約 and the contract age
            // stacked below it. Every later marker uses the same shape and the same label offsets
            // (258 and 274 below dY).
            PointF pnt = new PointF(fX + 71, dY + 247);
            PointF ptt2 = new PointF(fX + 67, dY + 254);
            PointF ptt3 = new PointF(fX + 75, dY + 254);
            PointF[] points3 = { pnt, ptt2, ptt3 };
            e.Graphics.FillPolygon(Brushes.Black, points3);
            sf.Alignment = StringAlignment.Center;
            // 契約
            string str_1 = "契約";
            RectangleF recta = new RectangleF(fX + 51, dY + 258, 40, 12);
            e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
            // 年齢
            str_1 = keiNen.ToString() + "歳";
            recta = new RectangleF(fX + 51, dY + 274, 40, 12);
            e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);

            int koi;
            float fKou;
            // A renewing main contract gets a mark at each renewal plus one at its final age.
            // Otherwise the term end is marked, followed by the renewal marks of the first
            // renewing rider.
            if (mitem.Kousin == 1)
            {
                // Integer division gives the number of whole terms up to the final age. For
                // example, keiNen 30, term end 40 and final age 80 give 50 / 10 = 5. The term
                // length mainManNen - keiNen must not be zero here.
                koi = (int)Math.Floor(Convert.ToDouble((mainkoMan - keiNen) / (mainManNen - keiNen)));
                for (int i2 = 1; i2 <= koi; i2++)
                {
                    fKou = fX + 71 + haba * (mainManNen - keiNen) * i2;
                    // A renewal mark is skipped when it lies 25 units or less before the final
                    // marker, or when one term is 25 units or less wide, so labels never overlap.
                    // In the example above with haba 9, the fifth mark coincides with age 80 and
                    // is skipped, leaving marks at 40, 50, 60 and 70.
                    if ((fX + 71 + haba * (mainkoMan - keiNen) - fKou > 25) && (haba * (mainManNen - keiNen) > 25))
                    {
                        PointF pt1 = new PointF(fKou, dY + 247);
                        ptt2 = new PointF(fKou - 4, dY + 254);
                        ptt3 = new PointF(fKou + 4, dY + 254);
                        PointF[] points5 = { pt1, ptt2, ptt3 };
                        e.Graphics.FillPolygon(Brushes.Black, points5);
                        // 更新
                        str_1 = "更新";
                        recta = new RectangleF(fKou - 20, dY + 258, 40, 12);
                        e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                        // The label age is the contract age plus whole terms, for example 30 + 10
                        // * 2 = 50.
                        str_1 = string.Format("{0}歳", keiNen + (mainManNen - keiNen) * i2);
                        recta = new RectangleF(fKou - 20, dY + 274, 40, 12);
                        e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                    }
                }
                // The final 満了 marker at mainkoMan is drawn regardless of spacing.
                fKou = fX + 71 + haba * (mainkoMan - keiNen);
                pnt = new PointF(fKou, dY + 247);
                ptt2 = new PointF(fKou - 4, dY + 254);
                ptt3 = new PointF(fKou + 4, dY + 254);
                PointF[] points6 = { pnt, ptt2, ptt3 };
                e.Graphics.FillPolygon(Brushes.Black, points6);
                // 満了
                str_1 = "満了";
                recta = new RectangleF(fKou - 20, dY + 258, 40, 12);
                e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                str_1 = mainkoMan.ToString() + "歳";
                recta = new RectangleF(fKou - 20, dY + 274, 40, 12);
                e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
            }
            else
            {
                // 満期
                if (mainManNen < 105)
                {
                    // Placed like the renewal marks, at haba times the years from contract to the
                    // term end.
                    fKou = fX + 71 + haba * (mainManNen - keiNen);
                    pnt = new PointF(fKou, dY + 247);
                    ptt2 = new PointF(fKou - 4, dY + 254);
                    ptt3 = new PointF(fKou + 4, dY + 254);
                    PointF[] points4 = { pnt, ptt2, ptt3 };
                    e.Graphics.FillPolygon(Brushes.Black, points4);
                    str_1 = "満了";
                    recta = new RectangleF(fKou - 20, dY + 258, 40, 12);
                    e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                    str_1 = mainManNen.ToString() + "歳";
                    recta = new RectangleF(fKou - 20, dY + 274, 40, 12);
                    e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                }

                // 特約
                for (int i = 0; i <= 6; i++)
                {
                    // Only the first slot with Kousin 1 gets renewal marks, because of the break
                    // after it; slots without renewal are passed over.
                    if (splist[i].Kousin == 1)
                    {
                        int nNen = splist[i].NenIndex;
                        // The rider's term end and final renewal age come from
                        // Validation.IntManryo. As with the main contract, the term length manNen
                        // - keiNen must be non-zero for the division below.
                        int manNen = Validation.IntManryo(splist[i].Manryo, nNen, keiNen);
                        int koiNen = Validation.IntManryo(splist[i].Syuryo);
                        int nkoi = (int)Math.Floor(Convert.ToDouble((koiNen - keiNen) / (manNen - keiNen)));
                        for (int i2 = 1; i2 <= nkoi; i2++)
                        {
                            fKou = fX + 71 + haba * (manNen - keiNen) * i2;
                            if ((fX + 71 + haba * (koiNen - keiNen) - fKou > 25) && (haba * (manNen - keiNen) > 25))
                            {
                                PointF pt1 = new PointF(fKou, dY + 247);
                                ptt2 = new PointF(fKou - 4, dY + 254);
                                ptt3 = new PointF(fKou + 4, dY + 254);
                                PointF[] points5 = { pt1, ptt2, ptt3 };
                                e.Graphics.FillPolygon(Brushes.Black, points5);
                                // 更新
                                str_1 = "更新";
                                recta = new RectangleF(fKou - 20, dY + 258, 40, 12);
                                e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                                str_1 = string.Format("{0}歳", keiNen + (manNen - keiNen) * i2);
                                recta = new RectangleF(fKou - 20, dY + 274, 40, 12);
                                e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                            }
                        }
                        break;
                    }
                }
            }

            // 払済り
            if (sumiNen < 105)
            {
                // The paid-up marker is drawn only if it falls more than 25 units before the
                // mainManNen position, so it never crowds that marker. With haba 9 that needs at
                // least three years between the two ages.
                fKou = fX + 71 + haba * (sumiNen - keiNen);
                if (fX + 71 + haba * (mainManNen - keiNen) - fKou > 25)
                {
                    pnt = new PointF(fKou, dY + 247);
                    ptt2 = new PointF(fKou - 4, dY + 254);
                    ptt3 = new PointF(fKou + 4, dY + 254);
                    PointF[] points4 = { pnt, ptt2, ptt3 };
                    e.Graphics.FillPolygon(Brushes.Black, points4);
                    str_1 = "払済";
                    recta = new RectangleF(fKou - 20, dY + 258, 40, 12);
                    e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                    str_1 = sumiNen.ToString() + "歳";
                    recta = new RectangleF(fKou - 20, dY + 274, 40, 12);
                    e.Graphics.DrawString(str_1, fo, Brushes.Black, recta, sf);
                }
            }
            else
            {
                // 終身払の下線枠
                PointF pt1 = new PointF(fX + 650, dY + 264);
                // Whole-life payment: instead of an age marker, a notched arrow outline spans x +
                // 650 to x + 690, with 終身払 written to its left.
                PointF pt2 = new PointF(fX + 680, dY + 264);
                PointF pt3 = new PointF(fX + 690, dY + 270);
                PointF pt4 = new PointF(fX + 680, dY + 276);
                PointF pt5 = new PointF(fX + 650, dY + 276);
                PointF pt6 = new PointF(fX + 660, dY + 270);
                PointF[] points = { pt1, pt2, pt3, pt4, pt5, pt6 };
                e.Graphics.DrawPolygon(pen, points);
                string str = "終身払";
                recta = new RectangleF(fX + 600, dY + 264, 50, 12);
                e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                // 特約
                if (speSumi > 0)
                {
                    // A positive rider paid-up age adds a 特約 marker with that age, placed like the
                    // other markers.
                    fKou = fX + 71 + haba * (speSumi - keiNen);
                    pnt = new PointF(fKou, dY + 247);
                    ptt2 = new PointF(fKou - 4, dY + 254);
                    ptt3 = new PointF(fKou + 4, dY + 254);
                    PointF[] points2 = { pnt, ptt2, ptt3 };
                    e.Graphics.FillPolygon(Brushes.Black, points2);
                    str = "特約";
                    recta = new RectangleF(fKou - 20, dY + 258, 40, 12);
                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                    str = speSumi.ToString() + "歳";
                    recta = new RectangleF(fKou - 20, dY + 274, 40, 12);
                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                }
            }
            fo.Dispose(); // メモリを開放
            sf.Dispose();
        }

        // ********************************************
        /// <summary>
        /// 主契約リテラ部
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="haba"></param>
        /// <param name="scelMax"></param>
        private void MainGraf(PrintPageEventArgs e, float x, float y, float haba, float scelMax)
        {
            // Fonts, format and pen are scoped with using, so they are released however the
            // drawing leaves the block.
            using (Font fo = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular))
            {
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    using (Pen pen = new Pen(Color.IndianRed, 0.5f))
                    {
                        // peiY ends up as the main band's height and becomes the base for stacking
                        // riders. yGen90 is half of it for the arrow types and otherwise stays 0.
                        // kouinYoko tracks the x offset of renewal blocks.
                        float peiY = 0;
                        float yGen90 = 0;
                        float kouinYoko = 0f;

                        // With no main amount, nothing is drawn for the main contract and peiY
                        // stays 0, so riders start on the baseline.
                        if (mitem.Amant > 0)
                        {
                            int kaiManNen;
                            // kaiManNen sets how far the year-by-year types (10, 12, 13) draw: to
                            // the renewal end when the contract renews, otherwise to the term end.
                            if (mitem.Kousin == 1)
                            {
                                kaiManNen = mainkoMan;
                            }
                            else
                            {
                                kaiManNen = mainManNen;
                            }

                            // Types up to 4 draw an arrow across the whole axis: a band 2 * yGen90
                            // high from x + 71 whose right end narrows to a point at x + 700, at
                            // mid-height. For example, an amount of 600 with scelMax 1,500 gives
                            // yGen90 40, a band 80 high and shoulders at x + 660.
                            if (mitem.MainIndex <= 4)
                            {
                                yGen90 = (float)Math.Round((mitem.Amant / scelMax) * 100d, 6, MidpointRounding.AwayFromZero);
                                peiY = yGen90 * 2;
                                PointF pt1 = new PointF(x + 71, y + 247 - peiY);
                                PointF pt2 = new PointF(x + 700 - yGen90, y + 247 - peiY);
                                PointF pt3 = new PointF(x + 700, y + 247 - yGen90);
                                PointF pt4 = new PointF(x + 700 - yGen90, y + 247);
                                PointF pt5 = new PointF(x + 71, y + 247);
                                PointF[] points = { pt1, pt2, pt3, pt4, pt5 };

                                string str = mitem.KindName;
                                // The label box sits 200 units in from the band start, centred on
                                // the band's middle line.
                                RectangleF recta = new RectangleF(x + 71 + 200, y + 247 - yGen90 - 10, 135, 20);
                                if (mitem.MainIndex == 3)
                                {
                                    e.Graphics.FillPolygon(Brushes.DarkKhaki, points);
                                    str = "がん死亡";
                                }
                                else if (mitem.MainIndex == 4)
                                {
                                    e.Graphics.FillPolygon(Brushes.SkyBlue, points);
                                    str = "傷害死亡";
                                }
                                else
                                {
                                    e.Graphics.FillPolygon(Brushes.IndianRed, points);
                                    str = mitem.KindName;
                                }
                                // Labels need at least 12 units of band height to fit the 9-point
                                // text, so thinner bands stay unlabelled; every band below uses
                                // the same threshold.
                                if (peiY >= 12f)
                                {
                                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                }
                            }
                            else if (mitem.MainIndex == 10)
                            {
                                // 倍額
                                for (int i = 0; i < kaiManNen - keiNen; i++)
                                {
                                    // Type 10 draws one haba-wide bar per year from GetMainAmant.
                                    // Years inside the term are solid, and years past mainManNen,
                                    // up to the renewal end, use a 50% hatch.
                                    float fkei = (float)Math.Round(PrintMath.GetMainAmant(i, polNo) / scelMax * 200d, 6, MidpointRounding.AwayFromZero);
                                    if (fkei > 0)
                                    {
                                        if ((i + keiNen) < mainManNen)
                                        {
                                            RectangleF rect = new RectangleF(x + 71 + haba * i, y + 247 - fkei, haba, fkei);
                                            e.Graphics.FillRectangle(Brushes.IndianRed, rect);
                                        }
                                        else
                                        {
                                            HatchBrush hatchBru = new HatchBrush(HatchStyle.Percent50, Color.IndianRed, Color.White);
                                            RectangleF rect = new RectangleF(x + 71 + haba * i, y + 247 - fkei, haba, fkei);
                                            e.Graphics.FillRectangle(hatchBru, rect);
                                            hatchBru.Dispose();
                                        }
                                    }
                                }
                                // The label height comes from mitem.Amant rather than from the
                                // yearly bars, and the label box spans only the contract term.
                                peiY = (float)Math.Round((mitem.Amant / scelMax) * 200d, 6, MidpointRounding.AwayFromZero);
                                if (peiY >= 12f)
                                {
                                    string str = mitem.KindName;
                                    RectangleF recta = new RectangleF(x + 71 + 4, y + 247 - peiY, haba * (mainManNen - keiNen), peiY);
                                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                }
                            }
                            else if (mitem.MainIndex == 11)
                            {
                                // Type 11 draws yearly bars only within the term. After the loop,
                                // douGai keeps the last year's amount, and that sets the label
                                // height; a zero-year term leaves it 0 and draws no label.
                                int douGai = 0;
                                for (int i = 0; i < mainManNen - keiNen; i++)
                                {
                                    douGai = PrintMath.GetMainAmant(i, polNo);
                                    float fkei = (float)Math.Round(douGai / scelMax * 200d, 6, MidpointRounding.AwayFromZero);
                                    if (fkei > 0f)
                                    {
                                        RectangleF rect = new RectangleF(x + 71 + haba * i, y + 247 - fkei, haba, fkei);
                                        e.Graphics.FillRectangle(Brushes.IndianRed, rect);
                                    }
                                }
                                peiY = (float)Math.Round(douGai / scelMax * 200d, 6, MidpointRounding.AwayFromZero);
                                if (peiY >= 12f)
                                {
                                    RectangleF recta = new RectangleF(x + 71 + 4, y + 247 - peiY, haba * (mainManNen - keiNen), peiY);
                                    string str = mitem.KindName;
                                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                }
                            }
                            else if (mitem.MainIndex == 12)
                            {
                                // 倍額原
                                int douGen = 0;
                                // Type 12 draws yearly bars with a horizontal gradient, darker
                                // within the term and lighter after it. douGen keeps the first
                                // year's amount, which sets the label height.
                                for (int i = 0; i < kaiManNen - keiNen; i++)
                                {
                                    int kiAmt = PrintMath.GetMainAmant(i, polNo);
                                    if (i == 0)
                                    {
                                        douGen = kiAmt;
                                    }
                                    float fkei = (float)Math.Round(kiAmt * 200d / scelMax, 6, MidpointRounding.AwayFromZero);
                                    if (fkei > 0f)
                                    {
                                        RectangleF rect = new RectangleF(x + 71 + haba * i, y + 247 - fkei, haba, fkei);
                                        Brush bru;
                                        if ((i + keiNen) < mainManNen)
                                        {
                                            bru = new LinearGradientBrush(rect, Color.IndianRed, Color.LightCoral, LinearGradientMode.Horizontal);
                                        }
                                        else
                                        {
                                            bru = new LinearGradientBrush(rect, Color.LightSalmon, Color.MistyRose, LinearGradientMode.Horizontal);
                                        }
                                        e.Graphics.FillRectangle(bru, rect);
                                        bru.Dispose();
                                    }
                                }
                                peiY = (float)Math.Round(douGen * 200d / scelMax, 6, MidpointRounding.AwayFromZero);
                                if (peiY >= 12f)
                                {
                                    RectangleF rect = new RectangleF(x + 71 + 4, y + 247 - peiY, haba * (mainManNen - keiNen), peiY);
                                    string str = mitem.KindName;
                                    e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                                }
                            }
                            else if (mitem.MainIndex == 13)
                            {
                                // 倍額年原
                                peiY = (float)Math.Round(mitem.Amant * mitem.MainLep1 * 200d / scelMax, 6, MidpointRounding.AwayFromZero);
                                // Type 13 is a flat band Amant * MainLep1 high, scaled; for
                                // example, 100 * 3 with scelMax 1,500 gives 40 units. It is drawn
                                // as one gradient rectangle per year so the colour can switch at
                                // the term end.
                                for (int i = 0; i < kaiManNen - keiNen; i++)
                                {
                                    RectangleF rect = new RectangleF(x + 71 + haba * i, y + 247 - peiY, haba, peiY);
                                    Brush bru;
                                    if ((i + keiNen) < mainManNen)
                                    {
                                        bru = new LinearGradientBrush(rect, Color.IndianRed, Color.LightCoral, LinearGradientMode.Horizontal);
                                    }
                                    else
                                    {
                                        bru = new LinearGradientBrush(rect, Color.LightSalmon, Color.MistyRose, LinearGradientMode.Horizontal);
                                    }
                                    e.Graphics.FillRectangle(bru, rect);
                                    bru.Dispose();
                                }

                                RectangleF recta = new RectangleF(x + 71 + 4, y + 247 - peiY, haba * (kaiManNen - keiNen), peiY);
                                string str = mitem.KindName;
                                if (peiY >= 12f)
                                {
                                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                }
                            }
                            else
                            {
                                // 通常
                                peiY = (float)Math.Round((mitem.Amant / scelMax) * 200d, 6, MidpointRounding.AwayFromZero);
                                // Other types draw one solid rectangle over the term: type 15 in
                                // khaki with the がん死亡 label, the rest in red with the kind name.
                                // The hatch brush and pen colour chosen here are used for the
                                // renewal blocks below.
                                RectangleF recta = new RectangleF(x + 71, y + 247 - peiY, haba * (mainManNen - keiNen), peiY);
                                string str;
                                HatchBrush hachBru;
                                if (mitem.MainIndex == 15)
                                {
                                    str = "がん死亡";
                                    e.Graphics.FillRectangle(Brushes.DarkKhaki, recta);
                                    hachBru = new HatchBrush(HatchStyle.DottedDiamond, Color.DarkKhaki, Color.White);
                                    pen.Color = Color.Khaki;
                                }
                                else
                                {
                                    str = mitem.KindName;
                                    e.Graphics.FillRectangle(Brushes.IndianRed, recta);
                                    hachBru = new HatchBrush(HatchStyle.DottedDiamond, Color.IndianRed, Color.White);
                                    pen.Color = Color.DarkSalmon;
                                }
                                if (peiY >= 12f)
                                {
                                    e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                }

                                // 更新
                                if (mitem.Kousin == 1)
                                {
                                    // When the contract renews, each later term is drawn as a
                                    // hatched, outlined block of the same height. The rectangle is
                                    // shrunk by one unit and moved half a unit so the outline
                                    // stays inside the band.
                                    pen.Width = 1;
                                    recta.Y = recta.Y + (float)0.5;
                                    recta.Width = recta.Width - 1;
                                    recta.Height = recta.Height - 1;
                                    // koi counts whole terms up to the final age. The loop draws
                                    // blocks for terms 2 through koi, then one last block from the
                                    // end of term koi to mainkoMan. For example, keiNen 30, term
                                    // 10, final age 85 and haba 9 give koi 5, blocks starting at
                                    // 90, 180, 270 and 360, and a last block at 450 with width 495
                                    // - 450 - 1 = 44.
                                    int koi = (int)Math.Floor((double)(mainkoMan - keiNen) / (mainManNen - keiNen));
                                    for (int i = 1; i < koi; i++)
                                    {
                                        kouinYoko = i * (mainManNen - keiNen) * haba;
                                        recta.X = x + 71 + kouinYoko + (float)0.5;
                                        e.Graphics.FillRectangle(hachBru, recta);
                                        e.Graphics.DrawRectangle(pen, recta.X, recta.Y, recta.Width, recta.Height);
                                    }
                                    kouinYoko += (mainManNen - keiNen) * haba;
                                    recta.X = x + 71 + kouinYoko + (float)0.5;
                                    recta.Width = ((mainkoMan - keiNen) * haba) - kouinYoko - 1;
                                    e.Graphics.FillRectangle(hachBru, recta);
                                    e.Graphics.DrawRectangle(pen, recta.X, recta.Y, recta.Width, recta.Height);
                                }
                                hachBru.Dispose();
                            }
                        }

                        // 特約
                        float fkous = peiY;
                        // Riders stack. fkous starts at the main band's height, and each rider's
                        // yGen is added after it is drawn, so every rider sits on top of the ones
                        // drawn before it.
                        kouinYoko = 0;
                        for (int i = 0; i <= 6; i++)
                        {
                            // yGen is reset for each slot. A slot with no amount, or with a
                            // tokuIdx that none of the branches below handle (such as 1 to 6, or
                            // 15 and above), adds no height.
                            float yGen = 0;
                            float yGen90w = 0f;
                            float hiritu = 0f;
                            int tokuAmt = splist[i].Amnt;
                            int shouritu = splist[i].SpeLep1;
                            double dokuLepHi = splist[i].SpeLep2;
                            double saiBaLepHi = splist[i].SpeLep3;
                            int daYenLepHi = splist[i].SpeLep4;
                            if (tokuAmt > 0)
                            {
                                // tokuIdx from KindName.TokuIndex selects the drawing style.
                                // koiNen is the rider's final renewal age when it renews,
                                // otherwise its term end.
                                int tokuIdx = KindName.TokuIndex(splist[i].SpeKind);
                                int nNen = splist[i].NenIndex;
                                int manNen = Validation.IntManryo(splist[i].Manryo, nNen, keiNen);
                                int syuNen = Validation.IntManryo(splist[i].Syuryo);
                                int koiNen;
                                // solBru, in the slot's main colour, is used for the solid fills.
                                // Types 13 and 14 below use gradient brushes and are checked
                                // outside this block.
                                using (SolidBrush solBru = new SolidBrush(mCol(i)))
                                {
                                    if (splist[i].Kousin == 1)
                                    {
                                        koiNen = syuNen;
                                    }
                                    else
                                    {
                                        koiNen = manNen;
                                    }
                                    // Type 0 repeats the main arrow shape on top of the stack. Its
                                    // arrowhead depth reuses the main's yGen90 when there is one,
                                    // so its shoulders sit at the same x as the main arrow's;
                                    // otherwise it uses its own half-height.
                                    if (tokuIdx == 0)
                                    {
                                        hiritu = (float)Math.Round((tokuAmt / scelMax) * 100d, 6, MidpointRounding.AwayFromZero);
                                        yGen = hiritu * 2;
                                        PointF pt1 = new PointF(x + 71, (y + 247) - fkous - yGen);
                                        if (yGen90 > 0)
                                        {
                                            yGen90w = yGen90;
                                        }
                                        else
                                        {
                                            yGen90w = hiritu;
                                        }
                                        PointF pt2 = new PointF(x + 700 - yGen90w, y + 247 - fkous - yGen);
                                        PointF pt3 = new PointF(x + 700, y + 247 - fkous - hiritu);
                                        PointF pt4 = new PointF(x + 700 - yGen90w, y + 247 - fkous);
                                        PointF pt5 = new PointF(x + 71, y + 247 - fkous);
                                        PointF[] points = { pt1, pt2, pt3, pt4, pt5 };
                                        e.Graphics.FillPolygon(solBru, points);
                                        string str = splist[i].SpeName;
                                        RectangleF recta = new RectangleF(x + 71 + 200, y + 247 - fkous - hiritu - 10, 135, 20);
                                        if (yGen >= 12f)
                                        {
                                            e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                        }
                                    }
                                    // Types 7 to 10 draw a solid rectangle over the rider's term.
                                    // When renewing, hatched blocks follow it, computed the same
                                    // way as for the main contract but from manNen and koiNen, and
                                    // outlined in the slot's mbCol.
                                    if ((tokuIdx >= 7) && (tokuIdx <= 10))
                                    {
                                        yGen = (float)Math.Round((tokuAmt / scelMax) * 200d, 6, MidpointRounding.AwayFromZero);
                                        RectangleF rect = new RectangleF(x + 71, y + 247 - fkous - yGen, haba * (manNen - keiNen), yGen);
                                        e.Graphics.FillRectangle(solBru, rect);
                                        pen.Color = mbCol(i);
                                        string str = splist[i].SpeName;
                                        if (yGen >= 12f)
                                        {
                                            e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                                        }

                                        if (splist[i].Kousin == 1)
                                        {
                                            pen.Width = 1;
                                            rect.Y = rect.Y + (float)0.5;
                                            rect.Width = rect.Width - 1;
                                            rect.Height = rect.Height - 1;
                                            int koi = (int)Math.Floor((double)(koiNen - keiNen) / (manNen - keiNen));
                                            HatchBrush hachBru = new HatchBrush(HatchStyle.DottedDiamond, mCol(i), Color.White);
                                            kouinYoko = 0;
                                            for (int i2 = 1; i2 < koi; i2++)
                                            {
                                                kouinYoko = i2 * (manNen - keiNen) * haba;
                                                rect.X = x + 71 + kouinYoko + (float)0.5;
                                                e.Graphics.FillRectangle(hachBru, rect);
                                                e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                                            }
                                            kouinYoko += (manNen - keiNen) * haba;
                                            rect.X = x + 71 + kouinYoko + (float)0.5;
                                            rect.Width = ((koiNen - keiNen) * haba) - kouinYoko - 1;
                                            e.Graphics.FillRectangle(hachBru, rect);
                                            e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                                            hachBru.Dispose();
                                        }
                                    }
                                    // Type 11 draws yearly bars from GetSpeAmant up to koiNen,
                                    // solid within the term and 50% hatched after it. The label
                                    // height uses the rider amount tokuAmt.
                                    if (tokuIdx == 11)
                                    {
                                        // 通年倍額
                                        float tsuuDou;
                                        for (int tNen = 0; tNen < koiNen - keiNen; tNen++)
                                        {
                                            tsuuDou = (float)Math.Round(PrintMath.GetSpeAmant(tNen, polNo, i) / scelMax * 200f, 6, MidpointRounding.AwayFromZero);
                                            if (tsuuDou > 0f)
                                            {
                                                if (tNen < manNen - keiNen)
                                                {
                                                    RectangleF rect = new RectangleF(x + 71 + haba * tNen, y + 247 - fkous - tsuuDou, haba, tsuuDou);
                                                    e.Graphics.FillRectangle(solBru, rect);
                                                }
                                                else
                                                {
                                                    HatchBrush hachBru = new HatchBrush(HatchStyle.Percent50, mCol(i), Color.White);
                                                    RectangleF rect = new RectangleF(x + 71 + haba * tNen, y + 247 - fkous - tsuuDou, haba, tsuuDou);
                                                    e.Graphics.FillRectangle(hachBru, rect);
                                                    hachBru.Dispose();
                                                }
                                            }
                                        }
                                        yGen = (float)Math.Round((tokuAmt / scelMax) * 200d, 6, MidpointRounding.AwayFromZero);
                                        if (yGen >= 12f)
                                        {
                                            RectangleF rect = new RectangleF(x + 71 + 4, y + 247 - fkous - yGen, haba * (manNen - keiNen), yGen);
                                            string str = splist[i].SpeName;
                                            e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                                        }
                                    }
                                    // Type 12 draws yearly bars within the term only. tNen holds
                                    // the last year's amount after the loop, and that sets the
                                    // label height.
                                    if (tokuIdx == 12)
                                    {
                                        // 通年
                                        int tNen = 0;
                                        for (int i2 = 0; i2 < manNen - keiNen; i2++)
                                        {
                                            tNen = PrintMath.GetSpeAmant(i2, polNo, i);
                                            float tsuuNen = (float)Math.Round(tNen / scelMax * 200d, 6, MidpointRounding.AwayFromZero);
                                            if (tsuuNen > 0f)
                                            {
                                                RectangleF rect = new RectangleF(x + 71 + haba * i2, y + 247 - fkous - tsuuNen, haba, tsuuNen);
                                                e.Graphics.FillRectangle(solBru, rect);
                                            }
                                        }
                                        yGen = (float)Math.Round((tNen / scelMax) * 200d, 6, MidpointRounding.AwayFromZero);
                                        if (yGen >= 12f)
                                        {
                                            RectangleF rect = new RectangleF(x + 71 + 4, y + 247 - fkous - yGen, haba * (manNen - keiNen), yGen);
                                            string str = splist[i].SpeName;
                                            e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                                        }
                                    }
                                }
                                // Type 13 draws yearly gradient bars up to koiNen, using the
                                // slot's mCol/mbCol pair within the term and the lighter
                                // saCol/sbCol pair after it. The first year's amount sets the
                                // label height.
                                if (tokuIdx == 13)
                                {
                                    // 通倍原
                                    int douGen = 0;
                                    for (int i2 = 0; i2 < koiNen - keiNen; i2++)
                                    {
                                        int tNen = PrintMath.GetSpeAmant(i2, polNo, i);
                                        if (i2 == 0)
                                        {
                                            douGen = tNen;
                                        }
                                        float fTsuuD = (float)Math.Round(tNen * 200d / scelMax, 6, MidpointRounding.AwayFromZero);
                                        if (fTsuuD > 0f)
                                        {
                                            RectangleF rect = new RectangleF(x + 71 + haba * i2, y + 247 - fkous - fTsuuD, haba, fTsuuD);
                                            Brush bru;
                                            if (i2 < manNen - keiNen)
                                            {
                                                bru = new LinearGradientBrush(rect, mCol(i), mbCol(i), LinearGradientMode.Horizontal);
                                            }
                                            else
                                            {
                                                bru = new LinearGradientBrush(rect, saCol(i), sbCol(i), LinearGradientMode.Horizontal);
                                            }
                                            e.Graphics.FillRectangle(bru, rect);
                                            bru.Dispose();
                                        }
                                    }
                                    yGen = (float)Math.Round(douGen * 200d / scelMax, 6, MidpointRounding.AwayFromZero);
                                    if (yGen >= 12f)
                                    {
                                        RectangleF rect = new RectangleF(x + 71 + 4, y + 247 - fkous - yGen, haba * (manNen - keiNen), yGen);
                                        string str = splist[i].SpeName;
                                        e.Graphics.DrawString(str, fo, Brushes.Black, rect, sf);
                                    }
                                }
                                // Type 14 is a flat band tokuAmt * SpeLep1 high, scaled, with one
                                // gradient rectangle per year of the term. When the rider renews,
                                // the years from the term end to koiNen are filled with the
                                // lighter pair.
                                if (tokuIdx == 14)
                                {
                                    // 通倍年原
                                    yGen = (float)Math.Round(tokuAmt * shouritu * 200D / scelMax, 6, MidpointRounding.AwayFromZero);
                                    for (int i2 = 0; i2 < manNen - keiNen; i2++)
                                    {
                                        RectangleF rect = new RectangleF(x + 71 + haba * i2, y + 247 - fkous - yGen, haba, yGen);
                                        Brush bru = new LinearGradientBrush(rect, mCol(i), mbCol(i), LinearGradientMode.Horizontal);
                                        e.Graphics.FillRectangle(bru, rect);
                                        bru.Dispose();
                                    }
                                    RectangleF recta = new RectangleF(x + 71 + 4, y + 247 - fkous - yGen, haba * (manNen - keiNen), yGen);
                                    string str = splist[i].SpeName;
                                    if (yGen >= 12f)
                                    {
                                        e.Graphics.DrawString(str, fo, Brushes.Black, recta, sf);
                                    }
                                    if (splist[i].Kousin == 1)
                                    {
                                        for (int i2 = manNen - keiNen; i2 < koiNen - keiNen; i2++)
                                        {
                                            RectangleF rect = new RectangleF(x + 71 + haba * i2, y + 247 - fkous - yGen, haba, yGen);
                                            Brush bru = new LinearGradientBrush(rect, saCol(i), sbCol(i), LinearGradientMode.Horizontal);
                                            e.Graphics.FillRectangle(bru, rect);
                                            bru.Dispose();
                                        }
                                    }
                                }
                            }
                            // Adding after drawing makes the next slot start where this one ends;
                            // a rider with yGen 0 leaves the stack height unchanged.
                            fkous += yGen;
                        }
                    }
                }
            }
        }

        // ********************************************
        /// <summary>
        /// 保険契約設計図(リテラ部)
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void PolicyDiagrm(PrintPageEventArgs e, int x, int y)
        {
            // Company and product names for the header row come from the policy's Pitems entry.
            string compName = MyDoc.Pitems[polNo].CompName;
            string katuName = MyDoc.Pitems[polNo].TradName;
            // The table starts 318 below the graph frame top, just under the 310-high frame.
            y += 318;
            Font fo = new Font("ＭＳ Ｐ明朝", 10, FontStyle.Regular);
            Font foG = new Font("ＭＳ Ｐゴシック", 10, FontStyle.Regular);
            Font foG8 = new Font("ＭＳ Ｐゴシック", 8, FontStyle.Regular);
            using (Font foG9 = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular))
            {
                // Five string formats cover the cells: centred, vertical (for the side labels 主契約
                // and 主な特約), left-aligned, right-aligned, and left-aligned without clipping for
                // remarks.
                StringFormat sfcen = new StringFormat(StringFormatFlags.NoWrap)
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Center
                };
                StringFormat sftate = new StringFormat(StringFormatFlags.DirectionVertical)
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Center
                };
                StringFormat sfnear = new StringFormat(StringFormatFlags.NoWrap)
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near
                };
                using (StringFormat sffar = new StringFormat(StringFormatFlags.NoWrap))
                {
                    sffar.LineAlignment = StringAlignment.Center;
                    sffar.Alignment = StringAlignment.Far;
                    StringFormat sfnnr = new StringFormat(StringFormatFlags.NoClip)
                    {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Near
                    };

                    // Title
                    Pen pen = new Pen(Color.Black, 0.5f);
                    // Header row: three 80-wide caption cells, each followed by a value cell for
                    // company, product and contract age.
                    string stEd = "保険会社";
                    Rectangle rt = new Rectangle(x, y, 80, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "商 品 名";
                    rt = new Rectangle(x + 265, y, 80, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "契約年齢";
                    rt = new Rectangle(x + 530, y, 80, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = compName;
                    rt = new Rectangle(x + 80, y, 185, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                    stEd = katuName;
                    rt = new Rectangle(x + 345, y, 185, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                    stEd = string.Format("満{0}歳", keiNen);
                    rt = new Rectangle(x + 610, y, 109, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);

                    // Main grid is 719 by 250 at y + 30, with a header row down to y + 55, the
                    // main-contract rows down to y + 105, and rider rows below. Vertical lines
                    // split off the sidebar (20), type (150), amount (90), term (70), renewal (70)
                    // and remarks columns.
                    rt = new Rectangle(x, y + 30, 719, 250);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawLine(pen, x, y + 55, x + 709 + 10, y + 55);
                    e.Graphics.DrawLine(pen, x, y + 105, x + 709 + 10, y + 105);
                    e.Graphics.DrawLine(pen, x + 20, y + 30, x + 20, y + 280);
                    e.Graphics.DrawLine(pen, x + 170, y + 30, x + 170, y + 280);
                    e.Graphics.DrawLine(pen, x + 260, y + 30, x + 260, y + 280);
                    e.Graphics.DrawLine(pen, x + 330, y + 30, x + 330, y + 280);
                    e.Graphics.DrawLine(pen, x + 400, y + 30, x + 400, y + 280);

                    stEd = "保　険　種　類";
                    rt = new Rectangle(x + 20, y + 30, 150, 25);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "保険金額";
                    rt = new Rectangle(x + 170, y + 30, 90, 25);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "保険期間";
                    rt = new Rectangle(x + 260, y + 30, 70, 25);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "自動更新";
                    rt = new Rectangle(x + 330, y + 30, 70, 25);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "備          考";
                    rt = new Rectangle(x + 400, y + 30, 309, 25);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    stEd = "主契約";
                    rt = new Rectangle(x, y + 55, 20, 50);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sftate);
                    stEd = "主　な　特　約";
                    rt = new Rectangle(x, y + 105, 20, 175);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sftate);
                    // Premium row at y + 280: caption, premium for the payment mode, 払済年齢 caption,
                    // and its value cell.
                    stEd = "契 約 時 保 険 料";
                    rt = new Rectangle(x, y + 280, 170, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    rt = new Rectangle(x + 170, y + 280, 230, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    stEd = "払 済 年 齢";
                    rt = new Rectangle(x + 400, y + 280, 200, 25);
                    e.Graphics.DrawRectangle(pen, rt);
                    e.Graphics.DrawString(stEd, fo, Brushes.Black, rt, sfcen);
                    rt = new Rectangle(x + 600, y + 280, 119, 25);
                    e.Graphics.DrawRectangle(pen, rt);

                    // Types 2, 3, 14 and 15 take two 25-high rows: the amount in 万円, and below it
                    // the hospital daily amount in 円 labelled (入院日額).
                    if ((mitem.MainIndex == 2) || (mitem.MainIndex == 3)
                        || (mitem.MainIndex == 14) || (mitem.MainIndex == 15))
                    {
                        stEd = mitem.KindName;
                        rt = new Rectangle(x + 20, y + 55, 150, 25);
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfnear);
                        stEd = "(入院日額)";
                        rt = new Rectangle(x + 20, y + 80, 150, 25);
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sffar);
                        if (mitem.Amant > 0)
                        {
                            stEd = string.Format("{0}万円", mitem.Amant.ToString("#,0"));
                            rt = new Rectangle(x + 170, y + 55, 90, 25);
                            e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sffar);
                        }
                        if (mitem.Nyuin > 0)
                        {
                            stEd = string.Format("{0}円", mitem.Nyuin.ToString("#,0"));
                            rt = new Rectangle(x + 170, y + 80, 90, 25);
                            e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sffar);
                        }
                    }
                    else
                    {
                        stEd = mitem.KindName;
                        rt = new Rectangle(x + 20, y + 55, 150, 50);
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfnear);
                        rt = new Rectangle(x + 170, y + 55, 90, 50);
                        // Type 5 has no fixed amount, so the cell reads 積立金に応ず, matching the 積立金
                        // band on the age axis.
                        if (mitem.MainIndex == 5)
                        {
                            stEd = "積立金に応ず";
                            e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfnear);
                        }
                        else if (mitem.Amant > 0)
                        {
                            stEd = string.Format("{0}万円", mitem.Amant.ToString("#,0"));
                            e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sffar);
                        }
                    }
                    // Renewing contracts show the term length under 保険期間 and the final age under
                    // 自動更新. Otherwise only 保険期間 is filled, with 105 shown as 終身.
                    if (mitem.Kousin == 1)
                    {
                        stEd = string.Format("{0}年間", mainManNen - keiNen);
                        rt = new Rectangle(x + 260, y + 55, 70, 50);
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                        stEd = string.Format("{0}歳まで", mainkoMan);
                        rt = new Rectangle(x + 330, y + 55, 70, 50);
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                    }
                    else
                    {
                        if (mainManNen == 105)
                        {
                            stEd = "終身";
                        }
                        else
                        {
                            stEd = string.Format("{0}歳まで", mainManNen);
                        }
                        rt = new Rectangle(x + 260, y + 55, 70, 50);
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                    }
                    stEd = mitem.Biko;
                    rt = new Rectangle(x + 400, y + 55, 309, 50);
                    e.Graphics.DrawString(stEd, foG8, Brushes.Black, rt, sfnnr);

                    // x_1 is the row offset. Rider rows start at y + 105 and step 25 per slot, so
                    // slot 6 sits at y + 255 and ends at the premium row.
                    int x_1 = 105;
                    for (int i = 0; i <= 6; i++)
                    {
                        int tokuIdx = KindName.TokuIndex(splist[i].SpeKind);
                        int nNen = splist[i].NenIndex;
                        int manNen = Validation.IntManryo(splist[i].Manryo, nNen, keiNen);
                        int syuNen = Validation.IntManryo(splist[i].Syuryo);
                        // Slots with tokuIdx 100 or more leave their row blank, but x_1 still
                        // advances, so each slot keeps its fixed row.
                        if (tokuIdx < 100)
                        {
                            stEd = splist[i].SpeName;
                            rt = new Rectangle(x + 20, y + x_1, 150, 25);
                            e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfnear);
                            if (splist[i].Amnt > 0)
                            {
                                // The amount text joins the prefix from SpeGak, the amount and the
                                // unit from SpeTan. For example, type 1 with 5,000 prints
                                // 日額5,000円, and type 13 with 60 prints 年額60万円.
                                stEd = string.Format("{0}{1}{2}", SpeGak(tokuIdx), splist[i].Amnt.ToString("#,0"), SpeTan(tokuIdx));
                                rt = new Rectangle(x + 160, y + x_1, 100, 25);
                                e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sffar);
                            }
                            if (splist[i].Kousin == 1)
                            {
                                stEd = string.Format("{0}年間", manNen - keiNen);
                                rt = new Rectangle(x + 260, y + x_1, 70, 25);
                                e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                                stEd = string.Format("{0}歳まで", syuNen);
                                rt = new Rectangle(x + 330, y + x_1, 70, 25);
                                e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                            }
                            else
                            {
                                if (manNen == 105)
                                {
                                    stEd = "終身";
                                }
                                else
                                {
                                    stEd = string.Format("{0}歳まで", manNen);
                                }
                                rt = new Rectangle(x + 260, y + x_1, 70, 25);
                                e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                            }
                            stEd = splist[i].Biko;
                            rt = new Rectangle(x + 400, y + x_1, 309, 25);
                            e.Graphics.DrawString(stEd, foG8, Brushes.Black, rt, sfnear);
                        }
                        x_1 += 25;
                    }

                    // Harai 2 is annual, 1 is half-yearly, and any other value is monthly. The
                    // premium shown is peysuii[0], the premium at contract age.
                    string harai;
                    if (MyDoc.PLists[polNo].Harai == 2)
                    {
                        harai = "年払";
                    }
                    else if (MyDoc.PLists[polNo].Harai == 1)
                    {
                        harai = "半年払";
                    }
                    else
                    {
                        harai = "月払";
                    }
                    double dPei = peysuii[0].Pei;
                    stEd = string.Format("{0}　{1}円", harai, dPei.ToString("#,0"));
                    rt = new Rectangle(x + 170, y + 280, 200, 25);
                    e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);
                    // Whole-life payment (105) takes precedence; next, a renewing main contract
                    // prints 全期間; otherwise the paid-up age is shown.
                    if (sumiNen == 105)
                    {
                        stEd = "終身払";
                    }
                    else if (mitem.Kousin == 1)
                    {
                        stEd = "全期間";
                    }
                    else
                    {
                        stEd = string.Format("{0}歳", sumiNen);
                    }
                    rt = new Rectangle(x + 600, y + 280, 109, 25);
                    e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfcen);

                    // The bottom box (y + 310, 100 high) holds either the estimated premiums after
                    // renewal or the free-text comment.
                    rt = new Rectangle(x, y + 310, 719, 100);
                    e.Graphics.DrawRectangle(pen, rt);
                    // 更新
                    int koi = 0;
                    int nkoi = 0;
                    // The main contract's renewal is used when it renews; otherwise the first
                    // renewing rider slot is used. nkoi is the number of renewals before the final
                    // age and koi is the term length in years. For example, keiNen 30, term 10 and
                    // final age 85 give ceil(55 / 10) - 1 = 5 renewals, at ages 40 to 80.
                    if (mitem.Kousin == 1)
                    {
                        nkoi = (int)Math.Ceiling((double)(mainkoMan - keiNen) / (mainManNen - keiNen)) - 1;
                        koi = mainManNen - keiNen;
                    }
                    else
                    {
                        x_1 = 0;
                        for (; x_1 <= 6; x_1++)
                        {
                            int nNen = splist[x_1].NenIndex;
                            int manNen = Validation.IntManryo(splist[x_1].Manryo, nNen, keiNen);
                            int koiNen = Validation.IntManryo(splist[x_1].Syuryo);
                            if (splist[x_1].Kousin == 1)
                            {
                                nkoi = (int)Math.Ceiling((double)(koiNen - keiNen) / (manNen - keiNen)) - 1;
                                koi = manNen - keiNen;
                                break;
                            }
                        }
                    }
                    if (nkoi > 0)
                    {
                        stEd = "更新後の保険料(推定)";
                        rt = new Rectangle(x + 20, y + 310, 150, 20);
                        e.Graphics.DrawString(stEd, foG9, Brushes.Black, rt, sfnear);
                        int yp = 330;
                        for (int i = 0; i < nkoi; i++)
                        {
                            // peysuii[k] is the premium at age keiNen + k, so renewal i reads the
                            // entry koi * (i + 1) years in, which is the age printed beside it.
                            double pei = peysuii[koi * (i + 1)].Pei;
                            stEd = string.Format("{0}歳時　約{1}円", koi * (i + 1) + keiNen, pei.ToString("#,0"));
                            // Entries are placed four per column, with columns 170 units apart.
                            // Subtracting 80 per column brings yp back to the top row, which
                            // places up to sixteen entries.
                            if (i < 4)
                            {
                                rt = new Rectangle(x + 20, y + yp, 150, 20);
                            }
                            else if (i < 8)
                            {
                                rt = new Rectangle(x + 190, y + yp - 80, 150, 20);
                            }
                            else if (i < 12)
                            {
                                rt = new Rectangle(x + 360, y + yp - 160, 150, 20);
                            }
                            else if (i < 16)
                            {
                                rt = new Rectangle(x + 530, y + yp - 240, 150, 20);
                            }
                            e.Graphics.DrawString(stEd, foG9, Brushes.Black, rt, sfnear);
                            yp += 20;
                        }
                    }
                    else
                    {
                        // コメント
                        stEd = mitem.Coment;
                        rt = new Rectangle(x + 20, y + 320, 680, 80);
                        // Near line alignment starts the comment at the top of the box, so
                        // multi-line text flows downward.
                        sfnnr.LineAlignment = StringAlignment.Near;
                        e.Graphics.DrawString(stEd, foG, Brushes.Black, rt, sfnnr);
                    }
                    pen.Dispose(); // メモリを開放
                    sfnnr.Dispose();
                }
                sfcen.Dispose();
                sftate.Dispose();
                sfnear.Dispose();
            }
            fo.Dispose();
            foG.Dispose();
            foG8.Dispose();
        }
        // ********************************************
        /// <summary>
        /// 月額・半年・年額推移(リテラ部)
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void PeiGra(PrintPageEventArgs e, int x, int y)
        {
            // The premium chart sits 733 below the graph frame top, under the table's bottom box.
            // Its axis origin is (x + 59, jikuY + 235), and bars are at most 200 units high.
            float jikuY = y + 733;
            float jikuX = x;
            Font fo = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            Pen pen = new Pen(Color.Black, 0.5f);
            e.Graphics.DrawRectangle(pen, jikuX, jikuY, 719, 260);
            // The thin pen is used for the axis, the ticks and the dotted grid; the frame above
            // was drawn at 0.5.
            pen.Width = (float)0.05;
            e.Graphics.DrawLine(pen, jikuX + 59, jikuY + 35, jikuX + 59, jikuY + 235);
            // Scans every entry for the largest premium, which sets the chart's scale.
            double doPei = peysuii[0].Pei;
            foreach (PesuiItem item in peysuii)
            {
                if (item.Pei > doPei)
                {
                    doPei = item.Pei;
                }
            }
            // The scale unit is the maximum / 5000 rounded up, at least 1, so the top of the axis
            // is unit * 5000. For example, a maximum of 12,300 gives 3 and a top of 15,000.
            double dourituman = Math.Ceiling(doPei / 5000);
            if (dourituman < 1)
            {
                dourituman = 1;
            }

            // Y目盛
            sf.Alignment = StringAlignment.Far;
            // Labels run up from the baseline in 40-unit steps, unit * 1000 apart; with unit 3
            // they rise by 3,000 up to 15,000.
            float yp = 217;
            for (int i = 0; i <= 5; i++)
            {
                double man = dourituman * 1000 * i;
                RectangleF recta = new RectangleF(jikuX, jikuY + yp, 57, 40);
                e.Graphics.DrawString(man.ToString("#,#"), fo, Brushes.Black, recta, sf);
                yp -= 40;
            }

            // X目盛
            int kiikei = 100;
            // Uses the same per-year width as the coverage graph (630 / (100 - keiNen)), but
            // measured from x + 59, so each bar column is one peysuii entry.
            float hiritu = (float)Math.Round(630d / (kiikei - keiNen), 6, MidpointRounding.AwayFromZero);
            e.Graphics.DrawLine(pen, jikuX + 59, jikuY + 235, jikuX + 59 + (hiritu * (kiikei - keiNen)), jikuY + 235);
            string kText = keiNen.ToString();
            sf.Alignment = StringAlignment.Center;
            // Each label box is three years wide and centred on the middle of the bar for that
            // age.
            RectangleF rect = new RectangleF(jikuX + 60 - hiritu, jikuY + 235, hiritu * 3, 25);
            e.Graphics.DrawString(kText, fo, Brushes.Black, rect, sf);
            for (int i = 1; i <= kiikei - keiNen; i++)
            {
                float x1 = hiritu * i;
                e.Graphics.DrawLine(pen, jikuX + 59 + x1, jikuY + 231, jikuX + 59 + x1, jikuY + 235);
                // A tick is drawn for every year, but labels appear only every fifth year after
                // contract, skipping the first and last four years so they stay clear of the
                // contract age and the (歳) caption. With keiNen 32, the labelled ages are 37, 42,
                // … 92.
                if ((i >= 5) && (i < kiikei - keiNen - 4) && (Math.IEEERemainder(i, 5) == 0))
                {
                    rect = new RectangleF(jikuX + 60 + x1 - hiritu, jikuY + 235, hiritu * 3, 25);
                    kText = string.Format("{0}", keiNen + i);
                    e.Graphics.DrawString(kText, fo, Brushes.Black, rect, sf);
                }
            }

            // BarLine
            pen.DashStyle = DashStyle.Dot;
            yp = 35;
            // Five dotted lines at 35, 75, … 195 mark the non-zero scale levels.
            for (int i = 0; i < 5; i++)
            {
                e.Graphics.DrawLine(pen, jikuX + 59, jikuY + yp, jikuX + 59 + (hiritu * (kiikei - keiNen)), jikuY + yp);
                yp += 40;
            }

            // The unit caption follows the payment mode: Harai 0 is monthly, 1 is half-yearly, and
            // anything else is annual.
            if (MyDoc.PLists[polNo].Harai == 0)
            {
                kText = "月額(円)";
            }
            else if (MyDoc.PLists[polNo].Harai == 1)
            {
                kText = "半年額(円)";
            }
            else
            {
                kText = "年額(円)";
            }
            rect = new RectangleF(jikuX, jikuY, 70, 30);
            e.Graphics.DrawString(kText, fo, Brushes.Black, rect, sf);
            kText = "(歳)";
            rect = new RectangleF(jikuX + 670, jikuY + 235, 30, 25);
            e.Graphics.DrawString(kText, fo, Brushes.Black, rect, sf);

            // 保険料の推移
            kText = "保 険 料 の 推 移";
            Font fo11 = new Font("ＭＳ Ｐゴシック", 11, FontStyle.Regular);
            rect = new RectangleF(jikuX + 284, jikuY + 5, 200, 25);
            e.Graphics.FillRectangle(Brushes.GreenYellow, rect);
            rect.Height = rect.Height + 3;
            e.Graphics.DrawString(kText, fo11, Brushes.Black, rect, sf);

            float fpei;
            int i1 = 0;
            // Bar i1 is the premium at age keiNen + i1. i1 advances even for premiums that are not
            // positive, so later bars stay on their ages. The height is Pei * 200 / (unit * 5000);
            // for example, 12,300 with unit 3 gives 164.
            foreach (PesuiItem item in peysuii)
            {
                if (item.Pei > 0)
                {
                    fpei = (float)Math.Round(item.Pei * 200d / (dourituman * 5000d), 6, MidpointRounding.AwayFromZero);
                    rect = new RectangleF(jikuX + 59 + (hiritu * i1), jikuY + 235 - fpei, hiritu, fpei);
                    LinearGradientBrush linear = new LinearGradientBrush(rect, Color.Green, Color.LightGreen, LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(linear, jikuX + 59 + (hiritu * i1), jikuY + 235 - fpei, hiritu, fpei);
                    linear.Dispose();
                }
                i1++;
            }
            fo.Dispose(); // メモリを開放
            fo11.Dispose();
            sf.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// 保険金額の合計
        /// </summary>
        /// <returns></returns>
        private int TotalAmant()
        {
            // Builds the scale amount for the coverage graph: the main contract's amount, chosen
            // per type, plus the amounts of the rider types counted below.
            int ret = 0;
            int koiNen;
            // koiNen here is a count of years, not an age: the years to the renewal end or to the
            // term end.
            if (mitem.Kousin == 1)
            {
                koiNen = mainkoMan - keiNen;
            }
            else
            {
                koiNen = mainManNen - keiNen;
            }

            // Types 3, 4 and 15 add nothing here, because SyokenHosyoPriDoc scales those on
            // mitem.Amant directly. Type 13 adds Amant times MainLep1, type 12 its first-year
            // amount, and type 11 its amount in the final year (koiNen - 1).
            if ((mitem.MainIndex != 3) && (mitem.MainIndex != 4) && (mitem.MainIndex != 15))
            {
                if (mitem.MainIndex == 13)
                {
                    ret += mitem.Amant * mitem.MainLep1;
                }
                else if (mitem.MainIndex == 12)
                {
                    ret += PrintMath.GetMainAmant(0, polNo);
                }
                else if (mitem.MainIndex == 11)
                {
                    ret += PrintMath.GetMainAmant(koiNen - 1, polNo);
                }
                else
                {
                    ret += mitem.Amant;
                }
            }

            // Rider types 1 to 6, and 15 and above, are left out of the sum. Of the rest, type 14
            // adds the amount times SpeLep1, 13 its first-year amount, 12 its amount in the last
            // covered year, and all others the plain amount.
            for (int i = 0; i <= 6; i++)
            {
                int nNen = splist[i].NenIndex;
                int manNen = Validation.IntManryo(splist[i].Manryo, nNen, keiNen);
                int koiNen2 = Validation.IntManryo(splist[i].Syuryo);
                int koiNen3;
                if (splist[i].Kousin == 1)
                {
                    koiNen3 = koiNen2 - keiNen;
                }
                else
                {
                    koiNen3 = manNen - keiNen;
                }
                int tokuIdx = KindName.TokuIndex(splist[i].SpeKind);
                int tokuAmt = splist[i].Amnt;
                int tokuLep = splist[i].SpeLep1;
                if ((tokuIdx != 1) && (tokuIdx != 2) && (tokuIdx != 3) && (tokuIdx != 4)
                    && (tokuIdx != 5) && (tokuIdx != 6) && (tokuIdx < 15))
                {
                    if (tokuIdx == 14)
                    {
                        ret += tokuAmt * tokuLep;
                    }
                    else if (tokuIdx == 13)
                    {
                        ret += PrintMath.GetSpeAmant(0, polNo, i);
                    }
                    else if (tokuIdx == 12)
                    {
                        // koiNen3 - 1 is the index of the last year, counted to the final renewal
                        // age when the rider renews.
                        ret += PrintMath.GetSpeAmant(koiNen3 - 1, polNo, i);
                    }
                    else
                    {
                        ret += tokuAmt;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 特約単位
        /// </summary>
        /// <param name="ss"></param>
        /// <returns></returns>
        private string SpeTan(int ss)
        {
            // Types 1 to 4, 6 and 17 to 20 are daily amounts in 円; every other index, including
            // any out of range, falls back to 万円.
            string ret;
            switch (ss)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 6:
                case 17:
                case 18:
                case 19:
                case 20:
                    ret = "円";
                    break;
                default:
                    ret = "万円";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 特約原額文字
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        private string SpeGak(int idx)
        {
            // Prefix for the amount text: 日額 for the same indexes that SpeTan prints in 円, 年額 for
            // 13 and 14 (the amount-times-rate types), and otherwise empty.
            string ret;
            if ((idx >= 1) && (idx <= 4))
            {
                ret = "日額";
            }
            else if (idx == 6)
            {
                ret = "日額";
            }
            else if ((idx == 13) || (idx == 14))
            {
                ret = "年額";
            }
            else if ((idx >= 17) && (idx <= 20))
            {
                ret = "日額";
            }
            else
            {
                ret = "";
            }
            return ret;
        }

        /// <summary>
        /// Main colour of rider slot i (0 to 6), used for solid fills, hatch foregrounds and the
        /// start of in-term gradients; any other index gives white.
        /// </summary>
        private static Color mCol(int i)
        {
            Color ret;
            switch (i)
            {
                case 0:
                    ret = Color.CornflowerBlue;
                    break;
                case 1:
                    ret = Color.DarkGreen;
                    break;
                case 2:
                    ret = Color.DarkCyan;
                    break;
                case 3:
                    ret = Color.DarkOliveGreen;
                    break;
                case 4:
                    ret = Color.SteelBlue;
                    break;
                case 5:
                    ret = Color.SeaGreen;
                    break;
                case 6:
                    ret = Color.DarkTurquoise;
                    break;
                default:
                    ret = Color.White;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Second colour of slot i: the end of in-term gradients, and the outline pen for renewal
        /// blocks of types 7 to 10; any other index gives white.
        /// </summary>
        private Color mbCol(int i)
        {
            Color ret;
            switch (i)
            {
                case 0:
                    ret = Color.LightBlue;
                    break;
                case 1:
                    ret = Color.LightGreen;
                    break;
                case 2:
                    ret = Color.Cyan;
                    break;
                case 3:
                    ret = Color.YellowGreen;
                    break;
                case 4:
                    ret = Color.LightSteelBlue;
                    break;
                case 5:
                    ret = Color.MediumSeaGreen;
                    break;
                case 6:
                    ret = Color.PaleTurquoise;
                    break;
                default:
                    ret = Color.White;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Start colour of slot i's gradients after the term end (types 13 and 14), lighter than
        /// its mCol; any other index gives white.
        /// </summary>
        private Color saCol(int i)
        {
            Color ret;
            switch (i)
            {
                case 0:
                    ret = Color.LightSteelBlue;
                    break;
                case 1:
                    ret = Color.SpringGreen;
                    break;
                case 2:
                    ret = Color.PowderBlue;
                    break;
                case 3:
                    ret = Color.LimeGreen;
                    break;
                case 4:
                    ret = Color.PowderBlue;
                    break;
                case 5:
                    ret = Color.LightGreen;
                    break;
                case 6:
                    ret = Color.LightSkyBlue;
                    break;
                default:
                    ret = Color.White;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// End colour paired with saCol for after-term gradients. Slots 1, 3 and 5 share Honeydew
        /// and slots 0 and 4 share Lavender; any other index gives white.
        /// </summary>
        private Color sbCol(int i)
        {
            Color ret;
            switch (i)
            {
                case 0:
                    ret = Color.Lavender;
                    break;
                case 1:
                    ret = Color.Honeydew;
                    break;
                case 2:
                    ret = Color.LightCyan;
                    break;
                case 3:
                    ret = Color.Honeydew;
                    break;
                case 4:
                    ret = Color.Lavender;
                    break;
                case 5:
                    ret = Color.Honeydew;
                    break;
                case 6:
                    ret = Color.AliceBlue;
                    break;
                default:
                    ret = Color.White;
                    break;
            }
            return ret;
        }
    }
}
