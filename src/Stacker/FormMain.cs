/*
 * Runs the main window: the user picks an image folder and an output .psd path, and the window
 * hands both, with the transparency choice, to FormProgress, which builds the image list and does
 * the work. Source folder, output folder, transparency option and expanded state live in
 * Settings.Default. Every handler that changes one of them saves at once, and the constructor and
 * Load handler read them back. The constructor also deletes leftover stacker_ folders from the
 * temp directory, and ProcessCmdKey routes shortcut keys to the buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Stacker.Properties;

namespace Stacker {
    /// <summary>
    /// Main form.
    /// </summary>
    public partial class FormMain : Form {
        /// <summary>
        /// Error title string
        /// </summary>
        public const string ERROR_TITLE = "Stacker エラー";

        /// <summary>
        /// Expanded height.
        /// </summary>
        private const int EXPAND_FORM_H = 326;

        /// <summary>
        /// Shrinked height.
        /// </summary>
        private const int SHRINK_FORM_H = 212;

        /// <summary>
        /// 拡張ボタンのTag値 (開く方向)
        /// </summary>
        private const int EXPAND_TAG = 0;

        /// <summary>
        /// 拡張ボタンのTag値 (閉じる方向)
        /// </summary>
        private const int SHRINK_TAG = 1;

        /// <summary>
        /// 元データフォルダのパスを返します。
        /// </summary>
        public string SourceDir {
            // Filled by the constructor from the saved setting or the Pictures folder; after that
            // only the folder dialog changes it.
            get; private set;
        }

        /// <summary>
        /// 処理後のファイルのパスを返します。
        /// </summary>
        public string DestinationFile {
            // Stays null until the save dialog in btnStart_Click is confirmed; it then holds the
            // full .psd path handed to the progress dialog.
            get; private set;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public FormMain() {
            // InitializeComponent must run first, because it creates the controls and wires the
            // CheckedChanged handlers that the radio setup below relies on.
            InitializeComponent();

            // 最大化ボタンを抑止
            this.MaximizeBox = false;

            // きめ細かい幅調整が不要なので動的変更を抑止
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            // 元データのフォルダー表示を初期化
            SourceDir = Settings.Default.SrcDir;
            // If no folder was stored, or the stored folder no longer exists, the user's Pictures
            // folder is used instead.
            if (SourceDir == "" || !Directory.Exists(SourceDir)) {
                // 最後の使用フォルダのパス記録がなければOSのピクチャフォルダーを初期値とする
                SourceDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            this.lblSource.Text = SourceDir;

            // 自動処理ラジオボタンを初期化
            int value = Settings.Default.OptTransparent;
            // Checking a button here raises radioOption_Changed, which writes the same value back
            // and saves it. A stored value outside 0 to 2 leaves no option checked.
            switch (value) {
                case 0:
                    Console.WriteLine("透過処理なし");
                    this.radioOption0.Checked = true;
                    break;
                case 1:
                    Console.WriteLine("白を透明にする");
                    this.radioOption1.Checked = true;
                    break;
                case 2:
                    Console.WriteLine("黒を透明にする");
                    this.radioOption2.Checked = true;
                    break;
                default:
                    break;
            }

            // The flag it returns is ignored here, so folders that cannot be deleted stay in place
            // until a later start.
            DeleteGarbage();
        }

        /// <summary>
        /// [元データ] フォルダー選択ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelFolder_Click(object sender, EventArgs e) {
            FolderBrowserDialog selDlg = new FolderBrowserDialog();
            selDlg.Description = "元データのフォルダーを選択してください";
            // The dialog opens at the saved source folder, with the same Pictures fallback as the
            // constructor.
            string prevDir = Settings.Default.SrcDir;
            if (prevDir == "" || !Directory.Exists(prevDir)) {
                // 最後の使用フォルダのパス記録がなければOSのピクチャフォルダーを初期値とする
                prevDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            selDlg.SelectedPath = prevDir;
            // Cancelling leaves SourceDir, the label and the setting unchanged; on OK all three
            // are updated and saved together.
            if (selDlg.ShowDialog() == DialogResult.OK) {
                Console.WriteLine("Selected: {0}", selDlg.SelectedPath);
                SourceDir = selDlg.SelectedPath;
                this.lblSource.Text = SourceDir;

                // 設定を保存
                Settings.Default.SrcDir = SourceDir;
                Settings.Default.Save();
            }
            selDlg.Dispose();
        }

        /// <summary>
        /// [処理開始...] ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, EventArgs e) {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.FileName = "output.psd";
            // The output folder is remembered separately from the source folder, and the fallback
            // is the drive root.
            string prevDir = Settings.Default.DstDir;
            if (prevDir == "" || !Directory.Exists(prevDir)) {
                // 最後の使用フォルダのパス記録がなければrootフォルダを初期値とする
                prevDir = @"C:\";
            }
            saveFileDialog1.InitialDirectory = prevDir;
            saveFileDialog1.Filter = "PSDファイル(*.psd)|*.psd";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.Title = "保存先の指定";
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing does not change how relative paths resolve elsewhere.
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                Console.WriteLine("Save to: {0}", saveFileDialog1.FileName);
                DestinationFile = saveFileDialog1.FileName;

                // 設定を保存
                string dstDir = Path.GetDirectoryName(DestinationFile);
                Settings.Default.DstDir = dstDir;
                Settings.Default.Save();

                FormProgress dlgProgress = new FormProgress();
                dlgProgress.SourceDir = this.SourceDir;
                dlgProgress.DestinationFile = this.DestinationFile;
                // The option is read from settings rather than from the radio buttons;
                // radioOption_Changed keeps the two in step.
                dlgProgress.OptionTransparent = Settings.Default.OptTransparent;

                // The progress dialog builds the image list itself. An empty list shows the
                // warning, and no processing dialog opens.
                int nFiles = dlgProgress.CreateImageFileList().Length;
                if (nFiles == 0) {
                    // 画像ファイルがない
                    MessageBox.Show("元データのフォルダーに\n画像ファイルがありません",
                                        ERROR_TITLE,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                } else {
                    // The dialog is modal with this form as owner, so the main window is blocked
                    // until processing ends; the result is only logged.
                    dlgProgress.ShowDialog(this);
                    if (dlgProgress.DialogResult == DialogResult.OK) {
                        Console.WriteLine("OKボタンが押されました。");
                    } else if (dlgProgress.DialogResult == DialogResult.Cancel) {
                        Console.WriteLine("キャンセルボタンが押されました。");
                    }
                }
                dlgProgress.Dispose();
            }
            saveFileDialog1.Dispose();
        }

        /// <summary>
        /// 自動処理のラジオボタンが変更された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioOption_Changed(object sender, EventArgs e) {
            RadioButton radioButton = (RadioButton)sender;
            // Unchecking the previous sibling raises this event as well, so only the newly checked
            // button writes the setting.
            if (radioButton.Checked) {
                Console.WriteLine("radio[{0}] checked", radioButton.Tag);
                // The Tags are the strings "0", "1" and "2", which give the same numbering as the
                // constructor's switch.
                Settings.Default.OptTransparent = Convert.ToInt32(radioButton.Tag);
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// ▲▼ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExpand_Click(object sender, EventArgs e) {
            // Tag 0 marks the expanded state shown by ▲. The designer stores it as the string "0",
            // which Convert.ToInt32 reads the same as the int constants assigned later. Each click
            // flips the Tag, the arrow, the height and the saved ExpandForm together.
            if (Convert.ToInt32(btnExpand.Tag) == EXPAND_TAG) {
                // 拡張→縮小
                btnExpand.Tag = SHRINK_TAG;
                btnExpand.Text = "▼";
                // BoundsSpecified.Height makes SetBounds change only the height, so the zero x and
                // y do not move the window.
                SetBounds(0, 0, this.Width, SHRINK_FORM_H, BoundsSpecified.Height);
                Settings.Default.ExpandForm = false;
            } else {
                // 縮小→拡張
                btnExpand.Tag = EXPAND_TAG;
                btnExpand.Text = "▲";
                SetBounds(0, 0, this.Width, EXPAND_FORM_H, BoundsSpecified.Height);
                Settings.Default.ExpandForm = true;
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// デザイン画面での指定に関わらず、拡張・縮小ボタンの指示通りにするべく、フォーム初期化処理で矯正する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Load(object sender, EventArgs e) {
            // Applies the saved ExpandForm state at load, overriding the designer's size. It also
            // sets the Tag and the arrow so that the next click toggles from the matching state.
            if (Settings.Default.ExpandForm) {
                btnExpand.Tag = EXPAND_TAG;
                btnExpand.Text = "▲";
                SetBounds(0, 0, this.Width, EXPAND_FORM_H, BoundsSpecified.Height);
            } else {
                btnExpand.Tag = SHRINK_TAG;
                btnExpand.Text = "▼";
                SetBounds(0, 0, this.Width, SHRINK_FORM_H, BoundsSpecified.Height);
            }
        }

        /// <summary>
        /// ディレクトリ階層情報を短縮する
        /// </summary>
        /// <param name="text">ディレクトリを表すパス文字列</param>
        private string ShortenPathString(string text) {
            // Each call removes at most one path level. The path is split on backslashes, the
            // middle element becomes "..." first, and then one neighbour is dropped per call so
            // the marker stays at index Count / 2. Example: C:\a\b\c\d becomes C:\a\...\c\d, then
            // C:\a\...\d, then C:\...\d.
            List<string> elements = new List<string>(text.Split('\\'));
            int half = elements.Count / 2;

            // A string with no backslash is a single element, so the whole string is replaced by
            // "...".
            if (elements[half] != "...") {
                // 「...」がないならまず最初の「...」を挿入
                elements[half] = "...";

            } else if ((elements.Count % 2 == 0) && half > 1) {
                // 偶数でかつ1つ移動できる場合は左下の要素を削除
                elements.RemoveAt(half - 1);

            } else if ((elements.Count % 2 == 1) && half < elements.Count - 2) {
                // 奇数でかつ1つ移動できる場合は右下要素を削除
                elements.RemoveAt(half + 1);
            }

            // 短縮したパスを文字列に変更
            StringBuilder shortenPath = new StringBuilder(elements[0]);
            // Rejoins the elements with single backslashes, the inverse of the split above.
            for (int i = 1; i < elements.Count; i++) {
                shortenPath.Append('\\').Append(elements[i]);
            }

            return shortenPath.ToString();
        }

        /// <summary>
        /// パス文字列を省略記号(...)付きで指定の文字数に切り詰める
        /// </summary>
        /// <param name="rawString">切り詰める元の文字列</param>
        /// <param name="maxLength">戻り値として返す文字列の最大文字数</param>
        /// <returns>指定の文字数以内に切り詰められた文字列</returns>
        private string EllipsisString(string rawString, int maxLength = 60) {
            // Null and strings shorter than maxLength come back unchanged. Otherwise the path
            // loses one level per pass until it is strictly shorter than maxLength.
            if (rawString == null || rawString.Length < maxLength)
                return rawString;

            // 文字数に満たないパスは短縮を繰り返す
            string ellipsisString = rawString;
            while (ellipsisString.Length >= maxLength) {
                ellipsisString = ShortenPathString(ellipsisString);
            }

            return ellipsisString;
        }

        /// <summary>
        /// 前回起動時に作成された作業フォルダを削除する
        /// </summary>
        public bool DeleteGarbage() {
            // 削除に失敗したフォルダがあるなら true を返す
            bool fail = false;

            // Tempフォルダにある「stacker_」を削除する
            string tempDir = Path.GetTempPath();
            // Only top-level folders in the temp directory whose names start with stacker_ match,
            // and each is deleted with all its contents.
            string[] tempFolders = System.IO.Directory.GetDirectories(tempDir, @"stacker_*");
            foreach (var path in tempFolders) {
                try {
                    System.IO.Directory.Delete(path, true);
                } catch (Exception) {
                    // A folder that cannot be deleted only sets the flag; the loop carries on with
                    // the rest, so true means at least one folder remained.
                    fail = true;
                }
            }
            return fail;
        }

        /// <summary>
        /// KeyDownのキーコードをハンドルして<成「」ボタンをプログラムでクリックさせる
        /// </summary>
        /// <remarks>
        /// Form.ProcessCmdKeyをオーバーライドすることで、フォーム上の
        /// 全てのコントロールのキー入力をハンドルすることができる
        /// </remarks>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // ショートカットキーを有効にする
            if (shortcutKeyHelper1.PerformClickByKeys(keyData))
                return true;

            // This override runs before the focused control sees the key, so Ctrl+O and Ctrl+S,
            // which the designer assigns to the folder and start buttons through
            // shortcutKeyHelper1, work from any control. Keys the helper does not claim go on to
            // normal handling here.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
