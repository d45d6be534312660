/*
 * xUnit tests that drive a shown Form1 through its buttons. Each test gets a fresh temporary
 * working folder. A bash script lays out PELDALIX release and test installs for a given drive.
 * EE_ClickOK clicks OK, closes any popup forms with a timer, and returns the list box lines for
 * the assertions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // 測試會切換工作資料夾，不可平行執行

namespace EvdeRex.Tests
{
    /// <summary>
    /// 透過顯示中的 Form1 及其按鈕測試 確認 / 取消，每個測試使用自己的工作資料夾
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put back the process-wide current directory.
        /// </summary>
        private readonly string OldDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// The "N" GUID format gives 32 hex digits with no hyphens, so each test instance gets its
        /// own folder name.
        /// </summary>
        private readonly string WorkDirectory = Path.Combine(Path.GetTempPath(), "EvdeRex-" + Guid.NewGuid().ToString("N"));

        public Form1Tests()
        {
            Directory.CreateDirectory(WorkDirectory);
            Directory.SetCurrentDirectory(WorkDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(OldDirectory);
            // Recursive, so anything the script or Form1 wrote under the folder is removed.
            Directory.Delete(WorkDirectory, true);
        }

        [Fact]
        public void Cancel_ClosesTheWindow()
        {
            Form1 form = new Form1();
            form.Show();
            ((Button)form.Controls["btn_Cancel"]).PerformClick();
            // A shown, non-modal form is disposed when it closes, so IsDisposed shows the window
            // closed.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void OK_MovesIniAndUsersOfDriveC()
        {
            EE_LayOut("C");
            string[] lines = EE_ClickOK();

            string Ini = File.ReadAllText(@"C:\PELDALIX\ESTOCK\SystemData\PELDALIX.ini");
            Assert.Contains(@"C:\PELDALIX\ESTOCK\Users", Ini);
            // After the move the ini must no longer point at the test install.
            Assert.DoesNotContain("ESTOCKTEST", Ini);
            Assert.Equal(File.ReadAllText(Path.Combine(@"C:\PELDALIX\ESTOCKTEST\Users", "user01", "Quote", "list.txt")),
                File.ReadAllText(Path.Combine(@"C:\PELDALIX\ESTOCK\Users", "user01", "Quote", "list.txt")));

            // Single fails unless exactly one list line ends with the completion text; that same
            // line must then be in today's log.
            string done = lines.Single(l => l.EndsWith("使用者資料夾 移動完成"));
            // The log sits in a log subfolder of the base directory, one file per day named
            // yyyy-MM-dd.log.
            string log = AppDomain.CurrentDomain.BaseDirectory + "log" + @"\" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            Assert.Contains(done, File.ReadAllLines(log));
        }

        [Fact]
        public void OK_MovesIntoDriveD_WhenOnlyDIsLaidOut()
        {
            EE_LayOut("D");
            EE_ClickOK();

            Assert.Contains(@"D:\PELDALIX\ESTOCK\Users", File.ReadAllText(@"D:\PELDALIX\ESTOCK\SystemData\PELDALIX.ini"));
            Assert.True(File.Exists(Path.Combine(@"D:\PELDALIX\ESTOCK\Users", "user01", "user.ini")));
        }

        [Theory]
        [InlineData(null, "C D 槽皆找不到")]
        [InlineData(@"C:\PELDALIX\ESTOCKTEST\SystemData\PELDALIX.ini", @"找不到C:\PELDALIX\ESTOCKTEST\SystemData\PELDALIX.ini")]
        public void OK_CopiesNothing_WhenAnInstallOrTheIniIsMissing(string removed, string expected)
        {
            // A null value lays out nothing, so neither drive has an install; otherwise only the
            // test install's ini is deleted.
            if (removed != null)
            {
                EE_LayOut("C");
                File.Delete(removed);
            }
            // Snapshot taken so the test can show OK neither created nor removed any entry.
            string[] before = Directory.GetFileSystemEntries(WorkDirectory, "*", SearchOption.AllDirectories);
            string[] lines = EE_ClickOK();

            Assert.Contains(lines, l => l.EndsWith(expected));
            Assert.Equal(before, Directory.GetFileSystemEntries(WorkDirectory, "*", SearchOption.AllDirectories));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OK_SaysMoveFailed_WhenTestInstallHasNoUsersOrTheIniIsInUse(bool iniInUse)
        {
            EE_LayOut("C");
            // The false case breaks the move by removing the test install's Users folder.
            if (iniInUse == false)
            {
                Directory.Delete(@"C:\PELDALIX\ESTOCKTEST\Users", true);
            }
            // FileShare.None holds the release ini open exclusively, so writing it fails. A null
            // resource in a using block is allowed.
            using (FileStream inUse = iniInUse ? new FileStream(@"C:\PELDALIX\ESTOCK\SystemData\PELDALIX.ini", FileMode.Create, FileAccess.Write, FileShare.None) : null)
            {
                string[] lines = EE_ClickOK();

                Assert.Contains(lines, l => l.Contains("檔案移動失敗"));
            }
        }

        /// <summary>
        /// 以 stubs/ 的腳本在工作資料夾內排出 X 槽的 PELDALIX 正式版及測試版
        /// </summary>
        private static void EE_LayOut(string Drive)
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "peldalix-drive.sh");
            // The script path is quoted so spaces survive, and the drive letter is passed as its
            // argument.
            using (Process p = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" " + Drive) { UseShellExecute = false }))
            {
                p.WaitForExit();
                // A failed layout stops the test before OK is clicked.
                Assert.Equal(0, p.ExitCode);
            }
        }

        /// <summary>
        /// 顯示視窗並按下 確認，以 Timer 關閉跳出的訊息，回傳清單內容
        /// </summary>
        private static string[] EE_ClickOK()
        {
            using (Form1 form = new Form1())
            using (Timer timer = new Timer { Interval = 100 })
            {
                form.Show();
                // Every 100 ms, closes every open form except Form1, so a popup raised by OK
                // cannot block PerformClick.
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        f.Close();
                    }
                };
                timer.Start();
                ((Button)form.Controls["btn_OK"]).PerformClick();
                // The items are read before the using blocks dispose the form and timer.
                return ((ListBox)form.Controls["listBox1"]).Items.Cast<string>().ToArray();
            }
        }
    }
}
