/*
 * Turns contract dates, birth dates and term strings from MyDoc into ages, and builds the display
 * strings and tax comments used by the reports. Term strings such as years, an age or lifelong all
 * pass through KikanToAge, which gives a maturity age; the main-contract and rider helpers feed it
 * each policy's contract age. The tax-comment methods choose a label first by the 2019 rule check
 * in PrintMath, then by renewal type, then by product class, and hand the long-term level and
 * increasing-term cases to shared age formulas.
 */
using System;

namespace VisualSeiho2
{
    /// <summary>
    /// 年齢・期間・表示文字列の共通処理
    /// </summary>
    internal static class Validation
    {
        #region 年齢

        /// <summary>
        /// 契約日の満年齢（誕生日当日に加齢）
        /// </summary>
        /// <param name="keibi">契約日</param>
        /// <param name="birth">生年月日</param>
        /// <returns></returns>
        public static int KeiNen(DateTime keibi, DateTime birth)
        {
            // Example: born 1980-06-15 with a contract date of 2020-06-14 gives 40, which drops to
            // 39 because the birthday has not yet come; a contract date of 2020-06-15 gives 40.
            int age = keibi.Year - birth.Year;
            if (keibi.Month < birth.Month || (keibi.Month == birth.Month && keibi.Day < birth.Day))
            { age--; }
            return age;
        }

        /// <summary>
        /// 証券の契約年齢
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static int GetKeiAge(int polNo)
        {
            PolicyItem poli = MyDoc.Pitems[polNo];
            // The policy's HiIndex picks the insured person whose birth date is used.
            return KeiNen(poli.Keibi, MyDoc.Hitems[poli.HiIndex].Birth);
        }

        #endregion

        #region 期間文字列

        /// <summary>
        /// 年齢の文字列（更新終了年齢など）を年齢にする
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int IntManryo(string s)
        {
            return IntManryo(s, 0, 0);
        }

        /// <summary>
        /// 期間の文字列（更新型の更新期間）を年数にする
        /// </summary>
        /// <param name="s"></param>
        /// <param name="nenIndex">1:年 それ以外:歳</param>
        /// <returns></returns>
        public static int IntManryo(string s, int nenIndex)
        {
            return IntManryo(s, nenIndex, 0);
        }

        /// <summary>
        /// 期間の文字列を満了年齢にする　終身は105歳
        /// </summary>
        /// <param name="s">"N年"、"N歳"、"終身"</param>
        /// <param name="nenIndex">数字だけの時 1:年 それ以外:歳</param>
        /// <param name="keiAge">契約年齢</param>
        /// <returns></returns>
        public static int IntManryo(string s, int nenIndex, int keiAge)
        {
            // Every IntManryo overload ends here with 105 as the lifelong age; the overloads with
            // fewer arguments pass 0 for the contract age and the unit choice.
            return KikanToAge(s, nenIndex, keiAge, 105);
        }

        /// <summary>
        /// 2019年通達用の満了年齢　終身は116歳
        /// </summary>
        /// <param name="s"></param>
        /// <param name="nenIndex"></param>
        /// <param name="keiAge"></param>
        /// <returns></returns>
        public static int IntManryo2019(string s, int nenIndex, int keiAge)
        {
            return KikanToAge(s, nenIndex, keiAge, 116);
        }

        private static int KikanToAge(string s, int nenIndex, int keiAge, int syusin)
        {
            // A null or blank string gives 0, which callers such as GetSpeSumi treat as having no
            // term.
            if (s == null) { return 0; }
            // 全角数字・空白も読めるように
            string w = s.Normalize(System.Text.NormalizationForm.FormKC).Replace(" ", "");
            if (w.Length == 0) { return 0; }
            if (w.StartsWith("終身")) { return syusin; }
            int n = 0;
            int keta = 0;
            // Only the leading digits are read; whatever follows them is treated as the unit.
            while (keta < w.Length && char.IsDigit(w[keta]))
            {
                n = n * 10 + (w[keta] - '0');
                keta++;
            }
            // Text that starts with neither 終身 nor a digit gives 0.
            if (keta == 0) { return 0; }
            string tani = w.Substring(keta);
            // Example with contract age 35: "10年" gives 45, "60歳" gives 60, and a bare "20" gives
            // 55 when nenIndex is 1 but 20 otherwise.
            if (tani.StartsWith("年") || (tani.Length == 0 && nenIndex == 1))
            { return keiAge + n; }
            return n;
        }

        #endregion

        #region 満期・払込

        /// <summary>
        /// 主契約の満了年齢 kind 0:保険期間（更新型は初回） 1:更新型の最終満了年齢
        /// </summary>
        /// <param name="polNo"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static int GetMainMankiAge(int polNo, int kind)
        {
            // Kind 0 turns Manryo into an age using the contract age; kind 1 reads Syuryo as an
            // age, but only for renewal-type contracts.
            MainItem m = MyDoc.Mitems[polNo];
            if (kind == 0)
            { return IntManryo(m.Manryo, m.NenIndex, GetKeiAge(polNo)); }
            if (m.Kousin == 1)
            { return IntManryo(m.Syuryo); }
            return 0;
        }

        /// <summary>
        /// 特約の満了年齢 kind 0:保険期間（更新型は初回） 1:更新型の最終満了年齢（更新型以外は0）
        /// </summary>
        /// <param name="polNo"></param>
        /// <param name="idx">特約欄 0～6</param>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static int GetSpeMankiAge(int polNo, int idx, int kind)
        {
            SpeItem s = MyDoc.SLists[polNo].SItems[idx];
            // An empty rider kind marks an unused rider slot, which gives 0 whatever the kind.
            if (s.SpeKind.Equals("")) { return 0; }
            if (kind == 0)
            { return IntManryo(s.Manryo, s.NenIndex, GetKeiAge(polNo)); }
            if (s.Kousin == 1)
            { return IntManryo(s.Syuryo); }
            return 0;
        }

        /// <summary>
        /// 主契約の払込終了年齢　105:終身払　全期（または未入力）は保険期間と同じ
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static int GetSumiAge(int polNo)
        {
            MainItem m = MyDoc.Mitems[polNo];
            // A blank or 全期 payment term falls back to the policy term, so payment ends when the
            // cover does.
            string sumi = (m.Sumi == null || m.Sumi.Trim().Length == 0 || m.Sumi.Equals("全期")) ? m.Manryo : m.Sumi;
            return IntManryo(sumi, m.NenIndex, GetKeiAge(polNo));
        }

        /// <summary>
        /// 特約の払込終了年齢（105歳未満で最も遅いもの）　無ければ0
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static int GetSpeSumi(int polNo)
        {
            int ret = 0;
            for (int i = 0; i <= 6; i++)
            {
                // The final renewal age is used when there is one; otherwise the first term is
                // used. Lifelong (105) riders never count.
                int manki = GetSpeMankiAge(polNo, i, 1);
                if (manki == 0)
                { manki = GetSpeMankiAge(polNo, i, 0); }
                if (manki < 105 && manki > ret)
                { ret = manki; }
            }
            return ret;
        }

        #endregion

        #region 表示文字列

        /// <summary>
        /// 保険期間の表示
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static string GetMankiStr(int polNo)
        {
            int manki = GetMainMankiAge(polNo, 0);
            if (MyDoc.Mitems[polNo].Kousin == 1)
            { return string.Format("{0}年間", manki - GetKeiAge(polNo)); }
            if (manki == 105)
            { return "終身"; }
            return string.Format("{0}歳まで", manki);
        }

        /// <summary>
        /// 払込期間の表示
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static string GetSumiStr(int polNo)
        {
            int sumi = GetSumiAge(polNo);
            // Lifelong payment is checked before renewal type, so a renewal contract whose payment
            // term works out to 105 shows 終身払.
            if (sumi == 105)
            { return "終身払"; }
            if (MyDoc.Mitems[polNo].Kousin == 1)
            { return "全期間"; }
            return string.Format("{0}歳まで", sumi);
        }

        /// <summary>
        /// 払込方法 0:月払 1:半年払 2:年払
        /// </summary>
        /// <param name="harai"></param>
        /// <returns></returns>
        public static string HraiStr(int harai)
        {
            if (harai == 2)
            { return "年払"; }
            if (harai == 1)
            { return "半年払"; }
            return "月払";
        }

        /// <summary>
        /// 和暦の短い表示（H30.4.1、R1.5.1）
        /// </summary>
        /// <param name="date"></param>
        /// <param name="kind">0:短い表示</param>
        /// <returns></returns>
        public static string JapanDateStr(DateTime date, int kind)
        {
            // Era start dates run from newest to oldest; the loop stops at the first start date
            // that is not after the date, and dates earlier than every start fall into the last
            // era.
            DateTime[] start = { new DateTime(2019, 5, 1), new DateTime(1989, 1, 8), new DateTime(1926, 12, 25), new DateTime(1912, 7, 30), new DateTime(1868, 1, 1) };
            string[] gengo = { "R", "H", "S", "T", "M" };
            int e = 0;
            while (e < start.Length - 1 && date < start[e])
            { e++; }
            // Example: 2019-05-01 gives R1.5.1, while 2019-04-30 gives 2019 − 1989 + 1 = H31.4.30.
            return string.Format("{0}{1}.{2}.{3}", gengo[e], date.Year - start[e].Year + 1, date.Month, date.Day);
        }

        #endregion

        #region 改定日

        /// <summary>
        /// 逓増定期の新基準（2008年2月28日以降の契約）
        /// </summary>
        public static bool IsNewTeizo(DateTime keibi)
        {
            // The boundary is inclusive, so a contract dated exactly on this day follows the new
            // rule.
            return keibi >= new DateTime(2008, 2, 28);
        }

        /// <summary>
        /// がん保険の新基準（2012年4月27日以降の契約）
        /// </summary>
        public static bool IsNewGan(DateTime keibi)
        {
            return keibi >= new DateTime(2012, 4, 27);
        }

        /// <summary>
        /// 医療保険の新基準（2018年4月1日以降の契約）
        /// </summary>
        public static bool IsNewIryo(DateTime keibi)
        {
            return keibi >= new DateTime(2018, 4, 1);
        }

        #endregion

        #region 税務コメント

        /// <summary>
        /// 主契約の税務コメント（PrintMath.MainSon と同じ区分）
        /// </summary>
        public static string MainZei(int mainIndex, int keiAge, int mankiAge, int kousin, int sumiAge, bool mh,
            bool isNewTeizo, bool isNewGan, bool isNewIryo, bool zenson, MainItem mItem, DateTime keibi)
        {
            // The 2019 rule, when it applies, overrides both the renewal check and the product
            // switch below.
            if (PrintMath.Is2019ZeiM(keibi, mainIndex, kousin))
            {
                // The policy number comes from mItem's position in Mitems; if mItem is not found,
                // the 300000 checks are skipped.
                int polNo = MyDoc.Mitems.IndexOf(mItem);
                if (polNo >= 0 && (PrintMath2.Check50_30man(polNo) <= 300000 || PrintMath2.Check70_30man(polNo) <= 300000))
                { return "全額損金"; }
                return HenKubunZei(mItem.HenKubun);
            }
            if (kousin == 1)
            { return "全額損金"; }
            switch (mainIndex)
            {
                case 0:
                case 1:
                case 5:
                case 16:
                    return "資産計上";
                case 4:
                    return "1/4損金";
                case 6:
                    // For this class, mh alone chooses between half deductible and asset.
                    return mh ? "1/2損金" : "資産計上";
                case 7:
                case 9:
                    return ChouheiZei(keiAge, mankiAge);
                case 11:
                    return TeizoZei(keiAge, mankiAge, isNewTeizo);
                case 3:
                    // Classed as half deductible only on or after the cancer-insurance cut-off
                    // date, and only when zenson is false.
                    return (isNewGan && !zenson) ? "1/2損金" : "全額損金";
                default:
                    return "全額損金";
            }
        }

        /// <summary>
        /// 特約の税務コメント（PrintMath.SpeSon / SpesonZ と同じ区分）
        /// </summary>
        public static string TokuZei(int tokuKind, int keiAge, int mankiAge, int kousin, int sumiAge, bool th,
            bool isNewTeizo, DateTime keibi, int mainIndex, int henKubun)
        {
            // Unlike MainZei, renewal riders are fully deductible before the 2019 rule is even
            // checked.
            if (kousin == 1)
            { return "全額損金"; }
            if (PrintMath.Is2019ZeiS(mainIndex, tokuKind, keibi))
            { return HenKubunZei(henKubun); }
            switch (tokuKind)
            {
                case 0:
                    return "資産計上";
                case 5:
                case 6:
                    return "1/4損金";
                case 7:
                    return th ? "1/2損金" : "資産計上";
                case 8:
                case 10:
                    return ChouheiZei(keiAge, mankiAge);
                case 12:
                    return TeizoZei(keiAge, mankiAge, isNewTeizo);
                default:
                    return "全額損金";
            }
        }

        // 2019年通達の返戻率区分 0:50%以下 1:70%以下 2:85%以下 3:85%超
        private static string HenKubunZei(int henKubun)
        {
            switch (henKubun)
            {
                case 1: return "4割資産";
                case 2: return "6割資産";
                case 3: return "資産計上";
                default: return "全額損金";
            }
        }

        // 長期平準定期（満期70歳超、契約年齢＋保険期間×2が105超）は1/2損金
        private static string ChouheiZei(int keiAge, int mankiAge)
        {
            // Example: contract age 40 to age 80 gives 40 + 40×2 = 120, which is over 105, so
            // 1/2損金; a term ending at age 70 fails the first test and gives 全額損金.
            return (mankiAge > 70 && keiAge + (mankiAge - keiAge) * 2 > 105) ? "1/2損金" : "全額損金";
        }

        // 逓増定期の損金割合
        private static string TeizoZei(int keiAge, int mankiAge, bool isNewTeizo)
        {
            // Example: contract age 30 to age 90 gives 30 + 60×2 = 150, which is over 120, so
            // 1/4損金. Contract age 40 to age 70 gives 1/2損金 under both rules: new because 70 > 45,
            // old because 70 > 60 and 40 + 60 = 100 > 90.
            int tenkan = mankiAge - keiAge;
            if (mankiAge > 80 && keiAge + tenkan * 2 > 120)
            { return "1/4損金"; }
            if (mankiAge > 70 && keiAge + tenkan * 2 > (isNewTeizo ? 95 : 105))
            { return "1/3損金"; }
            if (isNewTeizo ? mankiAge > 45 : (mankiAge > 60 && keiAge + tenkan * 2 > 90))
            { return "1/2損金"; }
            return "全額損金";
        }

        #endregion

        /// <summary>
        /// 逓増型の給付金額（year:経過年数 0から）
        /// </summary>
        /// <param name="year"></param>
        /// <param name="rate"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static double KyuhuKin(int year, double rate, int amount)
        {
            // 端数の切捨てで1円少なくならないよう decimal で掛ける
            return (double)(amount * (decimal)Math.Round(1 + rate * year, 4, MidpointRounding.AwayFromZero));
        }
    }
}
