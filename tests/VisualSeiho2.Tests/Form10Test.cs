using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VisualSeiho2.Tests
{
    /// <summary>
    /// パスワード付きのファイルを MyDoc.LoadBinaryFile で開く
    /// </summary>
    public class Form10Test : IDisposable
    {
        private readonly string path = Path.GetTempFileName();
        private int messages;

        /// <summary>
        /// Saves a password-protected sample and clears the document, so each test starts empty and
        /// must load from disk.
        /// </summary>
        public Form10Test()
        {
            Sample.Fill();
            MyDoc.PassCheck = true;
            MyDoc.MyPass = "Himitsu1";
            MyDoc.SaveBinaryFile(path);
            MyDoc.Clear();
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        // 開いたダイアログに answers を順に入力する（null はキャンセル）。メッセージボックスは閉じて数える
        private bool Open(params string[] answers)
        {
            return OpenFile(path, answers);
        }

        /// <summary>
        /// The WinForms timer ticks on the UI thread while the modal dialogs of LoadBinaryFile run
        /// their message loops, so it can drive them.
        /// </summary>
        private bool OpenFile(string file, params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Any modal form other than Form10 is counted as a message and closed before
                    // the next prompt is answered.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Form10) && f.Modal);
                    if (box != null) { messages++; box.Close(); return; }
                    Form10 dlg = Application.OpenForms.OfType<Form10>().FirstOrDefault(f => f.Visible);
                    // Answers must end in an accepted password or a null; with none left the
                    // dialog stays open.
                    if (dlg == null || queue.Count == 0) { return; }
                    string pw = queue.Dequeue();
                    if (pw == null) { ((Button)dlg.CancelButton).PerformClick(); return; }
                    dlg.Controls.OfType<TextBox>().Single().Text = pw;
                    // メッセージボックスの間もタイマーが動くよう、クリックは後で
                    dlg.BeginInvoke((Action)((Button)dlg.AcceptButton).PerformClick);
                };
                timer.Start();
                return MyDoc.LoadBinaryFile(file);
            }
        }

        [Fact]
        public void RightPasswordOpensTheFile()
        {
            Assert.True(Open("Himitsu1"));
            Assert.Equal(2, MyDoc.Pitems.Count);
            Assert.Equal(0, messages);
        }

        [Fact]
        public void WrongPasswordSaysSoAndKeepsAskingUntilCancel()
        {
            // Both wrong tries, including one that differs only in case, show one message each
            // before the null cancels.
            Assert.False(Open("himitsu1", "Himitsu", null));
            Assert.Equal(2, messages);
            Assert.Empty(MyDoc.Pitems);
        }

        [Fact]
        public void WrongPasswordThenRightOneOpens()
        {
            // An empty password counts as wrong.
            Assert.True(Open("", "Himitsu1"));
            Assert.Equal(1, messages);
        }

        // 別のパスワード付きファイルを開きかけてキャンセルしても、開いている書類のパスワードはそのまま
        [Fact]
        public void CancelledOpenKeepsThePasswordOfTheOpenDocument()
        {
            string other = Path.GetTempFileName();
            Sample.Fill();
            MyDoc.PassCheck = true;
            MyDoc.MyPass = "Betsu2";
            MyDoc.SaveBinaryFile(other);
            // Loading the first file replaces the Betsu2 password set above for saving.
            Assert.True(Open("Himitsu1"));
            Assert.False(OpenFile(other, (string)null));
            File.Delete(other);
            Assert.True(MyDoc.PassCheck);
            Assert.Equal("Himitsu1", MyDoc.MyPass);
        }
    }
}
