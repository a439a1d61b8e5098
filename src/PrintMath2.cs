using System;
using System.Collections.Generic;

namespace VisualSeiho2
{
    /// <summary>
    /// 2019年法人税基本通達改正（9-3-5、9-3-5の2）の損金算入額
    /// </summary>
    internal static class PrintMath2
    {
        /// <summary>
        /// 主契約 2019年通達の損金算入額（年額）
        /// </summary>
        /// <param name="nen">年齢</param>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double MainSon2(int nen, int polNo)
        {
            int keiAge = Validation.GetKeiAge(polNo);
            MainItem m = MyDoc.Mitems[polNo];
            PList pList = MyDoc.PLists[polNo];
            int kikan = Kikan(polNo, out int haraiNen);
            int nendo = nen - keiAge;
            // nendo counts policy years from 0. Ages before the contract, or from the end of the
            // term on, contribute nothing.
            if (nendo < 0 || nendo >= kikan) { return 0; }

            //年度ごとの年間保険料
            double[] pei = new double[kikan];
            // Only the paying years are filled, so later years stay 0 and a short-term plan has no
            // premium after haraiNen. Years from Bnen on use MPb instead of MP.
            for (int y = 0; y < haraiNen; y++)
            {
                pei[y] = (y < pList.Bnen ? pList.MP : pList.MPb) * Kakeru(pList.Harai);
            }
            //9-3-5注2 短期払 30万円以下は支払時の損金
            if (Check50_30man(polNo) <= 300000) { return pei[nendo]; }
            //9-3-5の2 70%以下 30万円以下は期間按分のみ
            if (Check70_30man(polNo) <= 300000) { return Son2019(nendo, pei, haraiNen, 0, 0, 0, 0); }

            //解約返戻金額が最も高い年度の経過後から取崩し
            int henStart = 0;
            double max = 0;
            List<HenItem> hItems = MyDoc.HenLists[polNo].HenItems;
            for (int k = 0; k < hItems.Count; k++)
            {
                // Strict > keeps the first year with the highest refund. henStart is the year
                // after it, and stays 0 when no refund is positive. For example, a peak at k = 12
                // starts drawdown in year 13.
                if (hItems[k].H > max) { max = hItems[k].H; henStart = k + 1; }
            }
            return Son2019(nendo, pei, haraiNen, m.HenKubun, m.MaxHenRitu, m.SisanKIkan, henStart);
        }

        /// <summary>
        /// 特約 2019年通達の損金算入額（年額）
        /// </summary>
        /// <param name="nen">年齢</param>
        /// <param name="sItem">特約</param>
        /// <param name="sumiAge">主契約の払込終了年齢</param>
        /// <param name="keiAge">契約年齢</param>
        /// <param name="annualPremium">年間保険料</param>
        /// <returns></returns>
        public static double SpeSonZ2(int nen, SpeItem sItem, int sumiAge, int keiAge, double annualPremium)
        {
            int manki = Validation.IntManryo2019(sItem.Manryo, sItem.NenIndex, keiAge);
            if (nen < keiAge || nen >= manki) { return 0; }
            // Rider premiums stop at the earlier of the main policy's paying end and the rider's
            // maturity.
            int sumi = sumiAge < manki ? sumiAge : manki;
            double[] pei = new double[manki - keiAge];
            for (int y = 0; keiAge + y < sumi; y++)
            {
                pei[y] = annualPremium;
            }
            return Son2019(nen - keiAge, pei, sumi - keiAge, sItem.HenKubun, sItem.MaxHenRitu, sItem.SisanKIkan, 0);
        }

        /// <summary>
        /// 9-3-5の2 注 最高返戻率70%以下・年換算保険料相当額30万円以下の判定
        /// 返戻率区分1の時、同じ被保険者の年換算保険料相当額の合計（対象外は double.MaxValue）
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double Check70_30man(int polNo)
        {
            // MaxValue makes the caller's 300,000 comparison fail for every HenKubun but 1.
            if (MyDoc.Mitems[polNo].HenKubun != 1) { return double.MaxValue; }
            double sum = 0;
            foreach (int k in SameHiho(polNo))
            {
                int kikan = Kikan(k, out int haraiNen);
                // The annual premium is averaged over the term: 200,000 a year paid for 10 years
                // on a 20-year term counts as 100,000.
                sum += PrintMath.FiastP(k) * Kakeru(MyDoc.PLists[k].Harai) * haraiNen / kikan;
            }
            return sum;
        }

        /// <summary>
        /// 9-3-5 注2 短期払込で年間保険料30万円以下の判定
        /// 返戻率区分0の短期払の時、同じ被保険者の短期払契約の年間保険料の合計（対象外は double.MaxValue）
        /// </summary>
        /// <param name="polNo"></param>
        /// <returns></returns>
        public static double Check50_30man(int polNo)
        {
            // Returns MaxValue unless the policy is HenKubun 0 and paid in fewer years than its
            // term, so the caller's 300,000 test fails.
            if (MyDoc.Mitems[polNo].HenKubun != 0 || Kikan(polNo, out int nen) <= nen) { return double.MaxValue; }
            double sum = 0;
            foreach (int k in SameHiho(polNo))
            {
                if (MyDoc.Mitems[k].HenKubun == 0 && Kikan(k, out int haraiNen) > haraiNen)
                {
                    sum += PrintMath.FiastP(k) * Kakeru(MyDoc.PLists[k].Harai);
                }
            }
            return sum;
        }

        /// <summary>
        /// 年度の損金算入額
        /// </summary>
        /// <param name="nendo">経過年数 0から</param>
        /// <param name="pei">年度ごとの年間保険料</param>
        /// <param name="haraiNen">払込年数</param>
        /// <param name="henKubun">0:50%以下 1:70%以下 2:85%以下 3:85%超</param>
        /// <param name="maxHenRitu">最高返戻率(%)</param>
        /// <param name="sisanKikan">資産計上期間(85%超)</param>
        /// <param name="henStart">取崩し開始年度(85%超)</param>
        /// <returns></returns>
        private static double Son2019(int nendo, double[] pei, int haraiNen, int henKubun, double maxHenRitu, int sisanKikan, int henStart)
        {
            int kikan = pei.Length;
            double total = 0;
            foreach (double p in pei) { total += p; }
            //当期分 短期払は総保険料を保険期間で按分
            Func<int, double> touki = y => haraiNen < kikan ? PrintMath.BreakAssets(y, kikan, kikan, total) : pei[y];
            int zenki;
            int kouki;
            Func<int, double> sisan;
            if (henKubun == 1 || henKubun == 2)
            {
                double wari = henKubun == 1 ? 0.4 : 0.6;
                // For example, kikan 25 gives zenki 10 and kouki 18.
                zenki = (int)Math.Floor(kikan * 0.4);
                kouki = (int)Math.Floor(kikan * 0.75);
                sisan = y => Math.Floor(touki(y) * wari);
            }
            else if (henKubun == 3)
            {
                double ritu = maxHenRitu * 0.01;
                // Clamping to kikan - 1 keeps kikan - kouki at least 1 for the add-back below, and
                // kouki never comes before zenki.
                zenki = Math.Min(sisanKikan, kikan - 1);
                kouki = Math.Min(Math.Max(zenki, henStart), kikan - 1);
                // For example, maxHenRitu 100 and touki 1,000,000 book 900,000 as assets in years
                // 0-9 and 700,000 afterwards.
                sisan = y => Math.Floor(touki(y) * ritu * (y < 10 ? 0.9 : 0.7));
            }
            else
            {
                return touki(nendo);
            }
            // Before zenki part of the premium is booked as assets, until kouki the full amount
            // counts, and from kouki the assets are added back over kikan - kouki years.
            if (nendo < zenki) { return touki(nendo) - sisan(nendo); }
            if (nendo < kouki) { return touki(nendo); }
            double sisanSum = 0;
            for (int y = 0; y < zenki; y++) { sisanSum += sisan(y); }
            // With no booked assets, for example when zenki is 0, there is nothing to add back.
            if (sisanSum <= 0) { return touki(nendo); }
            return touki(nendo) + PrintMath.BreakAssets(nendo, kikan, kikan - kouki, sisanSum);
        }

        // 同じ被保険者の2019年通達対象の契約
        private static IEnumerable<int> SameHiho(int polNo)
        {
            for (int k = 0; k < MyDoc.Pitems.Count; k++)
            {
                // Mitems and Pitems are read by the same index. The policy itself is yielded only
                // when it qualifies.
                MainItem m = MyDoc.Mitems[k];
                if (MyDoc.Pitems[k].HiIndex == MyDoc.Pitems[polNo].HiIndex && PrintMath.Is2019ZeiM(MyDoc.Pitems[k].Keibi, m.MainIndex, m.Kousin))
                { yield return k; }
            }
        }

        // 保険期間の年数（haraiNen:払込年数）
        private static int Kikan(int polNo, out int haraiNen)
        {
            int keiAge = Validation.GetKeiAge(polNo);
            MainItem m = MyDoc.Mitems[polNo];
            int kikan = Validation.IntManryo2019(m.Manryo, m.NenIndex, keiAge) - keiAge;
            // 全期 means paying for the whole term. haraiNen is capped at kikan, so a later paying
            // end never exceeds the term.
            haraiNen = m.Sumi.Equals("全期") ? kikan : Validation.IntManryo2019(m.Sumi, m.NenIndex, keiAge) - keiAge;
            if (haraiNen > kikan) { haraiNen = kikan; }
            return kikan;
        }

        /// <summary>
        /// Multiplier from one premium to the annual amount: 12 for harai 0, 2 for harai 1,
        /// otherwise 1.
        /// </summary>
        private static int Kakeru(int harai)
        {
            if (harai == 0) { return 12; }
            if (harai == 1) { return 2; }
            return 1;
        }
    }
}
