using System;
using System.Collections.Generic;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// テスト用の顧客データ（被保険者2名・証券2件）
    /// </summary>
    internal static class Sample
    {
        public static SpeItem Toku(string kind, int kousin, string manryo, string syuryo, int amnt)
        {
            // SpeName copies the kind. An empty kind is what Empty uses for an unused slot.
            return new SpeItem
            {
                SpeKind = kind, Kousin = kousin, SpeName = kind, NenIndex = 0, Manryo = manryo, Syuryo = syuryo,
                Amnt = amnt, SpeLep7 = 3, Biko = ""
            };
        }

        public static SpeItem Empty() { return Toku("", 0, "", "", 0); }

        public static MainItem Main(int mainIndex, int kousin, string manryo, string sumi, string syuryo, int amant)
        {
            return new MainItem
            {
                MainIndex = mainIndex, Kousin = kousin, KindName = "主契約", NenIndex = 0, Manryo = manryo, Sumi = sumi,
                Syuryo = syuryo, Amant = amant, MainLep7 = 3, Biko = "", Coment = ""
            };
        }

        /// <summary>
        /// T1 to T7 take t in order, and missing trailing values stay 0. More than 7 values make
        /// CopyTo throw. Each "b" field starts equal to its plain field.
        /// </summary>
        public static PList Pei(int harai, double mp, params double[] t)
        {
            double[] w = new double[7];
            t.CopyTo(w, 0);
            return new PList
            {
                MPItems = new List<PItem>(), TPItems = new List<PItem>(), Harai = harai, MP = mp, MPb = mp,
                T1 = w[0], T2 = w[1], T3 = w[2], T4 = w[3], T5 = w[4], T6 = w[5], T7 = w[6],
                T1b = w[0], T2b = w[1], T3b = w[2], T4b = w[3], T5b = w[4], T6b = w[5], T7b = w[6]
            };
        }

        /// <summary>
        /// 証券を1件加える（返戻金表は保険期間（終身は100歳）まで）
        /// </summary>
        public static void Add(int hiIndex, DateTime keibi, MainItem main, PList pList, params SpeItem[] toku)
        {
            // Pitems is appended first and the other lists in step, so polNo = Count - 1 indexes
            // all of them. GetKeiAge and GetMainMankiAge read these entries, so every list must be
            // filled before they run.
            MyDoc.Pitems.Add(new PolicyItem { PlName = "テスト生命", HiIndex = hiIndex, Keibi = keibi, CompName = "株式会社テスト商事", TradName = main.KindName });
            MyDoc.Mitems.Add(main);
            List<SpeItem> items = new List<SpeItem>(toku);
            // The list is padded to 7 slots to match T1 to T7. More than 7 riders are kept as
            // given.
            while (items.Count < 7) { items.Add(Empty()); }
            MyDoc.SLists.Add(new SpeList { SItems = items });
            MyDoc.PLists.Add(pList);
            int polNo = MyDoc.Pitems.Count - 1;
            int keiAge = Validation.GetKeiAge(polNo);
            // Whole life (105 from IntManryo) is capped at 100. For a renewing main contract only
            // the first term counts, so 45 to 55 gives 10 rows.
            int end = Math.Min(Validation.GetMainMankiAge(polNo, 0), 100);
            HenList hen = new HenList { HenItems = new List<HenItem>(), M = 0 };
            for (int k = 0; k < end - keiAge; k++)
            {
                // Refunds rise by 10,000 a year and stay at 200,000 from year 20.
                hen.HenItems.Add(new HenItem { H = Math.Min(k, 20) * 10000, K = 0 });
            }
            MyDoc.HenLists.Add(hen);
        }

        /// <summary>
        /// 被保険者2名、証券2件：更新型の主契約と更新型特約（2015年）、2019年通達の長期平準定期（2020年）
        /// </summary>
        public static void Fill()
        {
            // Policy 0's insured is 45 on 2015-06-01, and policy 1's insured is 34 on 2020-01-15.
            Client(new DateTime(1970, 5, 10), new DateTime(1985, 11, 3));

            // 45歳 10年更新 80歳まで：更新保険料3回分
            PList p0 = Pei(0, 8000, 2000, 1500);
            // Three renewal premiums each for the main contract and the riders.
            p0.TP = 3000;
            foreach (double p in new double[] { 12000, 18000, 26000 }) { p0.MPItems.Add(new PItem { P = p }); }
            foreach (double p in new double[] { 4000, 5500, 7000 }) { p0.TPItems.Add(new PItem { P = p }); }
            Add(0, new DateTime(2015, 6, 1), Main(7, 1, "10年", "全期", "80歳", 3000), p0,
                Toku("定期医療特約", 1, "10年", "80歳", 10000),
                Toku("終身保険特約", 0, "終身", "", 500),
                Toku("定期保険特約", 0, "65歳", "", 1000));

            // 34歳 95歳満了 返戻率区分2（70%超85%以下）
            MainItem m1 = Main(7, 0, "95歳", "全期", "", 5000);
            m1.HenKubun = 2;
            m1.MaxHenRitu = 80.5;
            Add(1, new DateTime(2020, 1, 15), m1, Pei(2, 250000, 30000, 12000),
                Toku("終身医療特約", 0, "終身", "", 5000),
                Toku("がん診断特約", 0, "95歳", "", 100));
        }

        /// <summary>
        /// 顧客と被保険者（山田太郎、山田花子、…の順）だけの書類にする
        /// </summary>
        public static void Client(params DateTime[] births)
        {
            // The document is cleared, so policy numbers restart at 0 after every Client call.
            MyDoc.Clear();
            MyDoc.PassCheck = false;
            MyDoc.MyPass = "";
            MyDoc.MakeLepo = new Sakusei
            {
                MakeDate = new DateTime(2024, 4, 1), CliName = "株式会社テスト商事", Parson = "代表取締役 山田太郎", TaxRate = 33.58,
                AgName = "テスト保険代理店", ChaName = "佐藤花子", Katagaki = "営業部", Denwa = "03-0000-0000"
            };
            // Only three names exist, so more than three births throws.
            string[] names = { "山田太郎", "山田花子", "山田一郎" };
            for (int i = 0; i < births.Length; i++)
            {
                MyDoc.Hitems.Add(new HihoItem { HihoName = names[i], Birth = births[i] });
            }
        }
    }
}
