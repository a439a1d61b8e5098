/*
 * Computes per-age and per-year figures for one policy, picked by an index into the shared MyDoc
 * arrays (Mitems, Pitems, PLists, SLists), using Validation for the age limits. MainPei and SpePei
 * choose the stored rate value for the main contract and for the seven rider slots at a given age.
 * MainSon and SpeSon scale those values by the Harai multiplier and reshape them with split-period
 * plans, using the BreakAssets helpers. Both hand some contracts to PrintMath2 when Is2019ZeiM or
 * Is2019ZeiS reports the start date on or after a cutoff. GetAll*, Get*Amant and Get*Nyin total
 * the main contract plus rider slots 0 to 6 for a year offset, the Fiast methods total the stored
 * amounts, and nothing here writes to MyDoc.
 */
using System;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace VisualSeiho2
{
    /// <summary>
    /// Has no fields and keeps no state, so every result depends only on what MyDoc holds for the
    /// given policy index at the time of the call; callers must fill that entry, including seven
    /// SItems, first.
    /// </summary>
    class PrintMath
    {
        #region 料計算方式

        /// <summary>
        /// 主契約 年月 新 旧 料(TM5149対応)
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double MainPei(int nen, int polNo)
        {
            // p stays 0 for any age outside the ranges tested below, so ages before keiAge, or at
            // or past the end age, give 0 rather than an error.
            double p = 0;
            int keiAge = Validation.GetKeiAge(polNo);
            // The code treats the value for argument 0 as the end of the first term (tenkan =
            // mankiAge - keiAge) and the value for argument 1 as the end of the last renewal.
            int mankiAge = Validation.GetMainMankiAge(polNo, 0);
            int lastManki = Validation.GetMainMankiAge(polNo, 1);
            int sumiAge = Validation.GetSumiAge(polNo);

            // In the renewal layout the span from keiAge to lastManki is cut into blocks of tenkan
            // years: the first block reads MP and each later block reads its own MPItems entry.
            if (MyDoc.Mitems[polNo].Kousin == 1)
            {
                int tenkan = mankiAge - keiAge;
                // Counts the renewal blocks after the first. Example: keiAge 30, mankiAge 40,
                // lastManki 80 gives tenkan 10 and ceiling(50 / 10) - 1 = 4, so MPItems[0..3] are
                // used. With lastManki 75 the count is still 4, and the outer nen < lastManki test
                // cuts the last block short.
                int hefDan = (int)Math.Ceiling((double)(lastManki - keiAge) / tenkan) - 1;
                if (nen >= keiAge && nen < lastManki)
                {
                    if (nen < keiAge + tenkan)
                    {
                        p = MyDoc.PLists[polNo].MP;
                    }
                    else
                    {
                        // Finds the block that holds nen. With keiAge 30 and tenkan 10, block i
                        // covers ages [40 + 10i, 50 + 10i), so nen 55 reads MPItems[1].
                        for (int i = 0; i < hefDan; i++)
                        {
                            if (nen >= keiAge + tenkan + (tenkan * i) && nen < keiAge + tenkan + (tenkan * (i + 1)))
                            {
                                p = MyDoc.PLists[polNo].MPItems[i].P;
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside the renewal layout, MP applies for the first Bnen years from keiAge and
                // MPb after that. When sumiAge is below 105, every age at or past sumiAge is then
                // forced back to 0; at 105 or more that cut is skipped.
                if (nen >= keiAge)
                {
                    if (nen < keiAge + MyDoc.PLists[polNo].Bnen)
                    { p = MyDoc.PLists[polNo].MP; }
                    else
                    { p = MyDoc.PLists[polNo].MPb; }
                    //払済年齢以降は終了
                    if (sumiAge < 105 && nen >= sumiAge)
                    { p = 0; }
                }
            }
            // Gives the value of one payment as stored in PLists; unlike MainSon, it applies no
            // Harai multiplier.
            return p;
        }

        /// <summary>
        /// 特約 年月 新 旧 料 (TM5151対応)
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double SpePei(int nen, int polNo)
        {
            // p collects the total for all riders; p2 holds only the renewal-type rider part,
            // taken from TP and TPItems.
            double p = 0;
            double p2 = 0;
            int keiAge = Validation.GetKeiAge(polNo);
            int sumiAge = Validation.GetSumiAge(polNo);
            //改定料率用

            int amnt = 0;
            // Scans the slots from 0 and stops at the first one whose GetSpeMankiAge(..., 1) is
            // positive. Only that slot's Manryo sets the block length amnt. If no slot qualifies,
            // spelep1 keeps slot 6's non-positive value and the renewal part stays 0.
            int spelep1 = 0;
            for (int i = 0; i <= 6; i++)
            {
                spelep1 = Validation.GetSpeMankiAge(polNo, i, 1);
                if (spelep1 > 0)
                { amnt = Validation.IntManryo(MyDoc.SLists[polNo].SItems[i].Manryo, 1); break; }
            }
            if (spelep1 > 0 && nen >= keiAge && nen < spelep1)
            {
                // Same block count as in MainPei, with amnt as the block length. Example: keiAge
                // 40, amnt 10, spelep1 70 gives ceiling(3) - 1 = 2 later blocks, read from
                // TPItems[0] and TPItems[1].
                int hefDan = (int)Math.Ceiling((double)(spelep1 - keiAge) / amnt) - 1;
                if (nen < keiAge + amnt)
                {
                    p2 = MyDoc.PLists[polNo].TP;
                }
                else
                {
                    for (int i = 0; i < hefDan; i++)
                    {
                        if (nen >= keiAge + amnt + (amnt * i) && nen < keiAge + amnt + (amnt * (i + 1)))
                        {
                            p2 = MyDoc.PLists[polNo].TPItems[i].P;
                        }
                    }
                }
            }
            // Only one renewal figure, TP or one TPItems entry, is ever added, however many slots
            // are of the renewal type.
            p += p2;
            // tIndex counts only the slots with Kousin 0. The n-th such slot reads the n-th T
            // field, whatever its slot position; for example, if slot 0 is a renewal slot, slot 1
            // reads T1.
            int tIndex = 0;
            //-----------------------------------

            for (int i = 0; i <= 6; i++)
            {
                double p3 = 0;
                if (MyDoc.SLists[polNo].SItems[i].Kousin == 0)
                {
                    // Each non-renewal slot has its own end age, cut down to sumiAge when sumiAge
                    // is below 105 and earlier than that end.
                    int mankiAge = Validation.GetSpeMankiAge(polNo, i, 0);
                    //満期７０歳未満
                    if (sumiAge < 105 && mankiAge > sumiAge)
                    { mankiAge = sumiAge; }
                    if (nen >= keiAge)
                    {
                        // The same Bnen boundary as for the main contract chooses between the base
                        // fields T1..T7 and the later fields T1b..T7b.
                        if (nen < keiAge + MyDoc.PLists[polNo].Bnen)
                        {
                            switch (tIndex)
                            {
                                case 0: p3 = MyDoc.PLists[polNo].T1; break;
                                case 1: p3 = MyDoc.PLists[polNo].T2; break;
                                case 2: p3 = MyDoc.PLists[polNo].T3; break;
                                case 3: p3 = MyDoc.PLists[polNo].T4; break;
                                case 4: p3 = MyDoc.PLists[polNo].T5; break;
                                case 5: p3 = MyDoc.PLists[polNo].T6; break;
                                case 6: p3 = MyDoc.PLists[polNo].T7; break;
                            }
                        }
                        else
                        {
                            switch (tIndex)
                            {
                                case 0: p3 = MyDoc.PLists[polNo].T1b; break;
                                case 1: p3 = MyDoc.PLists[polNo].T2b; break;
                                case 2: p3 = MyDoc.PLists[polNo].T3b; break;
                                case 3: p3 = MyDoc.PLists[polNo].T4b; break;
                                case 4: p3 = MyDoc.PLists[polNo].T5b; break;
                                case 5: p3 = MyDoc.PLists[polNo].T6b; break;
                                case 6: p3 = MyDoc.PLists[polNo].T7b; break;
                            }
                        }
                        // Ages at or past the slot's (possibly cut) end age add nothing. Ages
                        // before keiAge also add nothing, because p3 is never set for them.
                        if (nen >= mankiAge)
                        { p3 = 0; }
                    }
                    tIndex ++;
                }
                // Renewal slots leave p3 at 0 here, since their share was already added through
                // p2.
                p += p3;
            }
            // Like MainPei, this is one payment's value, with no Harai multiplier.
            return p;

        }

        /// <summary>
        /// 消費税対象判定
        /// </summary>
        /// <param name="sikiDate"></param>
        /// <param name="polType"></param>
        /// <param name="kosin"></param>
        /// <returns></returns>
        public static bool Is2019ZeiM(DateTime sikiDate, int polType, int kosin)
        {
            // Gives true only when kosin is 0 and sikiDate is on or after the cutoff chosen for
            // polType. A renewal contract (kosin not 0) is never true.
            bool ret = false;
            // Two cutoff dates. start applies to polTypes 2, 3, 8, 14 and 15; m85start applies to
            // every polType not listed in the switch; polTypes 0, 1, 5, 6 and 16 are always false.
            DateTime start = new DateTime(2019, 10, 8);
            DateTime m85start = new DateTime(2019, 7, 8);

            if (kosin == 0)
            {
                switch (polType)
                {
                    case 0:
                    case 1:
                    case 5:
                    case 6:
                    case 16:
                        ret = false;
                        break;
                    case 2:
                    case 3:
                    case 8:
                    case 14:
                    case 15:
                        // The test is inclusive and compares full DateTime values, so a sikiDate
                        // at any time on the cutoff day counts as on or after it.
                        if (sikiDate >= start)
                        {
                            ret = true;
                        }
                        else
                        {
                            ret = false;
                        }
                        break;
                    default:
                        if (sikiDate >= m85start)
                        {
                            ret = true;
                        }
                        else
                        {
                            ret = false;
                        }
                        break;
                }

            }
            else
            {
                // Renewal contracts take this branch whatever their polType or date.
                ret = false;
            }
            return ret;

        }
        /// <summary>
        /// 主契約 年月 新 旧 損害保険料 線引基準非対応(TM5667対応)
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double MainSon(int nen, int polNo)
        {
            // son is the result; p is the scaled value before the plan rules reshape it.
            double son = 0;
            double p = 0;
            int polType = MyDoc.Mitems[polNo].MainIndex;
            DateTime sikiDate = MyDoc.Pitems[polNo].Keibi;
            int kosin = MyDoc.Mitems[polNo].Kousin;
            // Contracts that Is2019ZeiM accepts are handled wholly by PrintMath2.MainSon2.
            // Everything below applies only to the remaining contracts.
            if (Is2019ZeiM(sikiDate, polType, kosin) == true) { return PrintMath2.MainSon2(nen, polNo); }

            int keiAge = Validation.GetKeiAge(polNo);
            int mankiAge = Validation.GetMainMankiAge(polNo, 0);
            int lastManki = Validation.GetMainMankiAge(polNo, 1);
            int sumiAge = Validation.GetSumiAge(polNo);
            // sizebiki1 is the share of the term that is paid, rounded to 6 places and stored as
            // float. Example: keiAge 30, sumiAge 60, mankiAge 90 gives 30 / 60 = 0.5. Only the
            // non-renewal branch uses it.
            float sizebiki1 = (float)Math.Round((double)(sumiAge - keiAge) / (mankiAge - keiAge), 6, MidpointRounding.AwayFromZero);
            // kakeru multiplies a stored value by 12 when Harai is 0, by 2 when Harai is 1, and by
            // 1 for any other Harai.
            int kakeru;
            if (MyDoc.PLists[polNo].Harai == 0)
            { kakeru = 12; }
            else if (MyDoc.PLists[polNo].Harai == 1)
            { kakeru = 2; }
            else
            { kakeru = 1; }
            //改定料率用
            int tenkan = mankiAge - keiAge;
            // The renewal branch repeats MainPei's block lookup and multiplies by kakeru. It
            // applies neither sizebiki1 nor any of the plan rules below.
            if (MyDoc.Mitems[polNo].Kousin == 1)
            {
                int hefDan = (int)Math.Ceiling((double)(lastManki - keiAge) / tenkan) - 1;
                if (nen >= keiAge && nen < lastManki)
                {
                    if (nen < keiAge + tenkan)
                    {
                        p = MyDoc.PLists[polNo].MP;
                    }
                    else
                    {
                        for (int i = 0; i < hefDan; i++)
                        {
                            if (nen >= keiAge + tenkan + (tenkan * i) && nen < keiAge + tenkan + (tenkan * (i + 1)))
                            {
                                p = MyDoc.PLists[polNo].MPItems[i].P;
                            }
                        }
                    }
                }
                son = p * kakeru;
            }
            else
            {
                //-----------------------------------
                if (nen >= keiAge)
                {
                    if (nen < keiAge + MyDoc.PLists[polNo].Bnen)
                    {
                        // The result is floored to a whole number after scaling. Example: MP 1000,
                        // kakeru 12, sizebiki1 0.5 gives 6000.
                        p = (int)Math.Floor(MyDoc.PLists[polNo].MP * kakeru * sizebiki1);
                    }
                    else
                    {
                        p = (int)Math.Floor(MyDoc.PLists[polNo].MPb * kakeru * sizebiki1);
                    }
                }

                //満期180未満
                if (polType <= 1 || polType == 5 || polType == 16)
                {
                    // polTypes 0, 1, 5 and 16, and any polType below 0, give 0 at every age, even
                    // though p was computed above.
                    son = 0;
                }
                //終身6/7*4/5プラン 4:健康増進型定期保険(ハーフ)
                else if (polType == 4)
                {
                    //0.7期後半4割減
                    int earlierDate = (int)Math.Floor(tenkan * 0.7);
                    // polType 4 split: for a tenkan of 10, earlierDate is floor(7.0) = 7 and
                    // laterDate is 3.
                    int laterDate = tenkan - earlierDate;
                    // During the early years only floor(p * 0.25) is returned. The withheld part,
                    // p - floor(p * 0.25), for each early year is added up and paid out over the
                    // later years through BreakAssets. Example: p 1000 gives 250 early, a
                    // floatingPr of 750 * 7 = 5250, and 1000 + 1750 = 2750 in each of the three
                    // later years. From mankiAge on, son is p.
                    if (nen < keiAge + earlierDate)
                    { son = Math.Floor(p * 0.25); }
                    else if (nen < mankiAge)
                    {
                        double floatingPr = (p - Math.Floor(p * 0.25)) * earlierDate;
                        son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                    }
                    else { son = p; }
                }
                //6.3/7.3 * 4/5 プラン
                else if (polType == 6)
                {
                    // polType 6 halves p only when Mh is true and nen is below mankiAge; in every
                    // other case son stays 0.
                    if (MyDoc.PLists[polNo].Mh == true && nen < mankiAge)
                    {
                        son = Math.Floor(p * 0.5);
                    }
                }
                //終身6.3/7.3プラン
                else if (polType == 7 || polType == 9)
                {
                    //終身は6.3プラン
                    int earlierDate = (int)Math.Floor(tenkan * 0.6);
                    // polTypes 7 and 9 use a 0.6 split only when mankiAge is above 70 and keiAge +
                    // 2 * tenkan is above 105. In that case, ages at or past mankiAge give 0.
                    // Otherwise the full p is paid up to mankiAge.
                    int laterDate = tenkan - earlierDate;
                    if (mankiAge > 70 && keiAge + tenkan * 2 > 105)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p * 0.5); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p - Math.Floor(p * 0.5)) * earlierDate;
                            son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (nen < mankiAge)
                    {
                        son = p;
                    }
                }
                //一時払いプラン
                else if (polType == 11)
                {
                    // polType 11 tries its tiers in order, and the first whose mankiAge and keiAge
                    // + 2 * tenkan thresholds match decides the early fraction: 0.25, 0.333333 or
                    // 0.5. The part withheld in the early years is spread over the later years by
                    // BreakAssets. If no tier matches, the full p is paid up to mankiAge.
                    int earlierDate = (int)Math.Floor(tenkan * 0.6);
                    int laterDate = tenkan - earlierDate;
                    // The two threshold sets differ only in their lower tiers. When IsNewTeizo is
                    // true they are 95 for the middle tier and mankiAge above 45 alone for the
                    // half tier; when it is false they are 105, and 60 with 90. Example: mankiAge
                    // 85, keiAge 40, tenkan 45 gives 130 > 120, so the 0.25 tier applies under
                    // both sets.
                    if (Validation.IsNewTeizo(sikiDate))
                    {
                        if (mankiAge > 80 && keiAge + tenkan * 2 > 120)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.25); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.25)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else if (mankiAge > 70 && keiAge + tenkan * 2 > 95)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.333333); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.333333)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else if (mankiAge > 45)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.5); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.5)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else if (nen < mankiAge)
                        {
                            son = p;
                        }
                    }
                    else
                    {
                        if (mankiAge > 80 && keiAge + tenkan * 2 > 120)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.25); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.25)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else if (mankiAge > 70 && keiAge + tenkan * 2 > 105)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.333333); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.333333)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else if (mankiAge > 60 && keiAge + tenkan * 2 > 90)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.5); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.5)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else if (nen < mankiAge)
                        {
                            son = p;
                        }
                    }
                }
                //就学応援
                else if (polType == 2 && Validation.IsNewIryo(sikiDate) && MyDoc.Mitems[polNo].zenson == true)
                {
                    //---------就学応援2018新---------
                    p = 0;
                    // For polType 2 (when IsNewIryo and zenson both hold), p is rebuilt from MP or
                    // MPb times kakeru with no sizebiki1 and no flooring, and the full value is
                    // paid at every age below sumiAge.
                    if (nen >= keiAge)
                    {
                        if (nen < keiAge + MyDoc.PLists[polNo].Bnen)
                        {
                            p = MyDoc.PLists[polNo].MP * kakeru;
                        }
                        else
                        {
                            p = MyDoc.PLists[polNo].MPb * kakeru;
                        }
                    }
                    if (nen < sumiAge)
                    {
                        son = p;
                    }
                }
                //ドリームプラン(死亡支払金分払のみ旧)
                else if (polType == 3 && Validation.IsNewGan(sikiDate))
                {
                    //---------新---------
                    p = 0;
                    // polType 3 with IsNewGan rebuilds p in the same way. When IsNewIryo or
                    // IsNewGan fails, polTypes 2 and 3 fall through to the last two branches with
                    // the floored, share-scaled p.
                    if (nen >= keiAge)
                    {
                        if (nen < keiAge + MyDoc.PLists[polNo].Bnen)
                        {
                            p = MyDoc.PLists[polNo].MP * kakeru;
                        }
                        else
                        {
                            p = MyDoc.PLists[polNo].MPb * kakeru;
                        }
                    }
                    //---------------------------
                    if (MyDoc.Mitems[polNo].zenson == true)
                    {
                        if (nen < sumiAge)
                        {
                            son = p;
                        }
                    }
                    else
                    {
                        //0.5期後半4割減
                        int earlierDate = (int)Math.Floor(tenkan * 0.5);
                        int laterDate = tenkan - earlierDate;
                        int kikanEnd = keiAge + earlierDate;
                        // When sumiAge equals mankiAge, the plain 0.5 split is used, just as for
                        // the other plans, with earlierDate = floor(tenkan * 0.5).
                        if (sumiAge == mankiAge)
                        {
                            if (nen < keiAge + earlierDate)
                            { son = Math.Floor(p * 0.5); }
                            else if (nen < mankiAge)
                            {
                                double floatingPr = (p - Math.Floor(p * 0.5)) * earlierDate;
                                son = p + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                            }
                        }
                        else
                        {
                            // Otherwise p2 scales p by the paid share of the term. Example: p
                            // 1200, jisaga 20, tenkan 30 gives floor(800) = 800; kikanEnd marks
                            // the end of the early part.
                            int jisaga = sumiAge - keiAge;
                            //保険料
                            double p2 = Math.Floor(p * jisaga / tenkan);

                            if (nen < keiAge + earlierDate)
                            {
                                // While still before sumiAge, half of p2 is returned. From sumiAge
                                // up to the end of the early part, BreakAssets2 releases the saved
                                // amount in halves of p2 until it is used up.
                                if (nen < sumiAge)
                                {
                                    son = Math.Floor(p2 * 0.5);
                                }
                                else
                                {
                                    double floatingPr = (p2 - Math.Floor(p2 * 0.5)) * jisaga;
                                    floatingPr += (p - p2) * jisaga;
                                    son = BreakAssets2(nen, sumiAge, p2, floatingPr);
                                }

                            }
                            else if (nen < mankiAge)
                            {
                                // After the early part, p2 is paid in full plus the yearly share
                                // worked out by BreakAssets4, capped at floor of half of p2 scaled
                                // by earlierDate / laterDate.
                                son = p2 + BreakAssets4(nen, p, p2, jisaga, earlierDate, laterDate, kikanEnd);
                            }
                        }
                    }
                }
                else if (sumiAge == 105)
                {
                    // When sumiAge is exactly 105, p is returned at every age, with no upper
                    // limit; before keiAge, p is 0 anyway.
                    son = p;
                }
                else if (nen < mankiAge)
                {
                    // Any other polType (including 8, 10 and up) returns p only while nen is below
                    // mankiAge.
                    son = p;
                }
            }
            // Non-renewal results are whole numbers except in the polType 2 and 3 rebuilds, whose
            // unfloored p can pass through.
            return son;
        }

        /// <summary>
        /// 標準料率 2019消費税対象(TM5665対応)
        /// </summary>
        /// <param name="mainI"></param>
        /// <param name="polType"></param>
        /// <param name="sikiDate"></param>
        /// <returns></returns>
        public static bool Is2019ZeiS(int mainI, int polType, DateTime sikiDate)
        {
            // The cutoff is chosen by the main contract type, mainI, using the same grouping as
            // Is2019ZeiM. The rider kind, polType, decides whether the cutoff matters. Unlike
            // Is2019ZeiM there is no renewal check here.
            bool ret = false;
            DateTime baseDate;
            if (mainI == 2 || mainI == 3 || mainI == 8 || mainI == 14 || mainI == 15)
            {
                baseDate = new DateTime(2019, 10, 8);
            }
            else
            {
                baseDate = new DateTime(2019, 7, 8);
            }
            switch (polType)
            {
                // Rider kinds 0 and 7 are never true, whatever the date.
                case 0:
                case 7:
                    ret = false;
                    break;
                default:
                    if (sikiDate >= baseDate)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                    break;
            }
            return ret;

        }

        /// <summary>
        /// 特約 年月 新 旧 損害保険料(TM5672対応)
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double SpeSon(int nen, int polNo)
        {
            // son accumulates the renewal part and then each slot's part.
            double son = 0;
            double p = 0;
            int keiAge = Validation.GetKeiAge(polNo);
            // pList is reused throughout; its T and Tb fields are indexed either by slot or by
            // tIndex, depending on the path taken.
            PList pList = MyDoc.PLists[polNo];
            int kakeru;
            if (pList.Harai == 0)
            { kakeru = 12; }
            else if (pList.Harai == 1)
            { kakeru = 2; }
            else
            { kakeru = 1; }
            DateTime sikiDate = MyDoc.Pitems[polNo].Keibi;
            MainItem m = MyDoc.Mitems[polNo];
            int mainI = m.MainIndex;
            int kosin = m.Kousin;
            // When Sumi equals the literal 全期, the age comes from the main Manryo; otherwise it
            // comes from Sumi itself, both through IntManryo2019. This differs from
            // Validation.GetSumiAge, which SpesonZ and the other methods use.
            int sumiAge = m.Sumi.Equals("全期") ? Validation.IntManryo2019(m.Manryo, m.NenIndex, keiAge) : Validation.IntManryo2019(m.Sumi, m.NenIndex, keiAge);
            //-------2019消費税---------
            if (Is2019ZeiM(sikiDate, mainI, kosin))
            {
                // If Is2019ZeiM holds and either PrintMath2 check is at most 300000, son is the
                // sum of T(i+1) * kakeru over every slot covering nen, and the method returns at
                // once. If both checks exceed 300000, the code falls through to the general path
                // even though Is2019ZeiM was true.
                if (PrintMath2.Check50_30man(polNo) <= 300000 || PrintMath2.Check70_30man(polNo) <= 300000)
                {
                    SpeList sL = MyDoc.SLists[polNo];
                    for (int i = 0; i < 7; i++)
                    {
                        SpeItem sItem = sL.SItems[i];
                        int sMenry = Validation.IntManryo2019(sItem.Manryo, sItem.NenIndex, keiAge);
                        // Each slot is cut at sumiAge. Example: a slot ending at 80 with sumiAge
                        // 65 covers ages keiAge up to 64.
                        int sikimen = sMenry > sumiAge ? sumiAge : sMenry;
                        if (nen >= keiAge && nen < sikimen)
                        {
                            double sonw = 0;
                            switch (i)
                            {
                                // This path indexes T by slot position i, not by tIndex, and uses
                                // no Tb values, no renewal part and no plan rules.
                                case 0: sonw = pList.T1; break;
                                case 1: sonw = pList.T2; break;
                                case 2: sonw = pList.T3; break;
                                case 3: sonw = pList.T4; break;
                                case 4: sonw = pList.T5; break;
                                case 5: sonw = pList.T6; break;
                                case 6: sonw = pList.T7; break;
                                default: break;
                            }
                            son = son + (sonw * kakeru);
                        }
                    }
                    return son;
                }
            }
            //-----------------------------------

            int spelep1 = 0;
            // As in SpePei, only the first slot with a positive renewal end age is used, and the
            // loop breaks there. Here the block length comes from that slot's own end age for
            // argument 0 rather than from its Manryo.
            for (int i = 0; i <= 6; i++)
            {
                spelep1 = Validation.GetSpeMankiAge(polNo, i, 1);
                int tenkan = Validation.GetSpeMankiAge(polNo, i, 0) - keiAge;
                if (spelep1 > 0)
                {
                    if (nen >= keiAge && nen < spelep1)
                    {
                        int hefDan = (int)Math.Ceiling((double)(spelep1 - keiAge) / tenkan) - 1;
                        if (nen < keiAge + tenkan)
                        {
                            p = pList.TP;
                        }
                        else
                        {
                            for (int j = 0; j < hefDan; j++)
                            {
                                if (nen >= keiAge + tenkan + (tenkan * j) && nen < keiAge + tenkan + (tenkan * (j + 1)))
                                {
                                    p = pList.TPItems[j].P;
                                }
                            }
                        }
                    }
                    break;
                }
            }
            // The renewal part is scaled by kakeru once; it stays 0 when no slot qualifies or nen
            // lies outside that slot's range.
            son = son + p * kakeru;
            //-----------------------------------

            int tIndex = 0;
            for (int i = 0; i <= 6; i++)
            {
                double p2 = 0;
                SpeItem sItem = MyDoc.SLists[polNo].SItems[i];
                if (sItem.Kousin == 0)
                {
                    // When Is2019ZeiS holds for the main type and this slot's kind, the slot's
                    // value, chosen by slot index i and already multiplied by kakeru, goes to
                    // PrintMath2.SpeSonZ2 along with the sumiAge from above. Otherwise SpesonZ
                    // receives the raw T or Tb value chosen by tIndex, and applies kakeru itself.
                    if (Is2019ZeiS(m.MainIndex, KindName.TokuIndex(sItem.SpeKind), sikiDate))
                    {
                        //*****2017税込み改定対応チェック*****
                        double sonw = 0;
                        switch (i)
                        {
                            case 0: sonw = pList.T1; break;
                            case 1: sonw = pList.T2; break;
                            case 2: sonw = pList.T3; break;
                            case 3: sonw = pList.T4; break;
                            case 4: sonw = pList.T5; break;
                            case 5: sonw = pList.T6; break;
                            case 6: sonw = pList.T7; break;
                        }
                        
                        p2 = PrintMath2.SpeSonZ2(nen, sItem, sumiAge, keiAge, sonw * kakeru);
                        
                       
                        
                    }
                    else
                    {
                        if (nen < keiAge + pList.Bnen)
                        {
                            switch (tIndex)
                            {
                                case 0: p2 = SpesonZ(nen, i, polNo, pList.T1); break;
                                case 1: p2 = SpesonZ(nen, i, polNo, pList.T2); break;
                                case 2: p2 = SpesonZ(nen, i, polNo, pList.T3); break;
                                case 3: p2 = SpesonZ(nen, i, polNo, pList.T4); break;
                                case 4: p2 = SpesonZ(nen, i, polNo, pList.T5); break;
                                case 5: p2 = SpesonZ(nen, i, polNo, pList.T6); break;
                                case 6: p2 = SpesonZ(nen, i, polNo, pList.T7); break;
                            }
                        }
                        else
                        {
                            switch (tIndex)
                            {
                                case 0: p2 = SpesonZ(nen, i, polNo, pList.T1b); break;
                                case 1: p2 = SpesonZ(nen, i, polNo, pList.T2b); break;
                                case 2: p2 = SpesonZ(nen, i, polNo, pList.T3b); break;
                                case 3: p2 = SpesonZ(nen, i, polNo, pList.T4b); break;
                                case 4: p2 = SpesonZ(nen, i, polNo, pList.T5b); break;
                                case 5: p2 = SpesonZ(nen, i, polNo, pList.T6b); break;
                                case 6: p2 = SpesonZ(nen, i, polNo, pList.T7b); break;
                            }
                        }
                    }
                    // tIndex advances for every non-renewal slot on both paths, so it always
                    // equals the number of earlier non-renewal slots.
                    tIndex ++;
                }
                // Renewal slots add 0 here, because their share came in through the renewal part.
                son += p2;
            }
            return son;
        }

        /// <summary>
        /// 標準料率 各特約の年払保険料(消費税込)の線引処理
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="i"></param>
        /// <param name="polNo"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private static double SpesonZ(int nen, int i, int polNo, double p)
        {
            // son is the reshaped yearly value returned to SpeSon; p2 is the scaled input that the
            // plans work on.
            double son = 0;
            double p2 = 0;
            DateTime sikiDate = MyDoc.Pitems[polNo].Keibi;
            int keiAge = Validation.GetKeiAge(polNo);
            int speKind = KindName.TokuIndex(MyDoc.SLists[polNo].SItems[i].SpeKind);
            int mankiAge = Validation.GetSpeMankiAge(polNo, i, 0);
            int sumiAge = Validation.GetSumiAge(polNo);

            // seppuAge is the rider end age, cut down to sumiAge when sumiAge is below 105 and
            // earlier than that end.
            int seppuAge;
            if (sumiAge < 105 && mankiAge > sumiAge)
            { seppuAge = sumiAge; }
            else
            { seppuAge = mankiAge; }

            // sizebiki2 is the paid share of the rider term. Example: keiAge 30, seppuAge 60,
            // mankiAge 80 gives 30 / 50 = 0.6.
            float sizebiki2 = (float)Math.Round((double)(seppuAge - keiAge) / (mankiAge - keiAge), 6, MidpointRounding.AwayFromZero);
            int kakeru;
            if (MyDoc.PLists[polNo].Harai == 0)
            { kakeru = 12; }
            else if (MyDoc.PLists[polNo].Harai == 1)
            { kakeru = 2; }
            else
            { kakeru = 1; }

            //改定料率用
            int tenkan = mankiAge - keiAge;
            if (nen >= keiAge)
            {
                // p2 is floored after scaling, and stays 0 before keiAge. Example: p 500, kakeru
                // 12, sizebiki2 0.6 gives 3600.
                p2 = (int)Math.Floor(p * kakeru * sizebiki2);
            }
            //----満期2.3倍 特約死亡：保15,27,28,29,30、所得150,
            if (speKind == 0)
            {
                // Rider kind 0 gives 0 at every age.
                son = 0;
            }
            //満期７０歳死亡保障特約用　0.7期後半4割減
            else if (speKind == 5 || speKind == 6)
            {
                // Kinds 5 and 6 use the same 0.7 split as main polType 4: a quarter early, the
                // withheld part spread over the later years by BreakAssets, then p2 in full from
                // mankiAge on.
                int earlierDate = (int)Math.Floor(tenkan * 0.7);
                int laterDate = tenkan - earlierDate;
                if (nen < keiAge + earlierDate)
                { son = Math.Floor(p2 * 0.25); }
                else if (nen < mankiAge)
                {
                    double floatingPr = (p2 - Math.Floor(p2 * 0.25)) * earlierDate;
                    son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                }
                else { son = p2; }
            }
            //定期保険６．３条件付き5割減
            else if (speKind == 7)
            {
                // Kind 7 is halved only when Th is true and nen is below mankiAge; otherwise son
                // stays 0.
                if (MyDoc.PLists[polNo].Th == true && nen < mankiAge)
                {
                    son = Math.Floor(p2 * 0.5);
                }
            }
            //終身は６．３プラン
            else if (speKind == 8 || speKind == 10)
            {
                // Kinds 8 and 10 follow main polTypes 7 and 9: a 0.6 split under the 70 and 105
                // test, otherwise the full p2 up to mankiAge.
                int earlierDate = (int)Math.Floor(tenkan * 0.6);
                int laterDate = tenkan - earlierDate;
                if (mankiAge > 70 && keiAge + tenkan * 2 > 105)
                {
                    if (nen < keiAge + earlierDate)
                    { son = Math.Floor(p2 * 0.5); }
                    else if (nen < mankiAge)
                    {
                        double floatingPr = (p2 - Math.Floor(p2 * 0.5)) * earlierDate;
                        son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                    }
                }
                else if (nen < mankiAge)
                {
                    son = p2;
                }
            }
            //特約　一時払
            else if (speKind == 12)
            {
                // Kind 12 uses the same tiers, thresholds and IsNewTeizo switch as main polType
                // 11, with p2 in place of p.
                int earlierDate = (int)Math.Floor(tenkan * 0.6);
                int laterDate = tenkan - earlierDate;
                if (Validation.IsNewTeizo(sikiDate))
                {
                    if (mankiAge > 80 && keiAge + tenkan * 2 > 120)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p2 * 0.25); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p2 - Math.Floor(p2 * 0.25)) * earlierDate;
                            son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (mankiAge > 70 && keiAge + tenkan * 2 > 95)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p2 * 0.333333); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p2 - Math.Floor(p2 * 0.333333)) * earlierDate;
                            son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (mankiAge > 45)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p2 * 0.5); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p2 - Math.Floor(p2 * 0.5)) * earlierDate;
                            son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (nen < mankiAge)
                    {
                        son = p2;
                    }
                }
                else
                {
                    if (mankiAge > 80 && keiAge + tenkan * 2 > 120)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p2 * 0.25); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p2 - Math.Floor(p2 * 0.25)) * earlierDate;
                            son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (mankiAge > 70 && keiAge + tenkan * 2 > 105)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p2 * 0.333333); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p2 - Math.Floor(p2 * 0.333333)) * earlierDate;
                            son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (mankiAge > 60 && keiAge + tenkan * 2 > 90)
                    {
                        if (nen < keiAge + earlierDate)
                        { son = Math.Floor(p2 * 0.5); }
                        else if (nen < mankiAge)
                        {
                            double floatingPr = (p2 - Math.Floor(p2 * 0.5)) * earlierDate;
                            son = p2 + BreakAssets(nen, mankiAge, laterDate, floatingPr);
                        }
                    }
                    else if (nen < mankiAge)
                    {
                        son = p2;
                    }
                }
            }
            else if (seppuAge == 105)
            {
                // When seppuAge is exactly 105, p2 is returned with no end age.
                son = p2;
            }
            else if (nen < mankiAge)
            {
                // Any other kind returns p2 while nen is below the rider's own mankiAge, not the
                // cut seppuAge.
                son = p2;
            }
            return son;

        }

        /// <summary>
        /// 料計算方式４特約用
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="man"></param>
        /// <param name="kouki"></param>
        /// <param name="sisan"></param>
        /// <returns></returns>
        internal static double BreakAssets(int nen, int man, int kouki, double sisan)
        {
            // Splits sisan over kouki years as whole numbers. mod is the exact share (the * 1000
            // and / 1000 cancel out), rod is that share rounded half up, and amari is the rounding
            // error, between -0.5 and 0.5.
            double mod = sisan * 1000 / kouki / 1000;
            double rod = Math.Floor(mod + 0.5);
            double amari = mod - rod;
            double amariSum = amari;
            double amari2 = Math.Floor(amariSum + 0.5);
            // The loop runs once for each later-period year already passed before nen: kouki -
            // (man - nen) times, and not at all when that count is 0 or negative. It adds up the
            // error and takes off each whole unit it pays out, so that the yearly results add back
            // to sisan.
            for (int i = 0; i < kouki - (man - nen); i++)
            {
                amariSum += amari;
                amari2 = Math.Floor(amariSum + 0.5);
                if (amari2 != 0) { amariSum -= amari2; }
            }
            // Example: sisan 10, kouki 3, man 50. For nen 47 the loop runs 0 times and returns 3.
            // For nen 48 it runs once: amariSum reaches 0.667, rounds to 1, and 4 is returned. For
            // nen 49 it runs twice and returns 3, so the three years add up to 10.
            return rod + amari2;

        }

        /// <summary>
        /// 料計算方式４主契約
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="suminen"></param>
        /// <param name="p"></param>
        /// <param name="sisan"></param>
        /// <returns></returns>
        private static double BreakAssets2(int nen, int suminen, double p, double sisan)
        {
            // rod is half of p, floored, and is the most paid per year. yen counts the years since
            // suminen. num is what is left of sisan after yen full payments.
            double rod = Math.Floor(p * 0.5);
            int yen = nen - suminen;
            double num = sisan - rod * yen;
            // Pays rod while at least rod remains, then the leftover, then 0. Example: p 1000,
            // sisan 1200 gives 500, 500, 200 and then 0 for yen 0, 1, 2 and 3.
            if (num <= 0)
            {
                rod = 0;
            }
            else if (num < rod)
            {
                rod = num;
            }
            return rod;
        }

        /// <summary>
        /// 料計算方式４主契約
        /// </summary>
        /// <param name="nen"></param>
        /// <param name="mainp"></param>
        /// <param name="mp"></param>
        /// <param name="sumikikan"></param>
        /// <param name="zenkikan"></param>
        /// <param name="koukikan"></param>
        /// <param name="zennen"></param>
        /// <returns></returns>
        private static double BreakAssets4(int nen, double mainp, double mp, int sumikikan, int zenkikan, int koukikan, int zennen)
        {
            // zenki is the smaller of sumikikan and zenkikan, and kouki is how far zenkikan
            // exceeds sumikikan, or 0 when it does not.
            int zenki = sumikikan;
            int kouki = zenkikan - sumikikan;
            if (kouki < 0) { kouki = 0; zenki = zenkikan; }
            // d1 is what was held back over the early years that were paid; d2 is half of mp for
            // each early year past the paid period. d3 is their difference, raised to 0 if
            // negative.
            double d1 = (mainp - Math.Floor(mp * 0.5)) * zenki;
            double d2 = Math.Floor(mp * 0.5) * kouki;
            double d3 = d1 - d2;
            if (d3 < 0) { d3 = 0; }

            // d4 adds the gap between mainp and mp for each paid year past the early part.
            int yukou_sumikikan = sumikikan - zenkikan;
            if (yukou_sumikikan < 0) { yukou_sumikikan = 0; }
            double d4 = (mainp - mp) * yukou_sumikikan;
            // d5 is the yearly cap: half of mp scaled by zenkikan / koukikan, floored. d6 is the
            // saved amount left after paying d5 for each year since zennen.
            double d5 = Math.Floor(mp * 0.5 * zenkikan / koukikan);
            double d6 = d3 + d4 - d5 * (nen - zennen);
            double ret;

            // Example: mainp 1000, mp 600, sumikikan 4, zenkikan 5, koukikan 5, zennen 35 gives d3
            // = 2800 - 300 = 2500 and d5 = 300. At nen 35 the result is 300; at nen 43 it is 2500
            // - 2400 = 100; after that it is 0.
            if (d6 < 0)
            { ret = 0; }
            else if (d6 < d5)
            { ret = d6; }
            else
            { ret = d5; }
            return ret;
        }

        /// <summary>
        /// 払込金額変更指示対応
        /// </summary>
        /// <param name="yer"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static int GetAllAmant(int yer, int pos)
        {
            // Totals the main contract and rider slots 0 to 6 for the same year offset; each part
            // is already truncated to int by its own method.
            int sumAmant = GetMainAmant(yer, pos);
            for (int i = 0; i < 7; i++)
            {
                sumAmant = sumAmant + GetSpeAmant(yer, pos, i);
            }
            return sumAmant;
        }

        /// <summary>
        /// 払込金額変更指示対応
        /// </summary>
        /// <param name="yer"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static int GetMainAmant(int yer, int pos)
        {
            // r is built as a double and truncated toward zero when it is returned.
            double r = 0;
            int keiAge = Validation.GetKeiAge(pos);
            // keiYear is the age reached after yer years, so every keiYear >= keiAge test below
            // simply requires yer to be 0 or more.
            int keiYear = keiAge + yer;
            int mankiAge = Validation.GetMainMankiAge(pos, 0);
            // For renewal contracts, the end age is that of the last renewal, so the amount runs
            // across all the blocks.
            if (MyDoc.Mitems[pos].Kousin == 1)
            { mankiAge = Validation.GetMainMankiAge(pos, 1); }
            //変額転換・成年保険金年金・無事戻名称変更
            if (MyDoc.Mitems[pos].MainIndex < 3)
            {
                // Types below 3 return Amant for every yer of 0 or more, with no end age. Types 3,
                // 4 and 15 return 0 through the next branch.
                if (keiYear >= keiAge)
                { r = MyDoc.Mitems[pos].Amant; }
            }
            else if (MyDoc.Mitems[pos].MainIndex < 5 || MyDoc.Mitems[pos].MainIndex == 15)
            { r = 0; }
            else if (MyDoc.Mitems[pos].MainIndex == 10)
            {
                //増減タイプA
                int flatPeriod = MyDoc.Mitems[pos].MainLep1 - 1;
                // Percent inputs are turned into fractions rounded to 4 places; for example, a
                // MainLep3 of 30 gives a floor ratio minP of 0.3.
                double minP = Math.Round(MyDoc.Mitems[pos].MainLep3 * 0.01, 4, MidpointRounding.AwayFromZero);
                double goukonekisu;
                int shousuTen = MyDoc.Mitems[pos].MainLep4;
                int maxDone;
                // When MainLep5 is set, the reduction step comes from the term itself: 1 / term
                // when MainLep6 is set, otherwise (1 - minP) spread over the years after the flat
                // period. maxDone, the number of decimal places kept, is MainLep7 - 1. Otherwise
                // the step is MainLep2 percent, and 4 places are kept.
                if (MyDoc.Mitems[pos].MainLep5)
                {
                    if (MyDoc.Mitems[pos].MainLep6)//加入年齢が増減期間と同じ
                    { goukonekisu = 1d / (mankiAge - keiAge); }

                    else//加入年齢が増減期間と異なる
                    {
                        goukonekisu = (1 - minP) / (mankiAge - keiAge - flatPeriod);
                    }
                    maxDone = MyDoc.Mitems[pos].MainLep7 - 1;
                }
                else
                {
                    goukonekisu = Math.Round(MyDoc.Mitems[pos].MainLep2 * 0.01, 4, MidpointRounding.AwayFromZero);
                    maxDone = 4;
                }

                if (keiYear >= keiAge && keiYear < mankiAge)
                {
                    if (yer < flatPeriod)
                    {
                        r = MyDoc.Mitems[pos].Amant;
                    }
                    else
                    {
                        // hefDan is the number of reduction steps reached, counted in groups of
                        // shousuTen years. Example: Amant 1000000, flatPeriod 2, shousuTen 1, step
                        // 0.05 gives 950000 at yer 2 and 900000 at yer 3, never below Amant *
                        // minP.
                        double hefDan = Math.Ceiling(Convert.ToDouble(yer + 1 - flatPeriod) / shousuTen);
                        r = Math.Floor(MyDoc.Mitems[pos].Amant * Math.Round(1 - goukonekisu * hefDan, maxDone, MidpointRounding.AwayFromZero));
                        //最低保険金額
                        if (r < MyDoc.Mitems[pos].Amant * minP)
                        { r = (int)Math.Floor(MyDoc.Mitems[pos].Amant * minP); }
                    }
                }
            }
            else if (MyDoc.Mitems[pos].MainIndex == 11)
            {
                //増減タイプB
                //続行年金額の計算
                int tsudukiPeriod = MyDoc.Mitems[pos].MainLep1;
                // Type 11: z is the yearly linear growth, c is the compound rate after the
                // continuation period, and maxDone is the cap as a multiple of Amant.
                double z = Math.Round(MyDoc.Mitems[pos].MainLep2 * 0.01, 4, MidpointRounding.AwayFromZero);
                double c = Math.Round(MyDoc.Mitems[pos].MainLep3 * 0.01, 4, MidpointRounding.AwayFromZero);
                int maxDone = MyDoc.Mitems[pos].MainLep4;

                if (keiYear >= keiAge && keiYear < mankiAge)
                {
                    // Example: Amant 1000, z 0.1, tsudukiPeriod 3 gives 1000, 1100 and 1200 for
                    // yer 0 to 2. At yer 3 the base of 1200 (koikimenjo 2) is compounded once, so
                    // a c of 0.05 gives 1260, capped at Amant * maxDone.
                    if (keiYear < keiAge + tsudukiPeriod)
                    { r = Math.Floor(MyDoc.Mitems[pos].Amant * Math.Round(1 + z * (keiYear - keiAge), 4, MidpointRounding.AwayFromZero)); }
                    else
                    {
                        int koikimenjo;
                        if (tsudukiPeriod > 0)
                        {
                            koikimenjo = tsudukiPeriod - 1;
                        }
                        else
                        { koikimenjo = 0; }
                        r = Math.Floor(Math.Floor(MyDoc.Mitems[pos].Amant * Math.Round(1 + z * koikimenjo, 4, MidpointRounding.AwayFromZero)) * Math.Pow((1 + c), (keiYear - keiAge - tsudukiPeriod + 1)));
                        //最高保険金
                        if (r > MyDoc.Mitems[pos].Amant * maxDone)
                        { r = MyDoc.Mitems[pos].Amant * maxDone; }
                    }
                }
            }
            else if (MyDoc.Mitems[pos].MainIndex == 12)
            {
                //増減タイプC
                //「逓減・逓増定期用改定型払込免除金額の計算」経過年数で減算
                int itiji = MyDoc.Mitems[pos].MainLep1;
                // Type 12 turns MainLep2 into a fraction without rounding it. Before the last
                // itiji years, r adds KyuhuKin over every remaining year up to the end; inside
                // them it adds KyuhuKin over the next itiji years. Each term is truncated to int
                // before it is added.
                double henn = MyDoc.Mitems[pos].MainLep2 * 0.01;
                if (keiYear >= keiAge && keiYear < mankiAge)
                {
                    if (keiYear < mankiAge - itiji)
                    {
                        //経過胃年数を求める
                        for (int i = keiYear - keiAge; i < mankiAge - keiAge; i++)
                        {
                            r += (int)Validation.KyuhuKin(i, henn, MyDoc.Mitems[pos].Amant);
                        }

                    }
                    else if (keiYear < mankiAge)
                    {
                        for (int i = keiYear - keiAge; i < keiYear - keiAge + itiji; i++)
                        {
                            r += (int)Validation.KyuhuKin(i, henn, MyDoc.Mitems[pos].Amant);
                        }
                    }
                }
            }
            else if (keiYear >= keiAge && keiYear < mankiAge)
            {
                // All other types return Amant, or Amant * MainLep1 for type 13, but only from
                // keiAge up to just before mankiAge.
                if (MyDoc.Mitems[pos].MainIndex == 13)
                { r = MyDoc.Mitems[pos].Amant * MyDoc.Mitems[pos].MainLep1; }
                else
                { r = MyDoc.Mitems[pos].Amant; }
            }

            // The cast truncates toward zero, so any fractional part left by the type 12 sums or
            // the caps is dropped.
            return (int)r;
        }

        /// <summary>
        /// 払込金額変更指示対応
        /// </summary>
        /// <param name="yer"></param>
        /// <param name="pos"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        public static int GetSpeAmant(int yer, int pos, int idx)
        {
            // r is built as a double and truncated at the end, as in GetMainAmant.
            double r = 0;
            int keiAge = Validation.GetKeiAge(pos);
            int keiYear = keiAge + yer;
            int maxP = MyDoc.SLists[pos].SItems[idx].Amnt;
            int speLep1 = MyDoc.SLists[pos].SItems[idx].SpeLep1;
            double speLep2 = MyDoc.SLists[pos].SItems[idx].SpeLep2;
            double speLep3 = MyDoc.SLists[pos].SItems[idx].SpeLep3;
            int speLep4 = MyDoc.SLists[pos].SItems[idx].SpeLep4;
            bool speLep5 = MyDoc.SLists[pos].SItems[idx].SpeLep5;
            bool speLep6 = MyDoc.SLists[pos].SItems[idx].SpeLep6;
            int speLep7 = MyDoc.SLists[pos].SItems[idx].SpeLep7;
            int mankiAge;
            int kind = KindName.TokuIndex(MyDoc.SLists[pos].SItems[idx].SpeKind);

            // The rider end age is the renewal end age when it is positive, and the plain end age
            // for argument 0 otherwise.
            int manki = Validation.GetSpeMankiAge(pos, idx, 1);
            if (manki > 0)
            { mankiAge = manki; }
            else
            {
                mankiAge = Validation.GetSpeMankiAge(pos, idx, 0);
            }

            //５：定期死亡保障特約
            if (kind == 0 && keiYear >= keiAge)
            {
                // Kind 0 returns maxP for every yer of 0 or more, with no end age.
                r = maxP;
            }
            //s:定期死亡保障特約用
            if (kind >= 7 && kind <= 10 && keiYear >= keiAge && keiYear < mankiAge)
            {
                r = maxP;
            }
            //６：所得保障特約
            if (kind == 11)
            {
                //続行年金額の計算
                int tsudukiPeriod = speLep1 - 1;
                // Kind 11 mirrors main type 10: SpeLep3 is the floor ratio, the step comes from
                // SpeLep2 or is derived through SpeLep5 and SpeLep6, SpeLep4 is the number of
                // years per step, SpeLep7 - 1 sets the decimal places, and the flat period is
                // SpeLep1 - 1.
                double z = Math.Round(speLep3 * 0.01, 4, MidpointRounding.AwayFromZero);
                double c;
                int maxDone;
                if (speLep5)
                {
                    if (speLep6)//加入年齢が増減期間と同じ
                    { c = 1d / (mankiAge - keiAge); }
                    else//加入年齢が増減期間と異なる
                    { c = (1 - z) / (mankiAge - keiAge - tsudukiPeriod); }
                    maxDone = speLep7 - 1;
                }
                else
                {
                    c = Math.Round(speLep2 * 0.01, 4, MidpointRounding.AwayFromZero);
                    maxDone = 4;
                }

                if (keiYear >= keiAge && keiYear < mankiAge)
                {
                    if (keiYear - keiAge < tsudukiPeriod)
                    {
                        r = maxP;
                    }
                    else
                    {
                        // Example: maxP 100000, flat period 1, SpeLep4 2, step 0.1 gives ceiling(2
                        // / 2) = 1 step at yer 2, so 90000, never below maxP * z.
                        double hefDan = Math.Ceiling(Convert.ToDouble(yer + 1 - tsudukiPeriod) / speLep4);
                        r = (int)(Math.Floor(maxP * Math.Round(1 - c * hefDan, maxDone, MidpointRounding.AwayFromZero)));
                        //最低保障額
                        if (r < maxP * z)
                        { r = (int)Math.Floor(maxP * z); }
                    }
                }
            }
            //７：新型所得保障
            if (kind == 12 && keiYear >= keiAge && keiYear < mankiAge)
            {
                // Kind 12 mirrors main type 11: it grows linearly by SpeLep2 percent for SpeLep1
                // years, then compounds by SpeLep3 percent, capped at maxP * SpeLep4.
                if (keiYear - keiAge < speLep1)
                {
                    r = Math.Floor(maxP * Math.Round(1 + speLep2 * 0.01 * (keiYear - keiAge), 4, MidpointRounding.AwayFromZero));
                }
                else
                {
                    int koikimenjo;
                    if (speLep1 > 0)
                    {
                        koikimenjo = speLep1 - 1;
                    }
                    else
                    { koikimenjo = 0; }
                    r = Math.Floor(Math.Floor(maxP * Math.Round(1 + speLep2 * 0.01 * koikimenjo, 4, MidpointRounding.AwayFromZero)) * Math.Pow(1 + speLep3 * 0.01, keiYear + 1 - keiAge - speLep1));
                    //最高保障額
                    if (r > maxP * speLep4)
                    { r = maxP * speLep4; }
                }

            }
            //８：介護特約
            if (kind == 13 && keiYear >= keiAge && keiYear < mankiAge)
            {
                // Kind 13 mirrors main type 12, using SpeLep1 as the final window and SpeLep2
                // percent as the rate. Here the KyuhuKin results are added as doubles and
                // truncated only when returned.
                if (keiYear < mankiAge - speLep1)
                {
                    //経過胃年数を求める
                    for (int i = keiYear - keiAge; i < mankiAge - keiAge; i++)
                    {
                        r += Validation.KyuhuKin(i, speLep2 * 0.01, maxP);
                    }
                }
                else if (keiYear <= mankiAge)
                {
                    for (int i = keiYear - keiAge; i < keiYear - keiAge + speLep1; i++)
                    {
                        r += Validation.KyuhuKin(i, speLep2 * 0.01, maxP);
                    }
                }
            }
            //９：重点治療
            if (kind == 14 && keiYear >= keiAge && keiYear < mankiAge)
            {
                // Kind 14 is maxP times SpeLep1, within the rider's age range.
                r = maxP * speLep1;
            }

            return (int)r;
        }

        /// <summary>
        /// 名古屋対応 入院対鋭
        /// </summary>
        /// <param name="yer"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static int GetAllNyin(int yer, int pos)
        {
            // Same totalling pattern as GetAllAmant, over the Nyin methods.
            int sumNyin = GetMainNyin(yer, pos);
            for (int i = 0; i < 7; i++)
            {
                sumNyin = sumNyin + GetSpeNyin(yer, pos, i);
            }
            return sumNyin;
        }

        /// <summary>
        /// 名古屋対応 入院対鋭
        /// </summary>
        /// <param name="yer"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static int GetMainNyin(int yer, int pos)
        {
            int r = 0;
            int keiAge = Validation.GetKeiAge(pos);
            int keiYear = keiAge + yer;
            int mankiAge = Validation.GetMainMankiAge(pos, 0);
            if (MyDoc.Mitems[pos].Kousin == 1)
            { mankiAge = Validation.GetMainMankiAge(pos, 1); }

            //９定額入院分担保保険
            if (MyDoc.Mitems[pos].MainIndex == 2 && keiYear >= keiAge)
            {
                // MainIndex 2 gives Nyuin for every yer of 0 or more, with no end age; MainIndex
                // 14 gives it only before mankiAge; every other type gives 0.
                r = MyDoc.Mitems[pos].Nyuin;
            }
            if (MyDoc.Mitems[pos].MainIndex == 14 && keiYear >= keiAge && keiYear < mankiAge)
            {
                r = MyDoc.Mitems[pos].Nyuin;
            }

            return r;

        }

        /// <summary>
        /// 名古屋対応 入院対鋭
        /// </summary>
        /// <param name="yer"></param>
        /// <param name="pos"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        public static int GetSpeNyin(int yer, int pos, int idx)
        {
            int r = 0;
            int keiAge = Validation.GetKeiAge(pos);
            int keiYear = keiAge + yer;
            int maxP = MyDoc.SLists[pos].SItems[idx].Amnt;
            int mankiAge;
            int kind = KindName.TokuIndex(MyDoc.SLists[pos].SItems[idx].SpeKind);
            // The end age is resolved as in GetSpeAmant; only kind 17 uses it, while kind 1 has no
            // end age.
            int manki = Validation.GetSpeMankiAge(pos, idx, 1);
            if (manki > 0)
            { mankiAge = manki; }
            else
            {
                mankiAge = Validation.GetSpeMankiAge(pos, idx, 0);
            }
            //入院一時金特約
            if (kind == 1)
            {
                if (keiYear >= keiAge)
                {
                    r = maxP;
                }
            }
            //入院一時金特約(無配当)
            if (kind == 17 && keiYear >= keiAge && keiYear < mankiAge)
            {
                r = maxP;
            }

            return r;

        }

        /// <summary>
        /// 返戻判定
        /// </summary>
        /// <param name="hList"></param>
        /// <returns></returns>
        public static double MaxHenrei(HenList hList)
        {
            // Because max starts at 0, an empty list, or one whose H values are all 0 or below,
            // gives 0.
            double max = 0;
            foreach (HenItem hItem in hList.HenItems)
            {
                if (hItem.H > max)
                {
                    max = hItem.H;
                }
            }
            return max;
        }

        /// <summary>
        /// ファーストKit対応（初期入力対象ではなく保証対象のはなし)
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static int FiastAmount(int i)
        {
            int amnt = MyDoc.Mitems[i].Amant;
            // Rider face amounts are added only for these five main types, and only for rider
            // kinds 0 and 7 to 12. Any other main type returns Amant alone.
            if (MyDoc.Mitems[i].MainIndex == 0 ||
                MyDoc.Mitems[i].MainIndex == 5 ||
                MyDoc.Mitems[i].MainIndex == 6 ||
                MyDoc.Mitems[i].MainIndex == 7 ||
                MyDoc.Mitems[i].MainIndex == 16)
            {
                for (int j = 0; j <= 6; j++)
                {
                    int kind = KindName.TokuIndex(MyDoc.SLists[i].SItems[j].SpeKind);
                    if (kind == 0 || kind == 7 || kind == 8 || kind == 9 || kind == 10 || kind == 11 || kind == 12)
                    {
                        amnt = amnt + MyDoc.SLists[i].SItems[j].Amnt;
                    }
                }
            }
            return amnt;
        }

        /// <summary>
        /// ファーストKit対応 Kitタイプ
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static int FiastNuin(int i)
        {
            int nyuin = MyDoc.Mitems[i].Nyuin;
            // Main type 4 adds only kind 6 riders; every other main type adds kinds 1 and 17 to
            // Nyuin.
            if (MyDoc.Mitems[i].MainIndex == 4)
            {
                for (int j = 0; j <= 6; j++)
                {
                    if (KindName.TokuIndex(MyDoc.SLists[i].SItems[j].SpeKind) == 6)
                    {
                        nyuin = nyuin + MyDoc.SLists[i].SItems[j].Amnt;
                    }
                }
            }
            else
            {
                for (int j = 0; j <= 6; j++)
                {
                    int kind = KindName.TokuIndex(MyDoc.SLists[i].SItems[j].SpeKind);
                    if (kind == 1 || kind == 17)
                    {
                        nyuin = nyuin + MyDoc.SLists[i].SItems[j].Amnt;
                    }
                }
            }
            return nyuin;
        }

        /// <summary>
        /// ファーストKit対応 P集計
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static double FiastP(int i)
        {
            // Adds the stored fields as they are: no Tb or MPb values, no MPItems or TPItems
            // entries, and no Harai multiplier.
            double d1 = MyDoc.PLists[i].MP + MyDoc.PLists[i].TP +
                MyDoc.PLists[i].T1 + MyDoc.PLists[i].T2 + MyDoc.PLists[i].T3 + MyDoc.PLists[i].T4 +
                MyDoc.PLists[i].T5 + MyDoc.PLists[i].T6 + MyDoc.PLists[i].T7;
            return d1;
        }

        #endregion
    }
}
