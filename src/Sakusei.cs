using System;

namespace VisualSeiho2
{
    /// <summary>
    /// 税務表作成君拡張用の事務所情報でした
    /// </summary>
    public class Sakusei
    {
        /// <summary>
        ///　作成日
        /// </summary>
        public DateTime MakeDate { get; set; }

        /// <summary>
        ///　法人名
        /// </summary>
        public string CliName { get; set; }

        /// <summary>
        ///　代表者名
        /// </summary>
        public string Parson { get; set; }

        /// <summary>
        ///　法人税率
        /// </summary>
        public double TaxRate { get; set; }

        /// <summary>
        ///　代理店名
        /// </summary>
        public string AgName { get; set; }

        /// <summary>
        ///　担当者名
        /// </summary>
        public string ChaName { get; set; }

        /// <summary>
        ///　肩書
        /// </summary>
        public string Katagaki { get; set; }

        /// <summary>
        ///　代理店電話連絡先
        /// </summary>
        public string Denwa { get; set; }
    }

    /// <summary>
    /// 一被保険者の情報でした
    /// </summary>
    public class HihoItem
    {
        /// <summary>
        ///　被保険者名
        /// </summary>
        public string HihoName { get; set; }

        /// <summary>
        ///　生年月日
        /// </summary>
        public DateTime Birth { get; set; }
    }
}
