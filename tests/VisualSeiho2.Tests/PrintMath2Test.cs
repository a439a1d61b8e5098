using System;
using System.Linq;
using Xunit;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// 2019年通達の損金算入額（PrintMath.MainSon / SpeSon から）と旧基準の長期平準特約
    /// </summary>
    public class PrintMath2Test
    {
        /// <summary>
        /// With the 1979-06-01 birth used below, the insured is 40 on this contract date.
        /// </summary>
        private static readonly DateTime keibi2019 = new DateTime(2020, 1, 15);

        // 40歳 50歳満了（10年）年払の定期保険
        private static int Teiki(int henKubun, double mp, string sumi = "全期", double maxHenRitu = 0, int sisanKikan = 0)
        {
            MainItem m = Sample.Main(8, 0, "50歳", sumi, "", 5000);
            m.HenKubun = henKubun;
            m.MaxHenRitu = maxHenRitu;
            m.SisanKIkan = sisanKikan;
            Sample.Add(0, keibi2019, m, Sample.Pei(2, mp));
            // The index of the policy just added. Client clears the document, so the first Teiki
            // after it returns 0.
            return MyDoc.Pitems.Count - 1;
        }

        /// <summary>
        /// Ages 38 to 51: two ages before the 10-year term and two after it, which must all be 0.
        /// </summary>
        private static double[] MainSon(int polNo) => Enumerable.Range(38, 14).Select(nen => PrintMath.MainSon(nen, polNo)).ToArray();

        private static double Paid(int polNo) => Enumerable.Range(0, 120).Sum(nen => PrintMath.MainPei(nen, polNo));

        /// <summary>
        /// The expected row for MainSon. It has two zeros on each side, so n1 + n2 + n3 must be 10
        /// to give 14 values.
        /// </summary>
        private static double[] Years(double before, int n1, double v1, int n2, double v2, int n3 = 0, double v3 = 0)
        {
            return new[] { 0.0, 0.0 }.Concat(Enumerable.Repeat(v1, n1)).Concat(Enumerable.Repeat(v2, n2))
                .Concat(Enumerable.Repeat(v3, n3)).Concat(new[] { 0.0, 0.0 }).ToArray();
        }

        /// <summary>
        /// Band 1 books 40% of 600,000 for 4 years, so 360,000 is deducted. Years 8 to 10 release 4
        /// × 240,000 / 3 = 320,000 each, giving 920,000. Band 2 books 60%: 4 × 360,000 / 3 =
        /// 480,000, giving 1,080,000.
        /// </summary>
        [Theory]
        [InlineData(0, 600000, 600000)]             // 50%以下：期間按分のみ
        [InlineData(1, 360000, 920000)]             // 70%以下：前半4割は4割資産、7.5割から取崩し
        [InlineData(2, 240000, 1080000)]            // 85%以下：6割資産
        public void BandsBookAndReleaseAssetsAndAddUpToPremiums(int band, double early, double late)
        {
            Sample.Client(new DateTime(1979, 6, 1));
            int polNo = Teiki(band, 600000);
            double[] son = MainSon(polNo);
            Assert.Equal(Years(0, 4, early, 3, 600000, 3, late), son);
            Assert.Equal(6000000, son.Sum());
            Assert.Equal(Paid(polNo), son.Sum());
        }

        [Fact]
        public void OverEightyFivePercentBooksRateTimesNinetyUntilReleaseAfterHighestRefund()
        {
            Sample.Client(new DateTime(1979, 6, 1));
            int polNo = Teiki(3, 400000, "全期", 90, 5);
            // Index 6, the seventh year, holds the only peak refund, so release runs over years 8
            // to 10. The 1,620,000 booked is 540,000 a year on top of the premium.
            for (int k = 0; k < 10; k++) { MyDoc.HenLists[polNo].HenItems[k].H = k == 6 ? 900000 : 100000; }
            double[] son = MainSon(polNo);
            // 400,000 × 90% × 90% = 324,000 を5年資産計上、7年目経過後の3年で取崩し
            Assert.Equal(Years(0, 5, 76000, 2, 400000, 3, 940000), son);
            Assert.Equal(4000000, son.Sum());
        }

        [Fact]
        public void ShortPaySpreadsPremiumsOverTheTerm()
        {
            Sample.Client(new DateTime(1979, 6, 1));
            // Premiums run to 45: 5 × 400,000 = 2,000,000, spread over 10 years as 200,000.
            int polNo = Teiki(0, 400000, "45歳");
            double[] son = MainSon(polNo);
            Assert.Equal(Years(0, 10, 200000, 0, 0), son);
            Assert.Equal(Paid(polNo), son.Sum());
        }

        [Fact]
        public void ThirtyManExceptionsApplyPerInsuredPerson()
        {
            // 短期払で年30万円以下（9-3-5注2）：支払った年に損金
            Sample.Client(new DateTime(1979, 6, 1), new DateTime(1979, 6, 1));
            int tanki = Teiki(0, 250000, "45歳");
            Assert.Equal(Years(0, 5, 250000, 5, 0), MainSon(tanki));

            // 70%以下で年換算30万円以下：資産計上しない。同じ被保険者の契約を合わせて30万円超なら資産計上する
            Sample.Client(new DateTime(1979, 6, 1), new DateTime(1979, 6, 1));
            int hiho0 = Teiki(1, 200000);
            Assert.Equal(Years(0, 10, 200000, 0, 0), MainSon(hiho0));
            // This policy belongs to the other insured, so it does not lift hiho0 over 300,000.
            MyDoc.Pitems[Teiki(1, 150000)].HiIndex = 1;
            Assert.Equal(200000, PrintMath.MainSon(40, hiho0));
            // The same insured now has 200,000 + 150,000 > 300,000, so 40% is booked: 200,000 ×
            // 0.6 = 120,000.
            Teiki(1, 150000);
            Assert.Equal(120000, PrintMath.MainSon(40, hiho0));
        }

        [Fact]
        public void RidersFollowTheirOwnBandAndEmptySlotsGiveNothing()
        {
            Sample.Client(new DateTime(1979, 6, 1));
            int polNo = Teiki(2, 600000);
            SpeItem toku = Sample.Toku("定期保険特約", 0, "50歳", "", 1000);
            toku.HenKubun = 1;
            // Slot 0 is replaced after Add, so the refund table still comes from the main contract
            // only.
            MyDoc.SLists[polNo].SItems[0] = toku;
            MyDoc.PLists[polNo].T1 = 150000;
            double[] son = Enumerable.Range(38, 14).Select(nen => PrintMath.SpeSon(nen, polNo)).ToArray();
            // The rider follows its own band 1, not the main contract's band 2. It books 60,000 a
            // year for 4 years and releases 80,000 a year.
            Assert.Equal(Years(0, 4, 90000, 3, 150000, 3, 230000), son);
        }

        [Fact]
        public void PreRuleLongTermRiderReleasesWhatItBooked()
        {
            // 2015年 40歳 99歳満了の定期保険特約（月払1万円）：前半6割は1/2損金
            Sample.Client(new DateTime(1975, 6, 1));
            // Harai 0 is monthly, so T1 of 10,000 is 120,000 a year over the 59 years from 40 to
            // 98.
            Sample.Add(0, new DateTime(2015, 6, 1), Sample.Main(1, 0, "終身", "終身", "", 1000), Sample.Pei(0, 0, 10000),
                Sample.Toku("定期保険特約", 0, "99歳", "", 3000));
            double[] son = Enumerable.Range(40, 59).Select(nen => PrintMath.SpeSon(nen, 0)).ToArray();
            Assert.Equal(60000, son[0]);
            // 60% of 59 years is 35.4, kept as 35 years of 60,000 booked. That 2,100,000 is
            // released over the last 24 years at 87,500.
            Assert.Equal(120000 + 87500, son[58]);
            Assert.Equal(120000 * 59, son.Sum());
        }
    }
}
