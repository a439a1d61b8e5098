/*
 * Builds and draws one printed page for a single policy index: it accumulates yearly premium,
 * deductible amount, tax effect and net burden from the contract age up to age 99, and derives a
 * tax-treatment label for the main contract and each of seven rider slots. It then paints a
 * header, a band of those labels with the effective tax rate, a table of up to 40 yearly rows with
 * surrender values and ratios, and a chart of surrender-value bars under premium and net-burden
 * lines sharing one vertical scale. All inputs are read from parallel per-policy lists in MyDoc,
 * with helpers from Validation, PrintMath and KindName, and the page is marked as the last one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using OfficeOpenXml;
using System.Drawing.Printing;
using System.Linq;


namespace VisualSeiho2
{
    /// <summary>
    /// Has no fields, so an instance keeps no state between calls; every figure is read afresh from
    /// MyDoc on each call.
    /// </summary>
    class PrintDocE
    {
        /// <summary>
        /// Draws the whole page in one pass from a PrintPage handler; polNo is a zero-based index
        /// into Pitems, PLists, Mitems, SLists and HenLists, and the header shows it plus one, so
        /// index 0 prints as 証券(1).
        /// </summary>
        public void SyokenZeiPriDoc(int polNo, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The insured's name, looked up through the policy's HiIndex, appears in the header
            // followed by 様.
            string item = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;
            System.DateTime keibi = MyDoc.Pitems[polNo].Keibi;
            // The contract age starts both the yearly accumulation loop and the chart's horizontal
            // axis; the maturity and other ages only feed the tax-label helpers.
            int iKeiAge = Validation.GetKeiAge(polNo);
            int iMankiAge = Validation.GetMainMankiAge(polNo, 0);
            int iSumiAge = Validation.GetSumiAge(polNo);
            // Stores the tax rate as a percentage with two decimals kept as an integer: a TaxRate
            // of 33.58 gives 3358, later printed as 33.58% and applied to amounts as a factor of
            // 3358 × 0.0001 = 0.3358.
            int iTaxRate = (int)Math.Round(MyDoc.MakeLepo.TaxRate * 100.0, MidpointRounding.AwayFromZero);
            int iHaraiType;
            // Chooses a multiplier for each year's main plus rider premium: Harai 2 gives 1, Harai
            // 1 gives 2 and any other value gives 12, so a per-payment premium of 10,000 adds
            // 120,000 per year in that last case.
            if (MyDoc.PLists[polNo].Harai == 2)
                iHaraiType = 1;
            else if (MyDoc.PLists[polNo].Harai == 1)
                iHaraiType = 2;
            else
                iHaraiType = 12;

            // One entry per age from the contract age to 99, each holding running totals; the
            // table shows the first 40 entries and the chart uses all of them, and the chart
            // scaling reads the last entry, so the contract age must be below 100.
            List<PesuiItem> siList = new List<PesuiItem>();
            double zeroPei = 0.0;
            double zeroSon = 0.0;
            for (int i = iKeiAge; i < 100; i++)
            {
                // Premium and deductible totals are cumulative across iterations, so each entry
                // holds the sum from the contract age through age i.
                zeroPei += (PrintMath.MainPei(i, polNo) + PrintMath.SpePei(i, polNo)) * iHaraiType;
                zeroSon += PrintMath.MainSon(i, polNo) + PrintMath.SpeSon(i, polNo);
                // Tax is recomputed from the cumulative deductible total and rounded half away
                // from zero each year, rather than summed from rounded yearly amounts; a
                // deductible total of 100,000 at rate 3358 gives 33,580, and net burden is then
                // cumulative premium minus that.
                double jZei = Math.Round(zeroSon * iTaxRate * 0.0001, MidpointRounding.AwayFromZero);
                double jitu = zeroPei - jZei;
                PesuiItem pi = new PesuiItem() { Pei = zeroPei, Son = zeroSon, Zei = jZei, Jtu = jitu };
                siList.Add(pi);
            }

            // Surrender values for this policy, matched to table rows by position and drawn as
            // chart bars; its maximum also feeds the chart scale.
            HenList hl = MyDoc.HenLists[polNo];

            int mIndex = MyDoc.Mitems[polNo].MainIndex;
            int mKousin = MyDoc.Mitems[polNo].Kousin;
            bool isMh = MyDoc.PLists[polNo].Mh;
            // Produces the text shown under 主 契 約 in the tax band from the main contract's index,
            // ages, renewal value, flags and contract date.
            string mzString = Validation.MainZei(mIndex, iKeiAge, iMankiAge, mKousin, iSumiAge, isMh, Validation.IsNewTeizo(keibi), Validation.IsNewGan(keibi), Validation.IsNewIryo(keibi), MyDoc.Mitems[polNo].zenson, MyDoc.Mitems[polNo], keibi);
            List<SZItem> szList = new List<SZItem>();
            // Seven rider slots fill band columns 1 to 7, between the main contract at column 0
            // and the tax rate at column 8; every slot gets its name, even an empty one.
            for (int i = 0; i <= 6; i++)
            {
                SZItem szi = new SZItem() { Sname = MyDoc.SLists[polNo].SItems[i].SpeName };
                // A slot whose kind is an empty string keeps its default tax label and only its
                // name is printed.
                if (!(MyDoc.SLists[polNo].SItems[i].SpeKind.Equals("")))
                {
                    // The rider kind is turned into an index for TokuZei, which also receives the
                    // main contract's index and the rider's own maturity age and renewal value.
                    int kindPoint = KindName.TokuIndex(MyDoc.SLists[polNo].SItems[i].SpeKind);
                    int sMankiAge = Validation.GetSpeMankiAge(polNo, i, 0);
                    int sKousin = MyDoc.SLists[polNo].SItems[i].Kousin;
                    bool isTh = MyDoc.PLists[polNo].Th;
                    szi.Zeime = Validation.TokuZei(kindPoint, iKeiAge, sMankiAge, sKousin, iSumiAge, isTh, Validation.IsNewTeizo(keibi), keibi, mIndex, MyDoc.SLists[polNo].SItems[i].HenKubun);
                }
                szList.Add(szi);
            }

            // These fonts are disposed by hand at the end of the method, after the smallFont block
            // closes.
            Font boldFont = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
            Font fontTitle = new Font("ＭＳ Ｐゴシック", 12, FontStyle.Regular);
            Font font = new Font("ＭＳ Ｐ明朝", 9, FontStyle.Regular);
            using (Font smallFont = new Font("ＭＳ Ｐ明朝", 8, FontStyle.Regular))
            {
                // The three NoClip formats let text spill past its rectangle rather than be cut
                // off; all are vertically centred and differ only in horizontal alignment.
                StringFormat strFormatCenter = // センタリング
                    new StringFormat(StringFormatFlags.NoClip)
                    {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Center
                    };
                StringFormat strFormatRight = // 右揃え
                    new StringFormat(StringFormatFlags.NoClip)
                    {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Far
                    };
                StringFormat strFormatLeft = // 左揃え
                    new StringFormat(StringFormatFlags.NoClip)
                    {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Near
                    };
                // The NoWrap format is used only for rider names, so a long name stays on one line
                // in its 20.5-unit-high cell.
                using (StringFormat sfMaster = new StringFormat(StringFormatFlags.NoWrap))
                {
                    sfMaster.LineAlignment = StringAlignment.Center;
                    sfMaster.Alignment = StringAlignment.Center;


                    // 先ずはヘッダー
                    float fLeftMargin = 49f;
                    // Layout positions and sizes are in the print Graphics' page units; the
                    // content spans 709 wide from a left edge of 49.
                    float fTopMargin = 49f;
                    float fBodyWidth = 709f;
                    float fHeaderHeight = 32f;


                    // Header band: 709 × 32 at (49, 49), filled first so the title text sits on
                    // top of the fill.
                    RectangleF rectf = new RectangleF(fLeftMargin, fTopMargin, fBodyWidth, fHeaderHeight);

                    e.Graphics.FillRectangle(Brushes.Khaki, rectf);
                    string strH = $"　証券({polNo + 1})　　{item} 様　　　　　　保　険　料　税　務　累　計";
                    e.Graphics.DrawString(strH, fontTitle, Brushes.Black, rectf, strFormatLeft);

                    // A single pen is reused throughout and restyled later for the axes, grid and
                    // premium line, so its width, dash and colour change as the page proceeds.
                    Pen myPen = new Pen(Color.Black, 0.5f);
                    // 保険料等を書き込む表--
                    float fOg = fTopMargin + fHeaderHeight + 15f;
                    float fHiHoHeight = 260f;
                    float fNo2Height = 44.5f;
                    float fCellWidth = 79f;
                    e.Graphics.DrawRectangle(myPen, fLeftMargin, fOg, fBodyWidth, fHiHoHeight);
                    e.Graphics.DrawRectangle(myPen, fLeftMargin, fOg + fHiHoHeight + 4f, fBodyWidth, fNo2Height);
                    // Splits the tax band into a 20.5-high name row and a 24-high value row.
                    e.Graphics.DrawLine(myPen, fLeftMargin, fOg + fHiHoHeight + 4f + 20.5f, fLeftMargin + fBodyWidth, fOg + fHiHoHeight + 4f + 20.5f);
                    float fKokoKuri = 20.5f;
                    // Eight dividers at 79-unit steps make nine cells; the ninth would reach 49 +
                    // 711, so the tax-rate cell below is drawn 2 narrower to end at 758, the
                    // frame's right edge.
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 2, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 2, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 3, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 3, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 4, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 4, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 5, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 5, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 6, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 6, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 7, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 7, fOg + fHiHoHeight + fNo2Height + 4f);
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth * 8, fOg + fHiHoHeight + 4f, fLeftMargin + fCellWidth * 8, fOg + fHiHoHeight + fNo2Height + 4f);
                    // 桁の残りをあけて終り
                    float fOg2 = fOg + fHiHoHeight + 4f;
                    float fTable2 = 20.5f;
                    float fSonkinH = fOg2 + 28f + fTable2;
                    float ft2Height = 676f;
                    e.Graphics.DrawRectangle(myPen, fLeftMargin, fSonkinH, fBodyWidth, ft2Height - fTable2);
                    // The table's heading row is 32 high; its column labels are drawn in two
                    // 16-high lines.
                    e.Graphics.DrawLine(myPen, fLeftMargin, fSonkinH + 32f, fLeftMargin + fBodyWidth, fSonkinH + 32f);
                    // Column widths are two of 35 for year and age, six of 90 for amounts and two
                    // of 49.5 for ratios, totalling 70 + 540 + 99 = 709, the full body width.
                    float ft2Left = 35f;
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left, fSonkinH, fLeftMargin + ft2Left, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2, fSonkinH, fLeftMargin + ft2Left * 2, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f, fSonkinH, fLeftMargin + ft2Left * 2 + 90f, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f * 2, fSonkinH, fLeftMargin + ft2Left * 2 + 90f * 2, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f * 3, fSonkinH, fLeftMargin + ft2Left * 2 + 90f * 3, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f * 4, fSonkinH, fLeftMargin + ft2Left * 2 + 90f * 4, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f * 5, fSonkinH, fLeftMargin + ft2Left * 2 + 90f * 5, fSonkinH + ft2Height - fTable2);
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f * 6, fSonkinH, fLeftMargin + ft2Left * 2 + 90f * 6, fSonkinH + ft2Height - fTable2);
                    float f4Left = 49.5f;
                    e.Graphics.DrawLine(myPen, fLeftMargin + ft2Left * 2 + 90f * 6 + f4Left, fSonkinH, fLeftMargin + ft2Left * 2 + 90f * 6 + f4Left, fSonkinH + ft2Height - fTable2);

                    // 主契約
                    rectf = new RectangleF(fLeftMargin, fOg + fHiHoHeight + 4f, fCellWidth, fKokoKuri);
                    e.Graphics.DrawString("主 契 約", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin, fOg + fHiHoHeight + 4f + fKokoKuri, fCellWidth, fNo2Height - fKokoKuri);
                    e.Graphics.DrawString(mzString, boldFont, Brushes.Black, rectf, strFormatCenter);

                    // 特約
                    int s = 0;
                    foreach (SZItem sz in szList)
                    {
                        s++;
                        string tn = sz.Sname;
                        rectf = new RectangleF(fLeftMargin + fCellWidth * s, fOg + fHiHoHeight + 4f, fCellWidth, fKokoKuri);
                        e.Graphics.DrawString(tn, smallFont, Brushes.Black, rectf, sfMaster);

                        string tz = sz.Zeime;
                        rectf = new RectangleF(fLeftMargin + fCellWidth * s, fOg + fHiHoHeight + 4f + fKokoKuri, fCellWidth, fNo2Height - fKokoKuri);
                        e.Graphics.DrawString(tz, boldFont, Brushes.Black, rectf, strFormatCenter);
                    }

                    // 右に税率
                    rectf = new RectangleF(fLeftMargin + fCellWidth * 8, fOg + fHiHoHeight + 4f, fCellWidth - 2f, fKokoKuri);
                    e.Graphics.DrawString("実効税率", font, Brushes.Black, rectf, strFormatCenter);
                    // Converts the integer back to a percentage for display, 3358 becoming 33.58%.
                    double tritu = iTaxRate * 0.01;
                    string strTritu2 = $"{tritu.ToString("0.00")}%";
                    rectf = new RectangleF(fLeftMargin + fCellWidth * 8, fOg + fHiHoHeight + 4f + fKokoKuri, fCellWidth - 2f, fNo2Height - fKokoKuri);
                    e.Graphics.DrawString(strTritu2, boldFont, Brushes.Black, rectf, strFormatCenter);

                    //経過
                    rectf = new RectangleF(fLeftMargin, fSonkinH, ft2Left, 16f);
                    e.Graphics.DrawString("経過", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin, fSonkinH + 16f, ft2Left, 16f);
                    e.Graphics.DrawString("年数", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left, fSonkinH, ft2Left, 32f);
                    e.Graphics.DrawString("年齢", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2, fSonkinH, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("払込保険料", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2, fSonkinH + 16f, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("累計", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f, fSonkinH, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("損金算入額", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f, fSonkinH + 16f, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("累計", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 2, fSonkinH, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("資産計上額", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 2, fSonkinH + 16f, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("累計", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 3, fSonkinH, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("(損金算入額", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 3, fSonkinH + 16f, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("×税率)累計", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 4, fSonkinH, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("実質負担額", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 4, fSonkinH + 16f, ft2Left * 2 + 20f, 16f);
                    e.Graphics.DrawString("累計", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 5, fSonkinH, ft2Left * 2 + 20f, 32f);
                    e.Graphics.DrawString("解約返戻金", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6, fSonkinH, f4Left, 16f);
                    e.Graphics.DrawString("総", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6, fSonkinH + 16f, f4Left, 16f);
                    e.Graphics.DrawString("返戻率", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6 + f4Left, fSonkinH, f4Left, 16f);
                    e.Graphics.DrawString("実質", font, Brushes.Black, rectf, strFormatCenter);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6 + f4Left, fSonkinH + 16f, f4Left, 16f);
                    e.Graphics.DrawString("返戻率", font, Brushes.Black, rectf, strFormatCenter);
                    // 年、歳
                    rectf = new RectangleF(fLeftMargin, fSonkinH + 32f, ft2Left, 16f);
                    e.Graphics.DrawString("年", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left, fSonkinH + 32f, ft2Left, 16f);
                    e.Graphics.DrawString("歳", font, Brushes.Black, rectf, strFormatRight);
                    // 円
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2, fSonkinH + 32f, 90f, 16f);
                    e.Graphics.DrawString("円", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f, fSonkinH + 32f, 90f, 16f);
                    e.Graphics.DrawString("円", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 2, fSonkinH + 32f, 90f, 16f);
                    e.Graphics.DrawString("円", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 3, fSonkinH + 32f, 90f, 16f);
                    e.Graphics.DrawString("円", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 4, fSonkinH + 32f, 90f, 16f);
                    e.Graphics.DrawString("円", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 5, fSonkinH + 32f, 90f, 16f);
                    e.Graphics.DrawString("円", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6, fSonkinH + 32f, f4Left, 16f);
                    e.Graphics.DrawString("%", font, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6 + f4Left, fSonkinH + 32f, f4Left, 16f);
                    e.Graphics.DrawString("%", font, Brushes.Black, rectf, strFormatRight);

                    // 中身
                    int tc = 0;
                    foreach (PesuiItem pi in siList)
                    {
                        tc++;
                        if (tc > 40)
                            break;
                        // The age column shows contract age plus tc, so row 1 shows one year above
                        // the contract age while holding the totals of the first entry.
                        int nage = iKeiAge + tc;
                        double pei = pi.Pei;
                        double son = pi.Son;
                        // Cumulative premium minus cumulative deductible is shown under 資産計上額 累計.
                        double kariuke = pei - son;
                        double jzei = pi.Zei;
                        double jitu = pi.Jtu;
                        float fLine = 15.15f;
                        float fLine2 = fLine * tc;
                        rectf = new RectangleF(fLeftMargin, fSonkinH + 32f + fLine2, ft2Left, fLine);
                        e.Graphics.DrawString(tc.ToString(), boldFont, Brushes.Black, rectf, strFormatCenter);
                        rectf = new RectangleF(fLeftMargin + ft2Left, fSonkinH + 32f + fLine2, ft2Left, fLine);
                        e.Graphics.DrawString(nage.ToString(), boldFont, Brushes.Black, rectf, strFormatCenter);

                        rectf = new RectangleF(fLeftMargin + ft2Left * 2, fSonkinH + 32f + fLine2, 90f, fLine);
                        e.Graphics.DrawString(pei.ToString("#,0"), boldFont, Brushes.Black, rectf, strFormatRight);
                        rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f, fSonkinH + 32f + fLine2, 90f, fLine);
                        e.Graphics.DrawString(son.ToString("#,0"), boldFont, Brushes.Black, rectf, strFormatRight);
                        rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 2, fSonkinH + 32f + fLine2, 90f, fLine);
                        e.Graphics.DrawString(kariuke.ToString("#,0"), boldFont, Brushes.Black, rectf, strFormatRight);
                        rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 3, fSonkinH + 32f + fLine2, 90f, fLine);
                        e.Graphics.DrawString(jzei.ToString("#,0"), boldFont, Brushes.Black, rectf, strFormatRight);
                        rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 4, fSonkinH + 32f + fLine2, 90f, fLine);
                        e.Graphics.DrawString(jitu.ToString("#,0"), boldFont, Brushes.Black, rectf, strFormatRight);
                        // 保険料と返戻金見合いの表示
                        if (tc <= hl.HenItems.Count)
                        {
                            double dHenrei = hl.HenItems[tc - 1].H;
                            if (dHenrei >= 0.0)
                            {
                                // 返戻金
                                rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 5, fSonkinH + 32f + fLine2, 90f, fLine);
                                e.Graphics.DrawString(dHenrei.ToString("#,0"), boldFont, Brushes.Black, rectf, strFormatRight);

                                // 総返戻率
                                if (pei > 0.0)
                                {
                                    // Both ratios are value × 100 over a cumulative amount,
                                    // rounded to two places: a surrender value of 850,000 against
                                    // premiums of 1,000,000 prints 85.00; the positive-denominator
                                    // checks skip the cell instead of dividing by zero or a
                                    // negative amount.
                                    double dSoufuri = Math.Round(dHenrei * 100.0 / pei, 2, MidpointRounding.AwayFromZero);
                                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6, fSonkinH + 32f + fLine2, f4Left, fLine);
                                    e.Graphics.DrawString(dSoufuri.ToString("0.00"), boldFont, Brushes.Black, rectf, strFormatRight);
                                }
                                // 実質返戻率
                                if (jitu > 0.0)
                                {
                                    double dJittusu = Math.Round(dHenrei * 100.0 / jitu, 2, MidpointRounding.AwayFromZero);
                                    rectf = new RectangleF(fLeftMargin + ft2Left * 2 + 90f * 6 + f4Left, fSonkinH + 32f + fLine2, f4Left, fLine);
                                    e.Graphics.DrawString(dJittusu.ToString("0.00"), boldFont, Brushes.Black, rectf, strFormatRight);
                                }
                            }
                        }
                    }


                    // グラフを書くのは良いが、そのためにはスケール決めを先にしておくべき
                    double dScaleYR;
                    // The scale must cover the larger of the final cumulative premium and the
                    // largest surrender value; a non-positive result falls back to 1 so the scale
                    // factor is at least 1.
                    double pei0 = siList[siList.Count - 1].Pei;
                    if (pei0 < PrintMath.MaxHenrei(hl))
                        pei0 = (double)PrintMath.MaxHenrei(hl);
                    if (pei0 <= 0.0)
                        pei0 = 1.0;
                    // 250万単位=10cmとした時の単位倍率値
                    dScaleYR = Math.Ceiling(pei0 / 2500000.0);
                    // まずは目盛りから


                    int iScalePosition = 212;
                    double doubleRate = 2.5e+06;
                    for (int i = 0; i <= 5; i++)
                    {
                        double dStandardRate = dScaleYR * (i * 500000);
                        rectf = new RectangleF(fLeftMargin, fOg + iScalePosition, 75f, 40f);
                        e.Graphics.DrawString(dStandardRate.ToString("#,#"), boldFont, Brushes.Black, rectf, strFormatRight);
                        iScalePosition -= 40;
                    }
                    // Reuses the last label rectangle's x and width, moving it to the frame top to
                    // place the (円) unit above the top label.
                    rectf.Y = fOg;
                    rectf.Height = 30f;
                    e.Graphics.DrawString("(円)", boldFont, Brushes.Black, rectf, strFormatRight);
                    rectf = new RectangleF(fLeftMargin + fBodyWidth - 30, fOg + 243f, 30f, 20f);
                    e.Graphics.DrawString("(歳)", boldFont, Brushes.Black, rectf, strFormatCenter);

                    // Axes are drawn with a hairline width; the vertical axis runs from 30 to 230
                    // at x = 49 + 79 = 128.
                    myPen.Width = 0.05f;
                    // 基本線を引く
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth, fOg + 30f, fLeftMargin + fCellWidth, fOg + 230f);
                    // The horizontal axis gets one step per age up to 100: a contract age of 40
                    // gives 60 steps of 610 / 60 ≈ 10.166667, so the axis spans about 610 units.
                    int iAgeRange = 100 - iKeiAge; // 横幅の計算
                    float cellStep = (float)Math.Round(610.0 / iAgeRange, 6, MidpointRounding.AwayFromZero);
                    float fYoHaba = cellStep * iAgeRange;
                    e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth, fOg + 230f, fLeftMargin + fCellWidth + fYoHaba, fOg + 230f);
                    // The contract-age label is three steps wide starting one step left of the
                    // axis, so it centres half a step right of the origin.
                    rectf = new RectangleF(fLeftMargin + fCellWidth - cellStep, fOg + 230f, cellStep * 3, 25f);
                    e.Graphics.DrawString(iKeiAge.ToString(), boldFont, Brushes.Black, rectf, strFormatCenter);

                    // Every step gets a 4-unit tick; every fifth step also gets an age label, e.g.
                    // i = 5 prints 45 for a contract age of 40, in a four-step-wide rectangle
                    // centred half a step right of its tick.
                    for (int i = 1; i <= iAgeRange; i++)
                    {
                        e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth + cellStep * i, fOg + 226f, fLeftMargin + fCellWidth + cellStep * i, fOg + 230f);
                        if (i >= 5 && Math.IEEERemainder(i, 5.0) == 0.0)
                        {
                            rectf = new RectangleF(fLeftMargin + fCellWidth + (i - 1) * cellStep - cellStep / 2f, fOg + 230f, cellStep * 4, 25f);
                            string strJyo = $"{iKeiAge + i}";
                            e.Graphics.DrawString(strJyo, boldFont, Brushes.Black, rectf, strFormatCenter);
                        }
                    }
                    // Five dotted gridlines at 30, 70, 110, 150 and 190 mark the label levels; the
                    // baseline at 230 stays solid.
                    myPen.DashStyle = DashStyle.Dot;
                    iScalePosition = 30;
                    for (int i = 0; i < 5; i++)
                    {
                        e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth, fOg + iScalePosition, fLeftMargin + fCellWidth + fYoHaba, fOg + iScalePosition);
                        iScalePosition += 40;
                    }

                    // サンプル
                    myPen.Width = 2.0f;
                    myPen.DashStyle = DashStyle.Solid;
                    myPen.Color = Color.Red;
                    Pen myPen1 = new Pen(Color.Blue, 2.0f) { DashStyle = DashStyle.Dot };
                    e.Graphics.DrawLine(myPen, fLeftMargin + 9f + fCellWidth, fOg + 40f, fLeftMargin + 9f + 20f + fCellWidth, fOg + 40f);
                    rectf = new RectangleF(fLeftMargin + 31f + fCellWidth, fOg + 30f, 100f, 20f);
                    e.Graphics.DrawString("支払保険料累計", boldFont, Brushes.Black, rectf, strFormatLeft);

                    e.Graphics.DrawLine(myPen1, fLeftMargin + 9f + fCellWidth, fOg + 60f, fLeftMargin + 9f + 20f + fCellWidth, fOg + 60f);
                    rectf = new RectangleF(fLeftMargin + 31f + fCellWidth, fOg + 50f, 100f, 20f);
                    e.Graphics.DrawString("実質負担額累計", boldFont, Brushes.Black, rectf, strFormatLeft);

                    rectf = new RectangleF(fLeftMargin + 13f + fCellWidth, fOg + 70f, 12f, 18f);
                    // LinearGradientBrushを作成
                    LinearGradientBrush b = new LinearGradientBrush(rectf, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(b, rectf);
                    b.Dispose();

                    rectf = new RectangleF(fLeftMargin + 31f + fCellWidth, fOg + 70f, 100f, 20f);
                    e.Graphics.DrawString("解約返戻金", boldFont, Brushes.Black, rectf, strFormatLeft);

                    // Bar k is drawn one step right of k steps from the axis, with height value ×
                    // 200 / (scale × 2,500,000): 3,000,000 at scale 3 gives 80 units; hh advances
                    // even for skipped non-positive values, so later bars keep their age
                    // positions.
                    int hh = 1;
                    foreach (HenItem hi in hl.HenItems)
                    {
                        double dHenrei = hi.H;
                        if (dHenrei > 0.0)
                        {
                            float hen1 = (float)Math.Round(dHenrei * 200.0 / (dScaleYR * doubleRate), 6, MidpointRounding.AwayFromZero);
                            rectf = new RectangleF(fLeftMargin + fCellWidth + hh * cellStep, fOg + 230f - hen1, cellStep, hen1);
                            // A new gradient brush is built for each bar because its gradient
                            // spans the given rectangle, and each is disposed right after use.
                            b = new LinearGradientBrush(rectf, Color.Goldenrod, Color.Yellow, LinearGradientMode.Horizontal);
                            e.Graphics.FillRectangle(b, rectf);
                            b.Dispose();

                        }
                        hh++;
                    }

                    // Each segment joins the previous point at step hh to the current one at hh +
                    // 1; starting the previous heights at 0 makes the first segment rise from the
                    // baseline at the origin.
                    hh = 0;
                    float fP1 = 0f;
                    float fJ1 = 0f;
                    foreach (PesuiItem pi in siList)
                    {
                        // 支払保険料累計
                        float fP2 = (float)Math.Round(pi.Pei * 200.0 / (dScaleYR * doubleRate), 6, MidpointRounding.AwayFromZero);
                        // A segment is drawn only when one of its ends is above the baseline, so
                        // stretches of zero are not drawn over the axis line.
                        if (fP1 > 0 || fP2 > 0)
                            e.Graphics.DrawLine(myPen, fLeftMargin + fCellWidth + hh * cellStep, fOg + 230f - fP1, fLeftMargin + fCellWidth + (hh + 1) * cellStep, fOg + 230f - fP2);
                        // 実質負担額累計
                        float fJ2 = (float)Math.Round(pi.Jtu * 200.0 / (dScaleYR * doubleRate), 6, MidpointRounding.AwayFromZero);
                        if (fJ1 > 0 || fJ2 > 0)
                            e.Graphics.DrawLine(myPen1, fLeftMargin + fCellWidth + hh * cellStep, fOg + 230f - fJ1, fLeftMargin + fCellWidth + (hh + 1) * cellStep, fOg + 230f - fJ2);
                        hh++;
                        fP1 = fP2;
                        fJ1 = fJ2;
                    }

                    // Both pens are disposed here, after the last line that uses them.
                    myPen.Dispose();
                    myPen1.Dispose();
                    // 注意書きも
                    string str3 = "※上記金額は、2019年法人税基本通達改正に基づいて計算しています。";
                    // The red footnote goes 5 below the table frame's bottom, fSonkinH + 655.5.
                    e.Graphics.DrawString(str3, boldFont, Brushes.Red, fLeftMargin, fSonkinH + ft2Height + 5f - fTable2);
                    // Everything fits on one page, so printing stops after it.
                    e.HasMorePages = false;
                }
                // The three alignment formats are created outside any using block, so they are
                // disposed here once the sfMaster block has closed.
                strFormatCenter.Dispose(); // メモリを開放
                strFormatRight.Dispose();
                strFormatLeft.Dispose();
            }
            // The fonts created without using are disposed last, after all drawing that uses them.
            boldFont.Dispose();
            fontTitle.Dispose();
            font.Dispose();

        }

    }
}
