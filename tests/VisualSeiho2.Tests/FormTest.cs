using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// メイン画面：開く・保存・新規と3種類の出力（被保険者2名・証券2件）
    /// </summary>
    public class FormTest : IDisposable
    {
        /// <summary>
        /// A fresh directory per test instance keeps parallel runs apart, and Dispose removes it
        /// with everything written into it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "vs2test-" + Guid.NewGuid().ToString("N"));
        private readonly string file;

        // 表紙・いろは・証券一覧・合計保険料・合計税務、被保険者2名、証券2件×3
        private static readonly string[] sheetNames =
        {
            "表紙", "いろは", "証券一覧", "合計保険料", "合計税務", "山田太郎合計", "山田花子合計",
            "証券1契約内容", "証券1保険料", "証券1税務", "証券2契約内容", "証券2保険料", "証券2税務"
        };

        public FormTest()
        {
            Directory.CreateDirectory(dir);
            file = Path.Combine(dir, "sample.vsd");
            // The sample is saved and then cleared, so every Form1 below loads the document from
            // the file.
            Sample.Fill();
            MyDoc.SaveBinaryFile(file);
            MyDoc.Clear();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Index 1 is the menu the tests treat as the output menu.
        /// </summary>
        private static ToolStripItem Menu(Form1 form, int i) => form.MainMenuStrip.Items[i];

        [Fact]
        public void OpenNamedFileShowsClientAndEnablesOutput()
        {
            using (Form1 form = new Form1(file))
            {
                Assert.Equal("Visual生保 - 株式会社テスト商事", form.Text);
                Assert.Equal(2, MyDoc.Pitems.Count);
                Assert.Equal(3, MyDoc.PLists[0].MPItems.Count);
                Assert.True(Menu(form, 1).Enabled);
            }
        }

        [Fact]
        public void NewClearsDocumentAndDisablesOutput()
        {
            using (Form1 form = new Form1(file))
            {
                form.NewFile();
                Assert.Empty(MyDoc.Pitems);
                Assert.Empty(MyDoc.Hitems);
                Assert.Equal("Visual生保", form.Text);
                Assert.False(Menu(form, 1).Enabled);
            }
        }

        [Fact]
        public void SaveAsWritesFileThatOpensAgain()
        {
            string copy = Path.Combine(dir, "copy.vsd");
            using (Form1 form = new Form1(file))
            {
                MyDoc.MakeLepo.CliName = "有限会社コピー";
                form.SaveAs(copy);
                form.NewFile();
                Assert.True(form.LoadFile(copy));
                Assert.Equal("Visual生保 - 有限会社コピー", form.Text);
                // Saving the reloaded document must reproduce the file byte for byte, so loading
                // and saving round-trip without change.
                Assert.Equal(File.ReadAllBytes(copy), SaveAgain(copy + "2"));
            }
        }

        private static byte[] SaveAgain(string path)
        {
            MyDoc.SaveBinaryFile(path);
            return File.ReadAllBytes(path);
        }

        [Fact]
        public void PrintProducesEveryPageOfTheSet()
        {
            using (Form1 form = new Form1(file))
            {
                PreviewPrintController preview = new PreviewPrintController();
                // PreviewPrintController renders the pages in memory, so no printer is needed; the
                // count is one page per sheet.
                form.printDoc.PrintController = preview;
                form.printDoc.Print();
                Assert.Equal(sheetNames.Length, preview.GetPreviewPageInfo().Length);
            }
        }

        // 証券の無い一覧を印刷した後も、次の一覧は1件目から（11件なら2ページ）
        [Fact]
        public void PolicyListAfterAnEmptyOneStartsAtTheFirstRow()
        {
            MyDoc.Clear();
            // 827 x 1169 is A4 in hundredths of an inch.
            using (Bitmap bmp = new Bitmap(827, 1169))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Rectangle page = new Rectangle(0, 0, 827, 1169);
                // The empty list is printed first on purpose; the later list must still start at
                // its first row.
                new PrintDocA().ItiranPriDoc(new PrintPageEventArgs(g, page, page, null));
                Sample.Fill();
                // Adds 9 policies to the 2 in the sample, giving 11.
                for (int i = 2; i < 11; i++)
                {
                    Sample.Add(0, new DateTime(2016, 4, 1), Sample.Main(7, 0, "95歳", "全期", "", 1000), Sample.Pei(2, 100000));
                }
                PrintPageEventArgs first = new PrintPageEventArgs(g, page, page, null);
                new PrintDocA().ItiranPriDoc(first);
                Assert.True(first.HasMorePages);
            }
        }

        [Fact]
        public void PdfHasEveryPageOfTheSet()
        {
            string pdf = Path.Combine(dir, "report.pdf");
            using (Form1 form = new Form1(file))
            {
                form.WritePdf(pdf);
            }
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(pdf);
            // 合計税務の表は2ページ目に続く
            Assert.Equal(sheetNames.Length + 1, reader.NumberOfPages);
            Assert.Equal(iTextSharp.text.PageSize.A4.Width, reader.GetPageSize(1).Width);
            // 税務のグラフの凡例：支払保険料（赤線）、実質負担額（青の点線）、解約返戻金（棒）の順
            Func<string, string> text = t => Encoding.GetEncoding(28591).GetString(Encoding.BigEndianUnicode.GetBytes(t));
            foreach (string zei in new[] { "証券1税務", "証券2税務" })
            {
                // GetPageContent is 1-based and the extra 合計税務 page comes before the policy
                // sheets, hence +2: 証券1税務 at index 9 is page 11.
                string content = Encoding.GetEncoding(28591).GetString(reader.GetPageContent(Array.IndexOf(sheetNames, zei) + 2));
                int at = content.IndexOf(text("支払保険料"), StringComparison.Ordinal);
                Assert.InRange(content.IndexOf(text("実質負担額"), at, StringComparison.Ordinal), at, content.IndexOf(text("解約返戻金"), at, StringComparison.Ordinal));
            }
        }

        [Fact]
        public void ExcelHasEverySheetOfTheSetInOrder()
        {
            string xlsx = Path.Combine(dir, "report.xlsx");
            // A file that is not a workbook already sits at the path, so WriteExcel has to replace
            // it.
            File.WriteAllText(xlsx, "前の出力");
            using (Form1 form = new Form1(file))
            {
                form.WriteExcel(xlsx);
            }
            using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsx)))
            {
                Assert.Equal(sheetNames, package.Workbook.Worksheets.Select(ws => ws.Name).ToArray());
                // 保険料の表：3列目が払込保険料累計（返戻率の分母）、4列目が普通死亡保障額
                ExcelWorksheet pei = package.Workbook.Worksheets["証券1保険料"];
                Assert.Equal("払込保険料累計", pei.Cells[16, 3].Value);
                Assert.Equal("普通死亡保障額", pei.Cells[16, 4].Value);
            }
        }
    }
}
