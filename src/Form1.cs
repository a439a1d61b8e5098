/*
 * Builds the main window's File and Output menus, and sends saving and report output through the
 * shared document held by MyDoc. File commands load or save MyDoc and keep filePath in step with
 * it, and each refresh of ShowState updates the title and the enabled menus. Print, preview, PDF
 * and Excel output all get their ordered list of report steps from ReportSet, so every format
 * lists the reports in the same order. Save and output actions run through Write, which turns any
 * exception into a message box and then refreshes the menu state.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;

namespace VisualSeiho2
{
    /// <summary>
    /// メイン画面（ファイルと帳票出力）
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Null means no file is open, and ShowState then disables saving and output; a successful
        /// LoadFile or SaveAs sets it.
        /// </summary>
        private string filePath;
        /// <summary>
        /// Kept as fields, like menuSaveAs and menuOutput, so that ShowState can switch their
        /// Enabled state after each file action.
        /// </summary>
        private readonly ToolStripMenuItem menuSave = new ToolStripMenuItem("上書き保存(&S)");
        private readonly ToolStripMenuItem menuSaveAs = new ToolStripMenuItem("名前を付けて保存(&A)...");
        private readonly ToolStripMenuItem menuOutput = new ToolStripMenuItem("出力(&O)");
        /// <summary>
        /// Shared by the preview and print dialogs; its BeginPrint and PrintPage handlers are
        /// attached once, in the constructor.
        /// </summary>
        internal readonly PrintDocument printDoc = new PrintDocument();
        /// <summary>
        /// Rebuilt at each BeginPrint, so the number of insured-person and policy reports matches
        /// MyDoc at the moment printing starts.
        /// </summary>
        private List<Action<PrintPageEventArgs>> priPages;
        /// <summary>
        /// Index into priPages of the report being printed; PrintPage advances it only when a
        /// report has finished all its pages.
        /// </summary>
        private int priNo;

        public Form1(string path)
        {
            ToolStripMenuItem menuFile = new ToolStripMenuItem("ファイル(&F)");
            menuFile.DropDownItems.Add("新規(&N)", null, (s, e) => NewFile());
            menuFile.DropDownItems.Add("開く(&O)...", null, (s, e) => OpenFile());
            // Passes the current path; if it were null, SaveFile would fall back to asking for a
            // name, just like Save As.
            menuSave.Click += (s, e) => SaveFile(filePath);
            menuSaveAs.Click += (s, e) => SaveFile(null);
            menuFile.DropDownItems.Add(menuSave);
            menuFile.DropDownItems.Add(menuSaveAs);
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.Add("終了(&X)", null, (s, e) => Close());
            menuOutput.DropDownItems.Add("印刷プレビュー(&V)", null, (s, e) => PrintOut(true));
            menuOutput.DropDownItems.Add("印刷(&P)...", null, (s, e) => PrintOut(false));
            menuOutput.DropDownItems.Add("PDF出力(&D)...", null, (s, e) => AskFile("PDFファイル (*.pdf)|*.pdf", WritePdf));
            menuOutput.DropDownItems.Add("Excel出力(&E)...", null, (s, e) => AskFile("Excelファイル (*.xlsx)|*.xlsx", WriteExcel));
            MenuStrip menu = new MenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { menuFile, menuOutput });
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new System.Drawing.Size(480, 240);

            // PaperSize measures in hundredths of an inch, which gives the A4 sheet size.
            printDoc.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
            // Resetting here means every print run, including a print that follows a preview,
            // starts again from the first report.
            printDoc.BeginPrint += (s, e) => { priPages = Pages(); priNo = 0; };
            printDoc.PrintPage += PrintPage;

            // Runs before any load, so the menus start disabled; LoadFile calls ShowState again
            // once a file is read.
            ShowState();
            if (path != null)
            { LoadFile(path); }
        }

        #region ファイル

        public void NewFile()
        {
            MyDoc.Clear();
            filePath = null;
            ShowState();
        }

        private void OpenFile()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Visual生保ファイル (*.vsd)|*.vsd|すべてのファイル (*.*)|*.*";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                { LoadFile(dlg.FileName); }
            }
        }

        public bool LoadFile(string path)
        {
            bool ok = MyDoc.LoadBinaryFile(path);
            // A failed load clears filePath, so saving and output stay disabled instead of
            // pointing at an unread file.
            filePath = ok ? path : null;
            ShowState();
            return ok;
        }

        // path が null の時は保存先を聞く
        private void SaveFile(string path)
        {
            // With no path, the chosen file name goes to SaveAs through AskFile, which also wraps
            // the call in Write.
            if (path == null)
            { AskFile("Visual生保ファイル (*.vsd)|*.vsd", SaveAs); }
            else
            { Write(() => SaveAs(path)); }
        }

        public void SaveAs(string path)
        {
            MyDoc.SaveBinaryFile(path);
            // Set only after SaveBinaryFile returns, so a failed save keeps the previous path.
            filePath = path;
        }

        // ファイルが開かれている時だけ保存・出力できる
        private void ShowState()
        {
            // The client name goes in the title only while a file is open; an empty name leaves
            // the plain title.
            string cli = filePath == null ? "" : MyDoc.MakeLepo.CliName;
            Text = string.IsNullOrEmpty(cli) ? "Visual生保" : "Visual生保 - " + cli;
            menuSave.Enabled = filePath != null;
            menuSaveAs.Enabled = filePath != null;
            // Output also needs at least one policy, since with none the report lists would hold
            // only the summary pages.
            menuOutput.Enabled = filePath != null && MyDoc.Pitems.Count > 0;
        }

        private void AskFile(string filter, Action<string> write)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = filter;
                // If the dialog is cancelled, nothing is written and ShowState is not called.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                { Write(() => write(dlg.FileName)); }
            }
        }

        private void Write(Action write)
        {
            try
            {
                write();
            }
            catch (Exception ex)
            {
                // Every exception from a save or output step is shown as a stop message, so the
                // window stays open.
                MessageBox.Show(ex.Message, "Visual生保", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            // Runs after success and after failure alike, so the title and menus reflect any
            // change, such as SaveAs setting filePath.
            ShowState();
        }

        #endregion

        #region 帳票

        // 帳票一式の順（表紙・いろは・証券一覧・合計保険料・合計税務、被保険者ごと、証券ごとの契約内容・保険料・税務）
        // 帳票ごとに新しいインスタンスを作る
        private static List<T> ReportSet<T>(T[] top, Func<int, T> hiho, params Func<int, T>[] syoken)
        {
            // The fixed reports come first, then one per insured person, then each policy's group.
            // With 2 insured and 3 policies this gives 5 + 2 + 3×3 = 16 entries.
            List<T> list = new List<T>(top);
            for (int i = 0; i < MyDoc.Hitems.Count; i++)
            { list.Add(hiho(i)); }
            for (int i = 0; i < MyDoc.Pitems.Count; i++)
            {
                // The per-policy pages are grouped by policy: all of policy 0's pages, then all of
                // policy 1's, and so on.
                foreach (Func<int, T> page in syoken)
                { list.Add(page(i)); }
            }
            return list;
        }

        public List<Action<PrintPageEventArgs>> Pages()
        {
            return ReportSet(new Action<PrintPageEventArgs>[]
                {
                    e => new PrintDocA().HyousiPriDoc(e),
                    e => new PrintDocA().IrohaPriDoc(e),
                    e => new PrintDocA().ItiranPriDoc(e),
                    e => new PrintDocB().TotalpeiPriDoc(e),
                    e => new PrintDocB().TotalzeiPriDoc(e),
                },
                hiNo => e => new PrintDocB().TotalhihoPriDoc(hiNo, e),
                polNo => e => new PrintDocC().SyokenHosyoPriDoc(polNo, e),
                polNo => e => new PrintDocD().SyokenPeiPriDoc(polNo, e),
                polNo => e => new PrintDocE().SyokenZeiPriDoc(polNo, e));
        }

        // 一覧が続く間は同じ帳票を繰り返す
        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // Cleared before each call, so only a report step that sets it true is repeated for
            // another page.
            e.HasMorePages = false;
            priPages[priNo](e);
            // Example: if step 2 sets HasMorePages twice, priNo stays at 2 for three sheets and
            // then moves to 3.
            if (!e.HasMorePages) { priNo++; }
            // This overwrites the step's own value: printing goes on while any report steps
            // remain.
            e.HasMorePages = priNo < priPages.Count;
        }

        private void PrintOut(bool preview)
        {
            if (preview)
            {
                using (PrintPreviewDialog dlg = new PrintPreviewDialog())
                {
                    dlg.Document = printDoc;
                    dlg.WindowState = FormWindowState.Maximized;
                    // The preview renders through PrintPage, so an exception raised while drawing
                    // shows as a message through Write.
                    Write(() => dlg.ShowDialog(this));
                }
            }
            else
            {
                using (PrintDialog dlg = new PrintDialog())
                {
                    dlg.Document = printDoc;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // プレビューの後も用紙に印刷する（Mono のプレビューはプレビュー用の PrintController を残す）
                        printDoc.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
                        // Runs only when the print dialog returns OK; the dialog's settings stay
                        // on printDoc.
                        Write(printDoc.Print);
                    }
                }
            }
        }

        public void WritePdf(string path)
        {
            // Uses the same report order as Pages, so the PDF matches the printed set.
            List<Action<Document, PdfWriter>> pages = ReportSet(new Action<Document, PdfWriter>[]
                {
                    (d, w) => new PDF_A().HyousiPdf(d, w),
                    (d, w) => new PDF_A().IrohaPdf(d, w),
                    (d, w) => new PDF_A().ItiranPdf(d, w),
                    (d, w) => new PDF_B().TotalpeiPdf(d, w),
                    (d, w) => new PDF_B().TotalzeiPdf(d, w),
                },
                hiNo => (d, w) => new PDF_B().TotalhihoPdf(hiNo, d, w),
                polNo => (d, w) => new PDF_C().SyokenHosyoPdf(polNo, d, w),
                polNo => (d, w) => new PDF_D().SyokenPeiPdf(polNo, d, w),
                polNo => (d, w) => new PDF_E().SyokenZeiPdf(polNo, d, w));
            // FileMode.Create replaces any existing file at this path.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                Document doc = new Document(PageSize.A4);
                PdfWriter pw = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                for (int i = 0; i < pages.Count; i++)
                {
                    // Each report after the first starts on a new page; the first uses the page
                    // opened by doc.Open.
                    if (i > 0) { doc.NewPage(); }
                    pages[i](doc, pw);
                }
                // Finishes the PDF while the stream is still open, before the using block disposes
                // of it.
                doc.Close();
            }
        }

        public void WriteExcel(string path)
        {
            List<Action<ExcelPackage>> sheets = ReportSet(new Action<ExcelPackage>[]
                {
                    p => new EXCEL_A().Hyosi(p),
                    p => new EXCEL_A().Iroha(p),
                    p => new EXCEL_A().Itiran(p),
                    p => new EXCEL_B().Totalpei(p),
                    p => new EXCEL_B().TotalZei(p),
                },
                hiNo => p => new EXCEL_B().TotalHiho(hiNo, p),
                polNo => p => new EXCEL_C().SyokenHosyo(polNo, p),
                polNo => p => new EXCEL_D().SyokenPei(polNo, p),
                polNo => p => new EXCEL_E().SyokenZei(polNo, p));
            // Removes any old workbook so the package starts empty and does not add sheets to an
            // existing file; deleting a file that does not exist does not throw.
            File.Delete(path);
            using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
            {
                // Each step adds its sheets to the one package, which is saved once after all
                // steps have run.
                foreach (Action<ExcelPackage> sheet in sheets)
                { sheet(package); }
                package.Save();
            }
        }

        #endregion
    }
}
