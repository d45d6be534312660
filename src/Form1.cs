/*
 * Copies a test installation's settings file and user data into the production installation, one
 * copy per click of the confirm button. EE_Move first runs three checks, and each returns 0 or -1.
 * EE_CheckESTOCK and EE_CheckESTOCKTEST look on drive C and then drive D and store the folders
 * they find in the static NewESTOCK_Path and NewESTOCKTEST_Path, which every later step reads. If
 * all checks pass, PELDALIX.ini is copied, its test paths are rewritten, and the Users tree is
 * copied recursively. Every step is logged to the list box and to a daily file in the log folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EvdeRex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The drive letter is left out on purpose: "C" or "D" is prepended, giving for example
        /// "C:\PELDALIX\ESTOCK".
        /// </summary>
        private static readonly string ESTOCK_Path = @":\PELDALIX\ESTOCK";       // 固定路徑
        private static readonly string ESTOCKTEST_Path = @":\PELDALIX\ESTOCKTEST"; // 固定路徑

        /// <summary>
        /// Both stay empty until the check methods find a folder, and a failed check does not clear
        /// a value found earlier.
        /// </summary>
        private static string NewESTOCK_Path = string.Empty;
        private static string NewESTOCKTEST_Path = string.Empty;

        /// <summary>
        /// Serialises the WriteLine calls of both EE_WriteLog overloads.
        /// </summary>
        private readonly object LockFile = new object(); // 寫入Log時 使用Lock一個一個寫入

        public Form1()
        {
            InitializeComponent();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            EE_Move();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 確認檔案都存在之後
        /// 執行檔案移動
        /// 移動TPEX.ini
        /// 移動Users 資料夾內容物
        /// </summary>
        private void EE_Move()
        {
            // The sum is 0 only when all three checks pass. If, for example, the test folder is
            // missing, the sum is at least -1, and the steps are skipped.
            int Ret_Check = 0;
            Ret_Check += EE_CheckESTOCK();    // 檢查 正式版路徑 是否存在
            Ret_Check += EE_CheckESTOCKTEST();    // 檢查 測試版路徑 是否存在
            // This must follow EE_CheckESTOCKTEST, because it reads the NewESTOCKTEST_Path that
            // call sets.
            Ret_Check += EE_CheckIni(NewESTOCKTEST_Path + @"\SystemData\PELDALIX.ini"); // 確認來源檔案 測試版的TPEX.INI是否存在

            if (Ret_Check != 0)
            {
                EE_WriteLog("請確認程式或檔案是否存在");
                EE_WriteLog("=".PadLeft(100, '='));
                MessageBox.Show(this, "請確認程式或檔案是否存在，詳情請看下方訊息或log", "訊息");
                return;
            }

            try
            {
                // 移動 Ini
                EE_WriteLog("開始移動 " + NewESTOCKTEST_Path + " PELDALIX.ini 至 " + NewESTOCK_Path);
                // EE_MoveFile swallows its own exceptions and returns false, so this throw sends
                // the failure to the catch below and skips the Users copy.
                if (EE_MoveFile("PELDALIX.ini", NewESTOCKTEST_Path + @"\SystemData", NewESTOCK_Path + @"\SystemData") == false)
                {
                    throw new IOException("PELDALIX.ini 複製失敗");
                }
                // This edits the production copy, not the source. Its failures are only logged, so
                // the Users copy still runs.
                EE_CheckTestIni(NewESTOCK_Path + @"\SystemData\PELDALIX.ini"); // 確認 正式版的TPEX.INI內的文字是否有包含測試版的路徑

                EE_WriteLog("PELDALIX.ini 移動完成");

                // 移動 Users
                EE_WriteLog("開始移動 " + NewESTOCKTEST_Path + " 使用者資料夾 至 " + NewESTOCK_Path);
                // An exception partway through leaves the files already copied in place.
                EE_CopyDirectory(NewESTOCKTEST_Path + @"\Users", NewESTOCK_Path + @"\Users");
                EE_WriteLog("使用者資料夾 移動完成");

                EE_WriteLog("=".PadLeft(100, '='));
                MessageBox.Show(this, "移動完成", "訊息");
            }
            catch (Exception ex)
            {
                EE_WriteLog("檔案移動失敗" + ex.Message);
                EE_WriteLog("=".PadLeft(100, '='));
                MessageBox.Show(this, "檔案移動失敗，詳情請看下方訊息或log", "訊息");
            }
        }

        /// <summary>
        /// 確認 正式版路徑 是否存在
        /// </summary>
        public int EE_CheckESTOCK()
        {
            int Ret = 0;
            this.EE_WriteLog("正式版程式 開始 檢查C D 槽");

            // C is checked first, so if both drives have the folder, C is used.
            if (this.EE_DirectoryExists("C" + ESTOCK_Path) == true)
            {
                this.EE_WriteLog("找到 C 槽");
                NewESTOCK_Path = "C" + ESTOCK_Path;
                Ret = 0;
            }
            else if (this.EE_DirectoryExists("D" + ESTOCK_Path) == true)
            {
                this.EE_WriteLog("找到 D 槽");
                NewESTOCK_Path = "D" + ESTOCK_Path;
                Ret = 0;
            }
            else
            {
                this.EE_WriteLog("C D 槽皆找不到");
                Ret = -1;
            }

            return Ret;
        }

        /// <summary>
        /// 確認 測試版路徑 是否存在
        /// </summary>
        public int EE_CheckESTOCKTEST()
        {
            int Ret = 0;
            this.EE_WriteLog("測試版程式 開始 檢查C D 槽");

            if (this.EE_DirectoryExists("C" + ESTOCKTEST_Path) == true)
            {
                this.EE_WriteLog("找到 C 槽");
                NewESTOCKTEST_Path = "C" + ESTOCKTEST_Path;
                Ret = 0;
            }
            else if (this.EE_DirectoryExists("D" + ESTOCKTEST_Path) == true)
            {
                this.EE_WriteLog("找到 D 槽");
                NewESTOCKTEST_Path = "D" + ESTOCKTEST_Path;
                Ret = 0;
            }
            else
            {
                this.EE_WriteLog("C D 槽皆找不到 無法繼續執行");
                Ret = -1;
            }

            return Ret;
        }

        /// <summary>
        /// 確認來源檔案 測試版的TPEX.INI是否存在
        /// </summary>
        /// <param name="path"></param>
        public int EE_CheckIni(string path)
        {
            int Ret = 0;

            // Returns -1 and logs the path when the file is absent, and 0 otherwise.
            if (this.EE_FileExists(path) == false)
            {
                Ret = -1;
                this.EE_WriteLog("找不到" + path);
            }

            return Ret;
        }

        /// <summary>
        /// 檔案移動 因為有可能檔案在使用中，故採取複製方式
        /// </summary>
        /// <param name="FileName">檔案名稱</param>
        /// <param name="FromDirectory">來源路徑</param>
        /// <param name="ToDirectory">目的路徑</param>
        public bool EE_MoveFile(string FileName, string FromDirectory, string ToDirectory)
        {
            bool Ret = true;
            try
            {
                FileInfo fi = new FileInfo(FromDirectory + @"\" + FileName);
                // The source file stays in place, and an existing target is overwritten.
                fi.CopyTo(ToDirectory + @"\" + FileName, true); // 第2個參數true表示覆蓋已有檔案
            }
            catch
            {
                Ret = false;
            }

            return Ret;
        }

        /// <summary>
        /// 確認 正式版的TPEX.INI內的文字是否有包含測試版的路徑
        /// 如果有 取代為 正式版的路徑
        /// </summary>
        /// <param name="path"></param>
        public void EE_CheckTestIni(string path)
        {
            try
            {
                string Ini = File.ReadAllText(path, Encoding.Default);
                if (Ini.IndexOf("ESTOCKTEST\\") > -1)
                {
                    this.EE_WriteLog("PELDALIX.ini檔案內含 ESTOCKTEST 路徑 ， 更改為 ESTOCK");
                    // Only paths followed by a backslash match, and every occurrence is replaced,
                    // e.g. "C:\PELDALIX\ESTOCKTEST\Users" becomes "C:\PELDALIX\ESTOCK\Users".
                    Ini = Ini.Replace("ESTOCKTEST\\", "ESTOCK\\");

                    // The text is split on CRLF and rejoined with Environment.NewLine plus one
                    // trailing newline. For example, "a\r\nb" is written as "a\r\nb\r\n", and
                    // "a\r\n" splits into "a" and "" and is written as "a\r\n\r\n".
                    Regex regex = new Regex("\r\n");
                    string[] inidatas = regex.Split(Ini);
                    File.WriteAllBytes(path, Encoding.Default.GetBytes(string.Join(Environment.NewLine, inidatas) + Environment.NewLine)); // 以讀取時的 Encoding.Default 寫回，不加 BOM
                }
            }
            catch
            {
                this.EE_WriteLog("PELDALIX.ini檔案內含 ESTOCKTEST 路徑 ， 更改為 ESTOCK 更改失敗!!!");
            }
        }

        /// <summary>
        /// 確認資料夾是否存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool EE_DirectoryExists(string path)
        {
            bool ret = false;

            if (Directory.Exists(path) == true)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 確認檔案是否存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool EE_FileExists(string path)
        {
            bool ret = false;

            if (File.Exists(path) == true)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 寫入畫面及Log
        /// </summary>
        /// <param name="logs"></param>
        public void EE_WriteLog(string logs)
        {
            try
            {
                DateTime dte = DateTime.Now;
                // "ff" gives hundredths of a second. The date string names one log file per day,
                // e.g. 2024-01-31.log.
                string time = dte.ToString("HH:mm:ss:ff");
                string dtstring = dte.ToString("yyyy-MM-dd");
                string Path = EE_GetPath("log");
                string total = time + "\t" + logs;
                // The entry reaches the screen before the file is opened, so it shows even if the
                // file write fails. Selecting it highlights the newest line.
                listBox1.Items.Add(total);
                listBox1.SelectedItem = total;

                // The file is opened in Append mode with FileShare.ReadWrite, so the log can be
                // opened by others while a line is written.
                using (FileStream fs = new FileStream(Path + @"\" + dtstring + ".log", FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        lock (this.LockFile)
                        {
                            sw.WriteLine(total);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 寫入Log
        /// </summary>
        public void EE_WriteLog(string message, string error)
        {
            try
            {
                // This overload writes only to the file, not the list box. The two parts are
                // joined with no separator.
                string total = message + error;

                DateTime dte = DateTime.Now;
                string time = dte.ToString("HH:mm:ss:ff");
                string dtstring = dte.ToString("yyyy-MM-dd");

                using (FileStream fs = new FileStream(this.EE_GetPath("log") + @"\" + dtstring + ".log", FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        lock (this.LockFile)
                        {
                            sw.WriteLine(time + "\t" + total);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 取得Log路徑
        /// </summary>
        /// <param name="FolderName"></param>
        /// <returns></returns>
        public string EE_GetPath(string FolderName)
        {
            // BaseDirectory normally ends with a separator, so the result is the executable's
            // folder plus "log". The folder is created on first use.
            string path = AppDomain.CurrentDomain.BaseDirectory + FolderName;
            if (this.EE_DirectoryExists(path) == false)
            {
                DirectoryInfo di = new DirectoryInfo(path);
                di.Create();
            }
            return path;
        }

        /// <summary>
        /// 複製資料夾
        /// </summary>
        /// <param name="srcDirectory"></param>
        /// <param name="dstDirectory"></param>
        public void EE_CopyDirectory(string srcDirectory, string dstDirectory)
        {
            // The copy is depth-first: files at each level first, then each subfolder recursively.
            // Target files are overwritten, and target files with no source counterpart are kept.
            if (!Directory.Exists(dstDirectory))
            {
                Directory.CreateDirectory(dstDirectory);
            }

            DirectoryInfo di_Source = new DirectoryInfo(srcDirectory);

            foreach (FileInfo fi in di_Source.GetFiles())
            {
                File.Copy(fi.FullName, dstDirectory + Path.DirectorySeparatorChar + fi.Name, true);
            }

            foreach (DirectoryInfo diSourceSubDir in di_Source.GetDirectories())
            {
                EE_CopyDirectory(diSourceSubDir.FullName, dstDirectory + Path.DirectorySeparatorChar + diSourceSubDir.Name);
            }
        }

        /// <summary>
        /// Returns whichever of the C or D folder was written more recently, and a tie goes to C.
        /// The parameter hides the static field of the same name. A missing folder gets the fixed
        /// 1601 date from GetLastWriteTime, so it loses to one that exists.
        /// </summary>
        public string EE_GetNewVersion(string ESTOCK_Path)
        {
            string Version = string.Empty;     // 最新的Path
            DateTime CDate = Directory.GetLastWriteTime("C" + ESTOCK_Path);
            DateTime DDate = Directory.GetLastWriteTime("D" + ESTOCK_Path);
            int result = DateTime.Compare(CDate, DDate);

            if (result > 0)
            {
                Version = "C" + ESTOCK_Path;
            }
            else if (result == 0)
            {
                Version = "C" + ESTOCK_Path;
            }
            else if (result < 0)
            {
                Version = "D" + ESTOCK_Path;
            }

            return Version;
        }
    }

}
