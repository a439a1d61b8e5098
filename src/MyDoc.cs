/*
 * Loads and saves one document, which is held entirely in the static lists and fields of MyDoc,
 * using a binary format that starts with the tag "VisualSeiho" and a version number. The policy
 * count read from the file sets the length of Pitems, Mitems, SLists, PLists and HenLists. These
 * are parallel lists indexed by the same policy position, while Hitems has its own count and is
 * reached through each policy's HiIndex. LoadBinaryFile reads versions 1003 and later and fills
 * fields that older versions lacked with defaults, while SaveBinaryFile always writes the newest
 * layout. Several list lengths are not stored but recomputed on load from insured, policy and
 * main-contract data, so those sections must be read first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;



namespace VisualSeiho2
{
  /// <summary>
  /// Every member is static, so all forms that use MyDoc share the single open document.
  /// </summary>
  class MyDoc
  {
    /// <summary>
    /// Insured persons; PolicyItem.HiIndex is used as a zero-based index into this list when
    /// payment and conversion data are loaded.
    /// </summary>
    public static List<HihoItem> Hitems = new List<HihoItem>();
    /// <summary>
    /// One entry per policy; its Count is the only count written for the policy sections, and on
    /// load it fixes the length of the next four lists.
    /// </summary>
    public static List<PolicyItem> Pitems = new List<PolicyItem>();
    /// <summary>
    /// Parallel to Pitems and saved without its own count, so it must have the same number of
    /// entries as Pitems when SaveBinaryFile runs.
    /// </summary>
    public static List<MainItem> Mitems = new List<MainItem>();
    /// <summary>
    /// Per policy; the loader gives each SpeList exactly seven SpeItem slots, and an empty SpeKind
    /// marks the end of the used slots when payment data is read.
    /// </summary>
    public static List<SpeList> SLists = new List<SpeList>();
    /// <summary>
    /// Per policy; the lengths of MPItems and TPItems are not stored in the file but recomputed on
    /// load.
    /// </summary>
    public static List<PList> PLists = new List<PList>();

    

    /// <summary>
    /// Per policy; the number of HenItems is derived from Manryo, NenIndex and the age at Keibi
    /// rather than stored.
    /// </summary>
    public static List<HenList> HenLists = new List<HenList>();
        /// <summary>
        /// Filled from the header block on load and replaced by a fresh Sakusei when a load fails.
        /// </summary>
        public static Sakusei MakeLepo = new Sakusei();
    /// <summary>
    /// Set back to false after a successful load, a successful save and Clear.
    /// </summary>
    public static bool ChengeCheck = false;       // データチェンジ
    /// <summary>
    /// PassCheck and MyPass are written to the file by SaveBinaryFile; on load they are taken over
    /// only after the password dialog has returned OK.
    /// </summary>
    public static bool PassCheck = false;         // パスチェック
    public static string MyPass = "";             // パスワード
    public static string HelpFileName = "";
    /// <summary>
    /// Version written by SaveBinaryFile; LoadBinaryFile accepts 1003 or higher and reads anything
    /// above 1008 with the same layout as this version.
    /// </summary>
    private static readonly int fileVer = 1009;

    /// <summary>
    /// Returns true after replacing the whole document. It returns false on a wrong tag, a version
    /// below 1003 or a cancelled password, leaving the current document as it was. Any exception
    /// also gives false, but it empties the document.
    /// </summary>
    public static bool LoadBinaryFile(string path)
    {
      BinaryReader br = null;
      try 
      {
        // There is no using block, so the reader is closed by hand on every return path and in the
        // catch.
        br = new BinaryReader(File.Open(path,FileMode.Open,FileAccess.Read));
        // ReadString expects the length-prefixed string that BinaryWriter.Write(string) produces
        // in SaveBinaryFile.
        if (!br.ReadString().Equals("VisualSeiho"))
        {
          MessageBox.Show("このファイルは読込めません。","Visual生保",
            MessageBoxButtons.OK,MessageBoxIcon.Stop);
          br.Close();
          return false;
        }

        // バージョンチェック
        int ver = br.ReadInt32();
        // This is checked before anything in the current document has been touched.
        if (ver < 1003) 
        {
          MessageBox.Show("このファイルは読込めません。","Visual生保",
            MessageBoxButtons.OK,MessageBoxIcon.Stop);
          br.Close();
          return false;
        }

        // パスワードチェック
        bool passCheck = br.ReadBoolean();
        // Both the flag and the string are always read, because SaveBinaryFile writes both even
        // when no password is set.
        string myPass = br.ReadString();
        if (passCheck)
        {
          // Form10 receives the stored password. Any result other than OK aborts the load while
          // the document is still unchanged.
          using(Form10 frmPw = new Form10())
          {
            frmPw.passW = myPass;
            if (frmPw.ShowDialog() != DialogResult.OK) 
            {
              br.Close();
              return false;
            }
          }
        }
        PassCheck = passCheck;
        MyPass = myPass;

        // 作成初期設定
        MakeLepo.MakeDate = DateTime.Parse(br.ReadString());
        MakeLepo.CliName = br.ReadString();
        MakeLepo.Parson = br.ReadString();
        MakeLepo.TaxRate = br.ReadDouble();
        MakeLepo.AgName = br.ReadString();
        MakeLepo.ChaName = br.ReadString();
        MakeLepo.Katagaki = br.ReadString();
        MakeLepo.Denwa = br.ReadString();

        // 被保険者
        int c = br.ReadInt32(); 
        int i = 1;
        // A count of zero leaves Hitems empty, because the loop runs from 1 to c.
        Hitems.Clear();
        for (; i <= c; i++)
        {
          HihoItem hiho = new HihoItem();
          hiho.HihoName = br.ReadString(); 
          hiho.Birth = DateTime.Parse(br.ReadString());
          Hitems.Add(hiho);
        }

        // 保険証券
        int j = br.ReadInt32(); 
        // The policy count j is reused for Mitems, SLists, PLists and HenLists, since none of them
        // stores its own count.
        i = 1;
        Pitems.Clear();
        for (; i <= j; i++) 
        {
          PolicyItem poli = new PolicyItem();
          poli.PlName = br.ReadString(); 
          poli.HiIndex = br.ReadInt32();
          poli.Keibi = DateTime.Parse(br.ReadString());
          poli.CompName = br.ReadString();
          poli.TradName = br.ReadString();
          Pitems.Add(poli);
        }

        // All main items follow all policies as a separate block of j records, in the same order
        // that SaveBinaryFile writes them.
        i = 1;
        Mitems.Clear();
        for (; i <= j; i++) 
        {
          MainItem main = new MainItem();
          main.MainIndex = br.ReadInt32(); 
          main.Kousin = br.ReadInt32();
          main.KindName = br.ReadString();
          main.NenIndex = br.ReadInt32();
          main.Manryo = br.ReadString(); 
          main.Sumi = br.ReadString();
          main.Syuryo = br.ReadString(); 
          main.Amant = br.ReadInt32();
          main.Nyuin = br.ReadInt32();
          main.MainLep1 = br.ReadInt32();
          // Version 1003 stored MainLep2 and MainLep3 as Int32 and later versions as Double. The
          // read width must follow the version, or every later field is read from the wrong
          // offset.
          if (ver <= 1003)
          {
            main.MainLep2 = br.ReadInt32();
            main.MainLep3 = br.ReadInt32();
          }
          else
          {
            main.MainLep2 = br.ReadDouble();
            main.MainLep3 = br.ReadDouble();
          }
          main.MainLep4 = br.ReadInt32();
          // Files before 1007 lack MainLep5 to MainLep7, so they get false, false and 3.
          if (ver <= 1006)
          {
            main.MainLep5 = false;
            main.MainLep6 = false;
            main.MainLep7 = 3;
          }
          else
          {
            main.MainLep5 = br.ReadBoolean();
            main.MainLep6 = br.ReadBoolean();
            main.MainLep7 = br.ReadInt32();
          }
          main.Biko = br.ReadString();
          main.Coment = br.ReadString();
          // zenson was added at 1008.
          if (ver <= 1007)
          {
            main.zenson = false;
          }
          else
          {
            main.zenson = br.ReadBoolean();
          }
          // HenKubun, MaxHenRitu and SisanKIkan were added at 1009 and are zero for older files.
          if (ver <= 1008)
          {
            main.HenKubun = 0;
            main.MaxHenRitu = 0;
            main.SisanKIkan = 0;
          }
          else
          {
            main.HenKubun = br.ReadInt32();
            main.MaxHenRitu = br.ReadDouble();
            main.SisanKIkan = br.ReadInt32();
          }
          Mitems.Add(main);
        }

        // 特約
        SLists.Clear();
        // Each policy always gets seven rider slots (k from 0 to 6). SaveBinaryFile writes every
        // item in SItems, so a list must still hold seven items to reload correctly.
        i = 0;
        for (; i < j; i++)
        {
          SpeList speL = new SpeList();
          speL.SItems = new List<SpeItem>();
          int k = 0;
          for (; k <= 6; k++)
          {
            SpeItem spe = new SpeItem();
            spe.SpeKind = br.ReadString();
            spe.Kousin = br.ReadInt32();
            spe.SpeName = br.ReadString();
            spe.NenIndex = br.ReadInt32();
            spe.Manryo = br.ReadString();
            spe.Syuryo = br.ReadString();
            spe.Amnt = br.ReadInt32();
            spe.SpeLep1 = br.ReadInt32();
            // Riders follow the same version steps as main items but have no Coment or zenson
            // field.
            if (ver <= 1003)
            {
              spe.SpeLep2 = br.ReadInt32();
              spe.SpeLep3 = br.ReadInt32();
            }
            else
            {
              spe.SpeLep2 = br.ReadDouble();
              spe.SpeLep3 = br.ReadDouble();
            }
            spe.SpeLep4 = br.ReadInt32();
            if (ver <= 1006)
            {
              spe.SpeLep5 = false;
              spe.SpeLep6 = false;
              spe.SpeLep7 = 3;
            }
            else
            {
              spe.SpeLep5 = br.ReadBoolean();
              spe.SpeLep6 = br.ReadBoolean();
              spe.SpeLep7 = br.ReadInt32();
            }
            spe.Biko = br.ReadString();
            if (ver <= 1008)
            {
              spe.HenKubun = 0;
              spe.MaxHenRitu = 0;
              spe.SisanKIkan = 0;
            }
            else
            {
              spe.HenKubun = br.ReadInt32();
              spe.MaxHenRitu = br.ReadDouble();
              spe.SisanKIkan = br.ReadInt32();
            }

            speL.SItems.Add(spe);
          }
          SLists.Add(speL);
        }

        // 保険金等支払記録
        i = 0;
        PLists.Clear();
        // Versions 1003 and 1004 store each payment value as an Int32 followed by a Boolean that
        // is read and discarded, with a fixed block of 13 slots for renewal premiums.
        if (ver <= 1004)
        {
          for (; i < j; i++) 
          {
            // actual is the age from Validation.KeiNen on Keibi and the insured's birth date, and
            // it is the starting point for counting renewals.
            DateTime birth = Hitems[Pitems[i].HiIndex].Birth;
            int actual = Validation.KeiNen(Pitems[i].Keibi,birth);
            PList pList = new PList();
            pList.MPItems = new List<PItem>();
            pList.TPItems = new List<PItem>();
            pList.Harai = br.ReadInt32();
            pList.Mh = br.ReadBoolean();
            pList.MP = br.ReadInt32();
            pList.Th = br.ReadBoolean();
            if (Mitems[i].Kousin == 1) 
            {
              string man = Mitems[i].Manryo;
              int ni = Mitems[i].NenIndex;
              int dNum = Validation.IntManryo(man,ni);
              // Renewal premium count: if IntManryo gives 60 for Syuryo and 10 for Manryo with
              // NenIndex, and actual is 30, then ceil((60 - 30) / 10) - 1 = 2 items.
              int num = (int)Math.Ceiling((double)(Validation.IntManryo(Mitems[i].Syuryo) - actual)/dNum) -1;
              int k = 0;
              for (; k < num; k++) 
              {
                PItem mpItem = new PItem();
                // Only 13 slots exist in the file, so items past the thirteenth repeat the value
                // at index 12.
                if (k < 13)
                {
                  mpItem.P = br.ReadInt32();
                  br.ReadBoolean();
                }
                else
                {
                  mpItem.P = pList.MPItems[12].P;
                }
                pList.MPItems.Add(mpItem);
              }
              // The unused slots up to 13 are skipped so the next field lines up; when num is 13
              // or more, nothing is skipped.
              k = num;
              for (; k < 13; k++)
              {
                br.ReadInt32();
                br.ReadBoolean();
              }
            }
            else 
            {
              // A main contract whose Kousin is not 1 gets no renewal items, but its 13 slots must
              // still be consumed.
              int k = 0;
              for (; k < 13; k++)
              {
                br.ReadInt32();
                br.ReadBoolean();
              }
            }
            pList.TP = br.ReadInt32();
            br.ReadBoolean();

            int tMan = 0;
            int tSyu = 0;
            bool swSp = false;
            int ind = 0;
            // The scan stops at the first empty SpeKind. The first rider with Kousin 1 supplies
            // the period and end for TPItems, so only one rider's schedule is used.
            for (; ind <= 6; ind++)
            {
              if (SLists[i].SItems[ind].SpeKind.Equals(""))
              {
                break;
              }
              if (SLists[i].SItems[ind].Kousin == 1)
              {
                string man = SLists[i].SItems[ind].Manryo;
                int ni = SLists[i].SItems[ind].NenIndex;
                tMan = Validation.IntManryo(man,ni);
                tSyu = Validation.IntManryo(SLists[i].SItems[ind].Syuryo);
                swSp = true;
                break;
              }
            }
            if (swSp)
            {
              // Same count formula as for main renewal premiums, using the rider's values.
              int num = (int)Math.Ceiling((double)(tSyu - actual)/ tMan) - 1;
              int k = 0;
              for (; k < num; k++)
              {
                PItem tpItem = new PItem();
                if (k < 13)
                {
                  tpItem.P = br.ReadInt32();
                  br.ReadBoolean();
                }
                else
                {
                  tpItem.P = pList.TPItems[12].P;
                }
                pList.TPItems.Add(tpItem);
              }
              k = num;
              for (; k < 13; k++)
              {
                br.ReadInt32();
                br.ReadBoolean();
              }
            }
            else
            {
              // With no renewing rider, all 13 rider slots are skipped and TPItems stays empty.
              int k = 0;
              for (; k < 13; k++)
              {
                br.ReadInt32();
                br.ReadBoolean();
              }
            }
            // T1 to T7 each carry a trailing Boolean that is discarded.
            pList.T1 = br.ReadInt32();
            br.ReadBoolean();
            pList.T2 = br.ReadInt32();
            br.ReadBoolean();
            pList.T3 = br.ReadInt32();
            br.ReadBoolean();
            pList.T4 = br.ReadInt32();
            br.ReadBoolean();
            pList.T5 = br.ReadInt32();
            br.ReadBoolean();
            pList.T6 = br.ReadInt32();
            br.ReadBoolean();
            pList.T7 = br.ReadInt32();
            br.ReadBoolean();
            // These versions have no saved b values, so Bnen is 0 and MPb and T1b to T7b copy the
            // current values.
            pList.Bnen = 0;
            pList.MPb = pList.MP;
            pList.T1b = pList.T1;
            pList.T2b = pList.T2;
            pList.T3b = pList.T3;
            pList.T4b = pList.T4;
            pList.T5b = pList.T5;
            pList.T6b = pList.T6;
            pList.T7b = pList.T7;
            PLists.Add(pList);
          }
        }
        else if (ver <= 1005)
        {
          // Version 1005 stores Doubles with the two Booleans after the ten values and no padding.
          // Exactly num renewal premiums are read, using the same count formula.
          for (; i < j; i++) 
          {
            DateTime birth = Hitems[Pitems[i].HiIndex].Birth;
            int actual = Validation.KeiNen(Pitems[i].Keibi,birth);
            PList pList = new PList();
            pList.MPItems = new List<PItem>();
            pList.TPItems = new List<PItem>();
            pList.Harai = br.ReadInt32();
            pList.MP = br.ReadDouble();
            pList.TP = br.ReadDouble();
            pList.T1 = br.ReadDouble();
            pList.T2 = br.ReadDouble();
            pList.T3 = br.ReadDouble();
            pList.T4 = br.ReadDouble();
            pList.T5 = br.ReadDouble();
            pList.T6 = br.ReadDouble();
            pList.T7 = br.ReadDouble();
            pList.Mh = br.ReadBoolean();
            pList.Th = br.ReadBoolean();
            if (Mitems[i].Kousin == 1) 
            {
              string man = Mitems[i].Manryo;
              int ni = Mitems[i].NenIndex;
              int dNum = Validation.IntManryo(man,ni);
              int num = (int)Math.Ceiling((double)(Validation.IntManryo(Mitems[i].Syuryo) - actual)/dNum) - 1;
              int k = 0;
              for (; k < num; k++) 
              {
                PItem mpItem = new PItem();
                mpItem.P = br.ReadDouble();
                pList.MPItems.Add(mpItem);
              }
            }
            // Same rider scan as above, stopping at the first empty SpeKind or the first rider
            // with Kousin 1.
            int tMan = 0;
            int tSyu = 0;
            bool swSp = false;
            int ind = 0;
            for (; ind <= 6; ind++)
            {
              if (SLists[i].SItems[ind].SpeKind.Equals(""))
              {
                break;
              }
              if (SLists[i].SItems[ind].Kousin == 1)
              {
                string man = SLists[i].SItems[ind].Manryo;
                int ni = SLists[i].SItems[ind].NenIndex;
                tMan = Validation.IntManryo(man,ni);
                tSyu = Validation.IntManryo(SLists[i].SItems[ind].Syuryo);
                swSp = true;
                break;
              }
            }
            if (swSp)
            {
              int num = (int)Math.Ceiling((double)(tSyu - actual)/ tMan) - 1;
              int k = 0;
              for (; k < num; k++)
              {
                PItem tpItem = new PItem();
                tpItem.P = br.ReadDouble();
                pList.TPItems.Add(tpItem);
              }
            }
            // As in 1004, the b values start as copies of the current values.
            pList.Bnen = 0;
            pList.MPb = pList.MP;
            pList.T1b = pList.T1;
            pList.T2b = pList.T2;
            pList.T3b = pList.T3;
            pList.T4b = pList.T4;
            pList.T5b = pList.T5;
            pList.T6b = pList.T6;
            pList.T7b = pList.T7;
            PLists.Add(pList);
          }
        }
        else
        {
          // Versions 1006 and later also store Bnen and the b values, in the order SaveBinaryFile
          // writes them.
          for (; i < j; i++)
          {
            DateTime birth = Hitems[Pitems[i].HiIndex].Birth;
            int actual = Validation.KeiNen(Pitems[i].Keibi,birth);
            PList pList = new PList();
            pList.MPItems = new List<PItem>();
            pList.TPItems = new List<PItem>();
            pList.Harai = br.ReadInt32();
            pList.MP = br.ReadDouble();
            pList.TP = br.ReadDouble();
            pList.T1 = br.ReadDouble();
            pList.T2 = br.ReadDouble();
            pList.T3 = br.ReadDouble();
            pList.T4 = br.ReadDouble();
            pList.T5 = br.ReadDouble();
            pList.T6 = br.ReadDouble();
            pList.T7 = br.ReadDouble();
            pList.Mh = br.ReadBoolean();
            pList.Th = br.ReadBoolean();
            pList.Bnen = br.ReadInt32();
            pList.MPb = br.ReadDouble();
            pList.T1b = br.ReadDouble();
            pList.T2b = br.ReadDouble();
            pList.T3b = br.ReadDouble();
            pList.T4b = br.ReadDouble();
            pList.T5b = br.ReadDouble();
            pList.T6b = br.ReadDouble();
            pList.T7b = br.ReadDouble();
            // MPItems is read only when Kousin is 1. SaveBinaryFile writes whatever MPItems holds,
            // so the list must be empty otherwise and must otherwise hold exactly the recomputed
            // count, or every later section is read out of line.
            if (Mitems[i].Kousin == 1) 
            {
              string man = Mitems[i].Manryo;
              int ni = Mitems[i].NenIndex;
              int dNum = Validation.IntManryo(man,ni);
              int num = (int)Math.Ceiling((double)(Validation.IntManryo(Mitems[i].Syuryo) - actual)/dNum) - 1;
              int k = 0;
              for (; k < num; k++) 
              {
                PItem mpItem = new PItem();
                mpItem.P = br.ReadDouble();
                pList.MPItems.Add(mpItem);
              }
            }
            int tMan = 0;
            int tSyu = 0;
            bool swSp = false;
            int ind = 0;
            for (; ind <= 6; ind++)
            {
              if (SLists[i].SItems[ind].SpeKind.Equals(""))
              {
                break;
              }
              if (SLists[i].SItems[ind].Kousin == 1)
              {
                string man = SLists[i].SItems[ind].Manryo;
                int ni = SLists[i].SItems[ind].NenIndex;
                tMan = Validation.IntManryo(man,ni);
                tSyu = Validation.IntManryo(SLists[i].SItems[ind].Syuryo);
                swSp = true;
                break;
              }
            }
            // TPItems follows the same rule: empty unless a renewing rider is found, and otherwise
            // exactly the count recomputed here.
            if (swSp)
            {
              int num = (int)Math.Ceiling((double)(tSyu - actual)/ tMan) - 1;
              int k = 0;
              for (; k < num; k++)
              {
                PItem tpItem = new PItem();
                tpItem.P = br.ReadDouble();
                pList.TPItems.Add(tpItem);
              }
            }
            PLists.Add(pList);
          }
        }
        

        // 変換、返戻、満了
        i = 0;
        HenLists.Clear();
        // Versions up to 1004 use a fixed 50-slot layout, of which only some slots were stored.
        if (ver <= 1004) 
        {
          for (; i < j; i++) 
          {
            int numH = Pitems[i].HiIndex;
            DateTime birth = Hitems[numH].Birth;
            int actual = Validation.KeiNen(Pitems[i].Keibi,birth);
            // A result of 105 is treated as 100. For example, manH 65 and actual 30 give goal = 35
            // HenItems.
            int manH = Validation.IntManryo(Mitems[i].Manryo,Mitems[i].NenIndex,actual);
            if (manH == 105) 
            { 
              manH = 100;
            }
            int goal = manH - actual;
            HenList haToM = new HenList();
            haToM.HenItems = new List<HenItem>();
            int k = 0;
            for (; k < goal; k++) 
            {
              HenItem hen = new HenItem();
              // Only slots 0 to 9 and every fifth slot after them (14, 19, ... 49) were stored,
              // which is 18 Int32 values. A stored zero becomes -1, and items in other slots keep
              // the default H of a new HenItem.
              if (k < 10) 
              {
                int w = br.ReadInt32();
                if (w == 0)
                {
                  w = -1;
                }
                hen.H = w;
              }
              else if (k == 1*5-1 ||
                k == 2*5-1 ||
                k == 3*5-1 ||
                k == 4*5-1 ||
                k == 5*5-1 ||
                k == 6*5-1 ||
                k == 7*5-1 ||
                k == 8*5-1 ||
                k == 9*5-1 ||
                k == 10*5-1)
              {
                int w = br.ReadInt32();
                if (w == 0)
                {
                  w = -1;
                }
                hen.H = w;
              }
              haToM.HenItems.Add(hen);
            }
            // Stored slots from goal up to 50 are read and dropped to reach the K block.
            k = goal;
            for (; k < 50; k++) 
            {
              if (k < 10) 
              {
                br.ReadInt32();
              }
              else if (k == 1*5-1 ||
                k == 2*5-1 ||
                k == 3*5-1 ||
                k == 4*5-1 ||
                k == 5*5-1 ||
                k == 6*5-1 ||
                k == 7*5-1 ||
                k == 8*5-1 ||
                k == 9*5-1 ||
                k == 10*5-1)
              {
                br.ReadInt32();
              }
            }
            // K was stored only in slots 4, 9, ... 49, which is 10 Int32 values. Zero again
            // becomes -1, and the value goes into the HenItem created above.
            k = 0;
            for (; k < goal; k++) 
            {
              if (k == 1*5-1 ||
                k == 2*5-1 ||
                k == 3*5-1 ||
                k == 4*5-1 ||
                k == 5*5-1 ||
                k == 6*5-1 ||
                k == 7*5-1 ||
                k == 8*5-1 ||
                k == 9*5-1 ||
                k == 10*5-1)
              {
                int w = br.ReadInt32();
                if (w == 0)
                {
                  w = -1;
                }
                haToM.HenItems[k].K = w;
              }
            }
            // The remaining K slots past goal are consumed so that M is read from the right place.
            k = goal;
            for (; k < 50; k++) 
            {
              if (k == 1*5-1 ||
                k == 2*5-1 ||
                k == 3*5-1 ||
                k == 4*5-1 ||
                k == 5*5-1 ||
                k == 6*5-1 ||
                k == 7*5-1 ||
                k == 8*5-1 ||
                k == 9*5-1 ||
                k == 10*5-1)
              {
                br.ReadInt32();
              }
            }
            // M is stored as an Int32 in this layout.
            haToM.M = br.ReadInt32();
            HenLists.Add(haToM);
          }
        }
        else
        {
          // Newer files hold exactly goal pairs of H and K as Doubles, then M. SaveBinaryFile
          // writes all HenItems without a count, so their number must equal the goal recomputed
          // here.
          for (; i < j; i++) 
          {
            int numH = Pitems[i].HiIndex;
            DateTime birth = Hitems[numH].Birth;
            int actual = Validation.KeiNen(Pitems[i].Keibi,birth);
            int manH = Validation.IntManryo(Mitems[i].Manryo,Mitems[i].NenIndex,actual);
            if (manH == 105) 
            {
              manH = 100;
            }
            int goal = manH - actual;

            HenList haToM = new HenList();
            haToM.HenItems = new List<HenItem>();
            int k = 0;
            for (; k < goal; k++) 
            {
              HenItem hen = new HenItem();
              hen.H = br.ReadDouble();
              hen.K = br.ReadDouble();
              haToM.HenItems.Add(hen);
            }
            haToM.M = br.ReadDouble();
            HenLists.Add(haToM);
          }
        }
        // ChengeCheck is cleared only on this success path.
        br.Close();
        ChengeCheck = false;
        return true;
      } 
      catch (Exception e) 
      {
        // br is still null if File.Open itself threw.
        if (br != null)
        {
          br.Close();
        }
        // The message box shows the exception message as its text and the full exception string as
        // its caption.
        MessageBox.Show(e.Message,e.ToString(),MessageBoxButtons.OK,MessageBoxIcon.Stop);
        // A failed load may have filled some lists already, so all of them are emptied along with
        // the header settings and password. ChengeCheck is not changed here.
        Hitems.Clear();
        Pitems.Clear();
        Mitems.Clear();
        SLists.Clear();
        PLists.Clear();
        HenLists.Clear();
        MakeLepo = new Sakusei();
        PassCheck = false;
        MyPass = "";
        return false;
      }
    }

    /// <summary>
    /// Returns true when all writes finish. An exception passes to the caller after the writer is
    /// closed, and in that case ChengeCheck keeps its value.
    /// </summary>
    public static bool SaveBinaryFile(string path)
    {
      // FileMode.Create replaces any existing file. The open happens outside the try, so if it
      // fails there is nothing to close.
      BinaryWriter osfile = new BinaryWriter(File.Open(path,FileMode.Create));
      try 
      {
        osfile.Write("VisualSeiho");
        // The version written is always fileVer, whatever version was loaded, and the layout below
        // is the newest one.
        osfile.Write(fileVer);
        osfile.Write(PassCheck);
        osfile.Write(MyPass);
        // The short date string is read back by DateTime.Parse in LoadBinaryFile.
        osfile.Write(MakeLepo.MakeDate.ToShortDateString());
        osfile.Write(MakeLepo.CliName);
        osfile.Write(MakeLepo.Parson);
        osfile.Write(MakeLepo.TaxRate);
        osfile.Write(MakeLepo.AgName);
        osfile.Write(MakeLepo.ChaName);
        osfile.Write(MakeLepo.Katagaki);
        osfile.Write(MakeLepo.Denwa);

        // Only Hitems and Pitems get a count; every later section relies on the Pitems count.
        osfile.Write(Hitems.Count);
        foreach(HihoItem h in Hitems) 
        {
          osfile.Write(h.HihoName);
          osfile.Write(h.Birth.ToShortDateString());
        }
        osfile.Write(Pitems.Count);
        foreach (PolicyItem p in Pitems) 
        {
          osfile.Write(p.PlName);
          osfile.Write(p.HiIndex);
          osfile.Write(p.Keibi.ToShortDateString());
          osfile.Write(p.CompName);
          osfile.Write(p.TradName);
        }
        // No count is written here; the loader reads as many main items as there are policies.
        foreach (MainItem m in Mitems) 
        {
          osfile.Write(m.MainIndex);
          osfile.Write(m.Kousin);
          osfile.Write(m.KindName);
          osfile.Write(m.NenIndex);
          osfile.Write(m.Manryo);
          osfile.Write(m.Sumi);
          osfile.Write(m.Syuryo);
          osfile.Write(m.Amant);
          osfile.Write(m.Nyuin);
          osfile.Write(m.MainLep1);
          osfile.Write(m.MainLep2);
          osfile.Write(m.MainLep3);
          osfile.Write(m.MainLep4);
          osfile.Write(m.MainLep5);
          osfile.Write(m.MainLep6);
          osfile.Write(m.MainLep7);
          osfile.Write(m.Biko);
          osfile.Write(m.Coment);
          osfile.Write(m.zenson);
          osfile.Write(m.HenKubun);
          osfile.Write(m.MaxHenRitu);
          osfile.Write(m.SisanKIkan);
        }
        // i always matches the position of s, so SLists[i] is the same list as s.
        int i = 0;
        foreach (SpeList s in SLists)
        {
          foreach (SpeItem sp in SLists[i].SItems) 
          {
            osfile.Write(sp.SpeKind);
            osfile.Write(sp.Kousin);
            osfile.Write(sp.SpeName);
            osfile.Write(sp.NenIndex);
            osfile.Write(sp.Manryo);
            osfile.Write(sp.Syuryo);
            osfile.Write(sp.Amnt);
            osfile.Write(sp.SpeLep1);
            osfile.Write(sp.SpeLep2);
            osfile.Write(sp.SpeLep3);
            osfile.Write(sp.SpeLep4);
            osfile.Write(sp.SpeLep5);
            osfile.Write(sp.SpeLep6);
            osfile.Write(sp.SpeLep7);
            osfile.Write(sp.Biko);
            osfile.Write(sp.HenKubun);
            osfile.Write(sp.MaxHenRitu);
            osfile.Write(sp.SisanKIkan);
          }
          i++;
        }
        // The order matches the 1006-and-later branch of LoadBinaryFile: values, both Booleans,
        // Bnen, the b values, then the renewal items with no count.
        foreach (PList p in PLists) 
        {
          osfile.Write(p.Harai);
          osfile.Write(p.MP);
          osfile.Write(p.TP);
          osfile.Write(p.T1);
          osfile.Write(p.T2);
          osfile.Write(p.T3);
          osfile.Write(p.T4);
          osfile.Write(p.T5);
          osfile.Write(p.T6);
          osfile.Write(p.T7);
          osfile.Write(p.Mh);
          osfile.Write(p.Th);
          osfile.Write(p.Bnen);
          osfile.Write(p.MPb);
          osfile.Write(p.T1b);
          osfile.Write(p.T2b);
          osfile.Write(p.T3b);
          osfile.Write(p.T4b);
          osfile.Write(p.T5b);
          osfile.Write(p.T6b);
          osfile.Write(p.T7b);
          foreach (PItem mp in p.MPItems) 
          {
            osfile.Write(mp.P);
          }
          foreach (PItem tp in p.TPItems) 
          {
            osfile.Write(tp.P);
          }
        }
        // No HenItems count is written, because the loader recomputes goal from the main contract
        // and age.
        foreach (HenList h in HenLists) 
        {
          foreach (HenItem hi in h.HenItems) 
          {
            osfile.Write(hi.H);
            osfile.Write(hi.K);
          }
          osfile.Write(h.M);
        }
        // This is reached only after every write has succeeded.
        ChengeCheck = false;
      } 
      finally 
      {
        // The writer is closed even when a write throws, which releases the file that was just
        // created.
        osfile.Close();
      }
      return true;
    }

    /// <summary>
    /// Empties all lists and the change flag, but leaves MakeLepo, PassCheck, MyPass and
    /// HelpFileName unchanged.
    /// </summary>
    public static void Clear()
    {
      Hitems.Clear();
      Pitems.Clear();
      Mitems.Clear();
      SLists.Clear();
      PLists.Clear();
      HenLists.Clear();
      ChengeCheck = false;
    }
  }
}
