/*
 * Declares plain property bags with no logic or validation: a policy header, a main-contract
 * record, rider records gathered in a list wrapper, a premium container holding two PItem lists
 * plus scalar values, and small numeric groups. Every member is a public auto-property, so callers
 * set and read values directly. Defaults follow C#: null for strings and lists, 0 for numbers,
 * false for flags, and DateTime.MinValue for Keibi.
 */
using System;
using System.Collections.Generic;

namespace VisualSeiho2
{
    public class PolicyItem
    {
        public string PlName { get; set; }//保険会社名
        public int HiIndex { get; set; }
        public DateTime Keibi { get; set; }//契約日
        public string CompName { get; set; }//会社名
        public string TradName { get; set; }//通称名
    }
    public class MainItem
    {
        public int MainIndex{ get; set; }
        /// <summary>
        /// Nothing here restricts the value, and a fresh instance holds 0, which is neither of the
        /// two codes above.
        /// </summary>
        public int Kousin { get; set; }//更新時 1、:新規 2
        public string KindName { get; set; }
        public int NenIndex { get; set; }
        public string Manryo { get; set; }
        public string Sumi { get; set; }
        public string Syuryo { get; set; }
        public int Amant { get; set; }//保険金額
        public int Nyuin { get; set; }//入院日額

/// <summary>
/// MainLep1 to MainLep7 use the types int, double, double, int, bool, bool, int in that order, and
/// SpeItem repeats the same seven-slot layout with matching types.
/// </summary>
public int MainLep1 { get; set; }
public double MainLep2 { get; set; }
public double MainLep3 { get; set; }
public int MainLep4 { get; set; }

public bool MainLep5 { get; set; }
public bool MainLep6 { get; set; }
        public int MainLep7 { get; set; }
        public string Biko { get; set; }
        public string Coment { get; set; }
        public bool zenson { get; set; }
        public int HenKubun { get; set; }
        public double MaxHenRitu { get; set; }
        public int SisanKIkan { get; set; } //資産計上期間
    }
    public class SpeItem
    {
        public string SpeKind { get; set; }
        public int Kousin { get; set; }//特約区分
        public string SpeName { get; set; }//特約名称

        public int NenIndex { get; set; }
        public string Manryo { get; set; }
        public string Syuryo { get; set; }
        /// <summary>
        /// Spelled Amnt here, not Amant as in MainItem, so code copying between the two types has
        /// to map the names by hand.
        /// </summary>
        public int Amnt { get; set; }
        public int SpeLep1 { get; set; }
public double SpeLep2 { get; set; }
          
        public double SpeLep3 { get; set; }
public int SpeLep4 { get; set; }

public bool SpeLep5 { get; set; }
public bool SpeLep6 { get; set; }
        public int SpeLep7 { get; set; }
        public string Biko { get; set; }
        public int HenKubun { get; set; }
        public double MaxHenRitu { get; set; }
        public int SisanKIkan { get; set; } //資産計上期間
    }
    public class SpeList
    {
        /// <summary>
        /// Starts null, so callers must assign a list before adding riders.
        /// </summary>
        public List<SpeItem> SItems{ get; set; }
    }
    public class PItem
    {
        public double P{ get; set; }
        public bool Huku { get; set; }
    }
    public class PList
    {
        /// <summary>
        /// MPItems and TPItems are independent lists of the same PItem type, and both start null
        /// until assigned.
        /// </summary>
        public List<PItem> MPItems { get; set; }
        public List<PItem> TPItems { get; set; }
        public int Harai { get; set; }
        public double MP { get; set; }
        public double TP { get; set; }
        public double T1 { get; set; }
        public double T2 { get; set; }
        public double T3 { get; set; }
        public double T4 { get; set; }
        public double T5 { get; set; }
        public double T6 { get; set; }
        public double T7 { get; set; }
        public bool Mh { get; set; }//主契約が配当あり
        public bool Th { get; set; }
        public int Bnen { get; set; }
        /// <summary>
        /// MPb and T1b to T7b each pair with the same-named property above, giving a second set of
        /// eight doubles beside MP and T1 to T7, while TP has no such counterpart.
        /// </summary>
        public double MPb { get; set; }
        public double T1b { get; set; }
        public double T2b { get; set; }
        public double T3b { get; set; }
        public double T4b { get; set; }
        public double T5b { get; set; }
        public double T6b { get; set; }
        public double T7b { get; set; }
    }
    public class PesuiItem
    {
        public double Pei { get; set; }
        public double Son { get; set; }
        public double Jtu { get; set; }

        public double Zei { get; set; }
    }
    public class SZItem
    {
        public string Sname { get; set; }
        public string Zeime { get; set; }
    }
    public class HenItem
    {
        public double H { get; set; }
        public double K { get; set; }
    }
    public class HenList
    {
        /// <summary>
        /// Starts null until assigned, like the other list properties here.
        /// </summary>
        public List<HenItem> HenItems { get; set; }
        public double M { get; set; }
    }
}
