using System;
using Xunit;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// 特約種類ごとに合計保障（死亡保障・入院日額）へ数えられる所
    /// </summary>
    public class KindNameTest
    {
        [Fact]
        public void RiderKindsCountWhereTheirBranchesSay()
        {
            // Born 1980-04-01 with a 2020-04-01 contract date, so the insured is 40 at contract.
            Sample.Client(new DateTime(1980, 4, 1));
            // 40歳 終身保険 1,000万円、60歳払済
            Sample.Add(0, new DateTime(2020, 4, 1), Sample.Main(1, 0, "終身", "60歳", "", 1000), Sample.Pei(0, 20000, 1000, 3000, 2000, 500),
                Sample.Toku("終身保険特約", 0, "終身", "", 500),
                Sample.Toku("終身医療特約", 0, "終身", "", 10000),
                Sample.Toku("定期保険特約", 0, "60歳", "", 2000),
                Sample.Toku("一覧に無い特約", 0, "60歳", "", 700));

            // The medical rider and the unlisted kind add nothing to the death total: 1000 + 500 +
            // 2000.
            Assert.Equal(3500, PrintMath.GetAllAmant(0, 0));   // 主契約＋終身保険特約＋定期保険特約
            Assert.Equal(1500, PrintMath.GetAllAmant(20, 0));  // 60歳で定期保険特約が満了
            Assert.Equal(10000, PrintMath.GetAllNyin(0, 0));   // 終身医療特約だけ
            Assert.Equal(10000, PrintMath.GetAllNyin(50, 0));
            // An empty slot's kind name maps to 100 rather than to a listed kind.
            Assert.Equal(100, KindName.TokuIndex(""));
        }
    }
}
