using System;
using System.IO;
using System.Linq;
using Xunit;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// 年齢・期間の規則と、それで長さを決めるファイルの読込
    /// </summary>
    public class ValidationTest
    {
        [Fact]
        public void SavedFileLoadsBackRenewalPremiumsAndRefundTables()
        {
            string path = Path.GetTempFileName();
            try
            {
                Sample.Fill();
                // Index 60 is the last of 61 rows, which shows that the whole table round-trips.
                MyDoc.HenLists[1].HenItems[60].H = 123456;
                MyDoc.SaveBinaryFile(path);
                // After Clear, every value checked below can only have come from the file.
                MyDoc.Clear();
                Assert.True(MyDoc.LoadBinaryFile(path));
                Assert.Equal(new double[] { 12000, 18000, 26000 }, MyDoc.PLists[0].MPItems.Select(p => p.P));
                Assert.Equal(new double[] { 4000, 5500, 7000 }, MyDoc.PLists[0].TPItems.Select(p => p.P));
                // 更新型は初回の10年分、95歳満了は34歳から61年分
                Assert.Equal(10, MyDoc.HenLists[0].HenItems.Count);
                Assert.Equal(61, MyDoc.HenLists[1].HenItems.Count);
                Assert.Equal(123456, MyDoc.HenLists[1].HenItems[60].H);
                Assert.Equal(250000, MyDoc.PLists[1].MP);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("1990-04-01", "2020-04-01", 30)]  // 誕生日当日
        [InlineData("1990-04-01", "2020-03-31", 29)]  // 前日
        [InlineData("1992-02-29", "2021-02-28", 28)]  // 2月29日生まれの平年
        [InlineData("1992-02-29", "2021-03-01", 29)]
        public void AgeIsCompletedYearsOnContractDate(string birth, string keibi, int age)
        {
            // The contract date comes first and the birth date second. A 29 February birthday is
            // not reached until 1 March in a common year.
            Assert.Equal(age, Validation.KeiNen(DateTime.Parse(keibi), DateTime.Parse(birth)));
        }

        [Theory]
        [InlineData("10年", 0, 55)]
        [InlineData("10", 1, 55)]    // 数字だけ：NenIndex 1 は年
        [InlineData("60", 0, 60)]    // それ以外は歳
        [InlineData("60歳", 1, 60)]
        [InlineData("１０年", 0, 55)] // 全角
        [InlineData("終身", 0, 105)]
        [InlineData("", 1, 0)]       // 空の特約欄
        public void PeriodStringsGiveEndAge(string s, int nenIndex, int age)
        {
            // Year terms are added to age 45. Whole life gives 105, and full-width digits are read
            // like ASCII.
            Assert.Equal(age, Validation.IntManryo(s, nenIndex, 45));
        }

        [Fact]
        public void PeriodStringsInYearsAgesAnd2019WholeLife()
        {
            // Without an age, a year term returns the term length itself.
            Assert.Equal(10, Validation.IntManryo("10年", 1));
            Assert.Equal(80, Validation.IntManryo("80歳"));
            Assert.Equal(0, Validation.IntManryo(""));
            // The 2019 rules treat whole life as 116, not the 105 used by IntManryo.
            Assert.Equal(116, Validation.IntManryo2019("終身", 0, 45));
            Assert.Equal(95, Validation.IntManryo2019("95歳", 0, 45));
        }

        [Fact]
        public void PolicyEndAgesForRenewalLevelAndEmptySlots()
        {
            Sample.Fill();
            Assert.Equal(45, Validation.GetKeiAge(0));
            // Renewal end ages: 0 asks for the first term and 1 for the final renewal age. A
            // non-renewing policy gives 0 for 1.
            Assert.Equal(55, Validation.GetMainMankiAge(0, 0));
            Assert.Equal(80, Validation.GetMainMankiAge(0, 1));
            Assert.Equal(0, Validation.GetMainMankiAge(1, 1));
            Assert.Equal(80, Validation.GetSpeMankiAge(0, 0, 1));   // 更新型特約
            Assert.Equal(0, Validation.GetSpeMankiAge(0, 1, 1));    // 更新しない特約
            // Whole-life rider in slot 1: 105 with flag 0 and 0 with flag 1.
            Assert.Equal(105, Validation.GetSpeMankiAge(0, 1, 0));
            Assert.Equal(0, Validation.GetSpeMankiAge(0, 3, 0));    // 空の欄
            Assert.Equal(0, Validation.GetSpeMankiAge(0, 3, 1));
            Assert.Equal(55, Validation.GetSumiAge(0));             // 全期
            Assert.Equal(80, Validation.GetSpeSumi(0));
            Assert.Equal("10年間", Validation.GetMankiStr(0));
            Assert.Equal("全期間", Validation.GetSumiStr(0));
            Assert.Equal("95歳まで", Validation.GetMankiStr(1));
            MyDoc.Mitems[1].Manryo = "終身";
            MyDoc.Mitems[1].Sumi = "60歳";
            Assert.Equal("終身", Validation.GetMankiStr(1));
            Assert.Equal("60歳まで", Validation.GetSumiStr(1));
            MyDoc.Mitems[1].Sumi = "終身";
            Assert.Equal("終身払", Validation.GetSumiStr(1));
        }

        [Fact]
        public void JapaneseEraDatesAndBenefitGrowth()
        {
            // Era changes: Heisei runs to 2019-04-30 and Showa to 1989-01-07. The first year
            // prints as 1.
            Assert.Equal("H31.4.30", Validation.JapanDateStr(new DateTime(2019, 4, 30), 0));
            Assert.Equal("R1.5.1", Validation.JapanDateStr(new DateTime(2019, 5, 1), 0));
            Assert.Equal("S64.1.7", Validation.JapanDateStr(new DateTime(1989, 1, 7), 0));
            Assert.Equal("H1.1.8", Validation.JapanDateStr(new DateTime(1989, 1, 8), 0));
            // 100 × 1.05³ = 115.76, and the int cast truncates it to 115.
            Assert.Equal(115, (int)Validation.KyuhuKin(3, 0.05, 100));
            Assert.Equal(100, Validation.KyuhuKin(3, 0, 100));
        }
    }
}
