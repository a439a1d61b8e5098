/*
 * Builds three sample contracts for one client, renders each one's tax sheet into an in-memory
 * workbook, and checks that the sheet's comment labels agree with the PrintMath deductions for the
 * same contract index at age 45.
 */
using System;
using OfficeOpenXml;
using Xunit;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// 税務表のコメント（主契約・特約）と、同じ契約の PrintMath の損金算入額
    /// </summary>
    public class ZeiTest
    {
        // 証券ごとの税務シートの「主契約」「特約1」の下のコメント
        private static string[] Comments(int polNo)
        {
            using (ExcelPackage package = new ExcelPackage())
            {
                new EXCEL_E().SyokenZei(polNo, package);
                ExcelWorksheet ws = package.Workbook.Worksheets[1];
                return new[] { ws.Cells[19, 1].Text, ws.Cells[19, 3].Text };
            }
        }

        [Fact]
        public void CommentsMatchTheDeductionOfTheSameContract()
        {
            Sample.Client(new DateTime(1975, 6, 1));
            DateTime old = new DateTime(2015, 6, 1);
            // 終身保険（月払2万円、60歳払済）と更新型特約
            PList p0 = Sample.Pei(0, 20000);
            p0.TP = 3000;
            Sample.Add(0, old, Sample.Main(1, 0, "終身", "60歳", "", 1000), p0, Sample.Toku("定期医療特約", 1, "10年", "80歳", 10000));
            p0.TPItems.AddRange(new[] { new PItem { P = 4000 }, new PItem { P = 5000 }, new PItem { P = 6000 } });
            // 長期平準定期（99歳満了）
            Sample.Add(0, old, Sample.Main(7, 0, "99歳", "全期", "", 5000), Sample.Pei(0, 30000));
            // 2019年通達 返戻率70%以下：年60万円と、年換算30万円以下
            MainItem m2 = Sample.Main(8, 0, "60歳", "全期", "", 5000);
            m2.HenKubun = 1;
            Sample.Add(0, new DateTime(2020, 6, 1), m2, Sample.Pei(2, 600000));

            Assert.Equal(new[] { "資産計上", "全額損金" }, Comments(0));
            Assert.Equal(0, PrintMath.MainSon(45, 0));
            Assert.Equal(20000 * 12, PrintMath.MainPei(45, 0) * 12);
            // Expects 3000 × 12 = 36000, so only TP counts here and the three added items do not
            // change the result.
            Assert.Equal(3000 * 12, PrintMath.SpeSon(45, 0));

            Assert.Equal("1/2損金", Comments(1)[0]);
            // Half of 30000 × 12 = 360000, giving 180000.
            Assert.Equal(30000 * 12 / 2, PrintMath.MainSon(45, 1));

            Assert.Equal("4割資産", Comments(2)[0]);
            // 600000 × 0.6 = 360000 is deducted, matching the 40% asset label.
            Assert.Equal(600000 * 0.6, PrintMath.MainSon(45, 2));

            // Lowering both amounts to 250000 moves the contract into the fully deductible label.
            MyDoc.PLists[2].MP = MyDoc.PLists[2].MPb = 250000;
            Assert.Equal("全額損金", Comments(2)[0]);
            Assert.Equal(250000, PrintMath.MainSon(45, 2));
        }
    }
}
