using System;

namespace VisualSeiho2
{
    /// <summary>
    /// 特約種類の一覧（SpeKind の値）
    /// </summary>
    internal static class KindName
    {
        /// <summary>
        /// 特約種類名　位置が各計算の特約区分
        /// </summary>
        public static readonly string[] TokuNames =
        {
            "終身保険特約",         // 0:終身の死亡保障
            "終身医療特約",         // 1:終身の入院日額
            "災害入院特約",         // 2:日額
            "疾病入院特約",         // 3:日額
            "成人病入院特約",       // 4:日額
            "長期傷害特約",         // 5:長期傷害（一時金）
            "長期傷害入院特約",     // 6:長期傷害（日額）
            "養老保険特約",         // 7:養老
            "定期保険特約",         // 8:定期（長期平準）
            "災害割増特約",         // 9:定期（全額損金）
            "特定疾病保障定期特約", // 10:定期（長期平準）
            "逓減定期特約",         // 11:逓減定期
            "逓増定期特約",         // 12:逓増定期
            "収入保障特約",         // 13:年金（残存期間）
            "確定年金特約",         // 14:年金（確定回数）
            "がん診断特約",         // 15:一時金
            "介護保障特約",         // 16:一時金
            "定期医療特約",         // 17:定期の入院日額
            "通院特約",             // 18:日額
            "がん入院特約",         // 19:日額
            "女性疾病入院特約",     // 20:日額
        };

        /// <summary>
        /// 特約種類名の区分　未入力・一覧に無い名前は100
        /// </summary>
        /// <param name="speKind"></param>
        /// <returns></returns>
        public static int TokuIndex(string speKind)
        {
            int idx = Array.IndexOf(TokuNames, speKind);
            return idx < 0 ? 100 : idx;
        }
    }
}
