/*
 * 処理中ダイアログ: 元データのフォルダーの画像を 1 枚ずつ読み、ファイル名を名前にしたレイヤーに
 * して (選んだ色は透明にして)、先頭に統合画像を置いたレイヤー付き PSD を書き出す。作業は
 * BackgroundWorker で UI スレッドの外で行い、一時フォルダー (stacker_...) に書いた PSD を完了
 * してから保存先へ移す。キャンセルや失敗のときは保存先に触れない。
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Welrodex.Magick.Q8;

namespace Stacker {
    /// <summary>
    /// 処理中ダイアログ
    /// </summary>
    public partial class FormProgress : Form {
        /// <summary>
        /// 画像ファイルとして扱う拡張子
        /// </summary>
        private static readonly string[] IMAGE_EXTENSIONS = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };

        /// <summary>
        /// 元データフォルダのパス
        /// </summary>
        public string SourceDir { get; set; }

        /// <summary>
        /// 処理後のファイルのパス
        /// </summary>
        public string DestinationFile { get; set; }

        /// <summary>
        /// 透過処理 (0: なし, 1: 白を透明, 2: 黒を透明)
        /// </summary>
        public int OptionTransparent { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormProgress() {
            InitializeComponent();
        }

        /// <summary>
        /// 元データのフォルダーにある画像ファイルを名前順に返します。
        /// </summary>
        public string[] CreateImageFileList() {
            List<string> files = new List<string>();
            // GetFiles lists only the folder's top level, so images in subfolders are not
            // included; a missing folder throws before the worker starts.
            foreach (string path in Directory.GetFiles(SourceDir)) {
                // The extension is lowered first, so a.JPG and a.jpg both qualify while a.webp
                // does not.
                if (Array.IndexOf(IMAGE_EXTENSIONS, Path.GetExtension(path).ToLowerInvariant()) >= 0) {
                    files.Add(path);
                }
            }
            // Ordinal comparison goes by character codes, so img10.png sorts before img2.png, and
            // this order becomes the layer order.
            files.Sort(StringComparer.OrdinalIgnoreCase);
            return files.ToArray();
        }

        /// <summary>
        /// 表示されたら処理を始める
        /// </summary>
        private void FormProgress_Shown(object sender, EventArgs e) {
            string[] files = CreateImageFileList();
            // With Maximum equal to the file count, each index sent to ReportProgress, 0 to n-1,
            // stays in the bar's range.
            progressBar.Maximum = files.Length;
            // SourceDir, OptionTransparent and DestinationFile are read here and on the worker
            // thread, so the caller sets them before showing the dialog.
            backgroundWorker.RunWorkerAsync(files);
        }

        /// <summary>
        /// 画像を重ねて PSD を作る (UI スレッドの外で動く)
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            string[] files = (string[])e.Argument;
            // Format "N" gives 32 hex digits, so each run has its own folder.
            string workDir = Path.Combine(Path.GetTempPath(), "stacker_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workDir);
            MagickWandHandle layers = Wand.NewMagickWand();
            // Starts as MagickWandHandle.Null so the finally block has a value to call Destroy on
            // when an exception comes before the merge.
            MagickWandHandle psd = MagickWandHandle.Null;
            PixelWandHandle color = Wand.NewPixelWand();
            try {
                // Any value but 2 gives white; the color is used only for values 1 and 2.
                Wand.PixelSetColor(color, OptionTransparent == 2 ? "black" : "white");
                for (int i = 0; i < files.Length; i++) {
                    // Checked before each file, so a cancel takes effect at the next image; the
                    // return still runs the finally block.
                    if (backgroundWorker.CancellationPending) {
                        e.Cancel = true;
                        return;
                    }
                    backgroundWorker.ReportProgress(i, Path.GetFileName(files[i]));

                    // 1 枚を 1 レイヤーにする
                    MagickWandHandle image = Wand.NewMagickWand();
                    try {
                        if (!Wand.MagickReadImage(image, files[i])) {
                            // Both finally blocks run before it reaches RunWorkerCompleted as
                            // e.Error.
                            throw image.Exception;
                        }
                        Wand.MagickLabelImage(image, Path.GetFileName(files[i]));
                        if (OptionTransparent == 1 || OptionTransparent == 2) {
                            // Alpha 0.0 makes matching pixels fully transparent, fuzz 0.0 matches
                            // only the exact color, and false keeps the match from being inverted.
                            Wand.MagickTransparentPaintImage(image, color, 0.0, 0.0, false);
                        }
                        // PSD の色形式と深さはファイルに 1 つなので、パレットやグレーや 16 ビットの画像も
                        // 8 ビットの RGB（アルファ付き）にそろえる
                        Wand.MagickSetImageType(image, ImageType.TrueColorMatteType);
                        Wand.MagickSetImageDepth(image, 8);
                        Wand.MagickAddImage(layers, image);
                    } finally {
                        image.Destroy();
                    }
                }

                // PSD は統合画像を先頭に、続けてレイヤーを持つ
                Wand.MagickSetFirstIterator(layers);
                // The flattened image is written first; the layers are appended behind it next.
                psd = Wand.MagickMergeImageLayers(layers, ImageLayerMethod.FlattenLayer);
                // 統合画像が無彩色でも PSD 全体をグレースケールで書かせない
                Wand.MagickSetImageProperty(psd, "colorspace:auto-grayscale", "false");
                Wand.MagickAddImage(psd, layers);
                string workFile = Path.Combine(workDir, "stacker.psd");
                // true asks for one file holding every image, which a layered PSD needs.
                if (!Wand.MagickWriteImages(psd, workFile, true)) {
                    throw psd.Exception;
                }
                // A cancel requested while the file was written is still honoured here, before the
                // destination is replaced.
                if (backgroundWorker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }
                if (File.Exists(DestinationFile)) {
                    // File.Move throws if the target exists, so an existing destination is deleted
                    // first.
                    File.Delete(DestinationFile);
                }
                File.Move(workFile, DestinationFile);
            } finally {
                color.Destroy();
                psd.Destroy();
                layers.Destroy();
                // The recursive delete clears whatever a cancel or failure left behind; after a
                // successful move the folder is already empty.
                Directory.Delete(workDir, true);
            }
        }

        /// <summary>
        /// 進み具合を表示する
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progressBar.Value = e.ProgressPercentage;
            // Counting from one, index 2 of 10 files shows "3 / 10  c.png".
            lblProgress.Text = string.Format("{0} / {1}  {2}", e.ProgressPercentage + 1, progressBar.Maximum, e.UserState);
        }

        /// <summary>
        /// 処理が終わった時の処理
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) {
                // Setting DialogResult closes the modal dialog; FormClosing lets it through
                // because the worker is no longer busy.
                this.DialogResult = DialogResult.Cancel;
            } else if (e.Error != null) {
                MessageBox.Show(e.Error.Message,
                                FormMain.ERROR_TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
            } else {
                // Success leaves the dialog open at full progress; OK, whose DialogResult is OK,
                // closes it.
                progressBar.Value = progressBar.Maximum;
                lblProgress.Text = "完了しました";
                btnOK.Enabled = true;
                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// [キャンセル] ボタンを押した時の処理
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            // 処理中なら止め、止まったところで閉じる
            if (backgroundWorker.IsBusy) {
                // The dialog closes later, when RunWorkerCompleted sets DialogResult; disabling
                // the button stops repeated requests.
                lblProgress.Text = "キャンセルしています...";
                btnCancel.Enabled = false;
                backgroundWorker.CancelAsync();
            } else {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// 処理中に閉じられた時はキャンセルして、止まるまで待つ
        /// </summary>
        private void FormProgress_FormClosing(object sender, FormClosingEventArgs e) {
            if (backgroundWorker.IsBusy) {
                backgroundWorker.CancelAsync();
                // Refusing the close keeps the form alive until the worker stops; a cancelled or
                // failed run then sets DialogResult, which closes it.
                e.Cancel = true;
            }
        }
    }
}
