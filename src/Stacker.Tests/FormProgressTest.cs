using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Welrodex.Magick.Q8;

namespace Stacker.Tests
{
    /// <summary>
    /// 処理中ダイアログがフォルダーの画像からレイヤー付き PSD を作る
    /// </summary>
    [TestFixture]
    public class FormProgressTest
    {
        private string sourceDir;
        private string destination;

        [SetUp]
        public void SetUp()
        {
            sourceDir = Path.Combine(Path.GetTempPath(), "formprogresstest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sourceDir);
            destination = Path.Combine(sourceDir, "out.psd");
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(sourceDir, true);
        }

        // 2x1 の画像を書く
        private void WriteImage(string name, params byte[] rgb)
        {
            MagickWandHandle wand = Wand.NewMagickWand();
            Assert.IsTrue(Wand.MagickConstituteImage(wand, 2, 1, "RGB", StorageType.CharPixel, rgb));
            Assert.IsTrue(Wand.MagickWriteImages(wand, Path.Combine(sourceDir, name), true));
            wand.Destroy();
        }

        private FormProgress CreateDialog(int option)
        {
            FormProgress dialog = new FormProgress();
            dialog.SourceDir = sourceDir;
            dialog.DestinationFile = destination;
            dialog.OptionTransparent = option;
            return dialog;
        }

        private static MagickWandHandle ReadPsdImage(string file, int index)
        {
            MagickWandHandle wand = Wand.NewMagickWand();
            Assert.IsTrue(Wand.MagickReadImage(wand, string.Format("{0}[{1}]", file, index)));
            return wand;
        }

        [Test]
        public void StacksFolderIntoLayeredPsd()
        {
            WriteImage("b.png", 255, 255, 255, 255, 0, 0);
            WriteImage("A.bmp", 0, 0, 0, 255, 255, 255);
            File.WriteAllText(Path.Combine(sourceDir, "notes.txt"), "not an image");
            FormProgress dialog = CreateDialog(1);
            CollectionAssert.AreEqual(new[] { "A.bmp", "b.png" }, Array.ConvertAll(dialog.CreateImageFileList(), Path.GetFileName));

            ModalDriver.Drive(() =>
            {
                Button ok = ModalDriver.Find<Button>(dialog, "btnOK");
                if (ok.Enabled)
                    ok.PerformClick();
                return ok.Enabled;
            });
            Assert.AreEqual(DialogResult.OK, dialog.ShowDialog());
            dialog.Dispose();

            MagickWandHandle missing = ReadPsdImage(destination, 3);
            StringAssert.Contains("InvalidImageIndex", missing.Exception.Message);
            missing.Destroy();
            MagickWandHandle composite = ReadPsdImage(destination, 0);
            Assert.IsNull(Wand.MagickGetImageProperty(composite, "label"));
            composite.Destroy();
            MagickWandHandle first = ReadPsdImage(destination, 1);
            Assert.AreEqual("A.bmp", Wand.MagickGetImageProperty(first, "label"));
            byte[] alpha = new byte[2];
            Assert.IsTrue(Wand.MagickExportImagePixels(first, 0, 0, 2, 1, "A", StorageType.CharPixel, alpha));
            CollectionAssert.AreEqual(new byte[] { 255, 0 }, alpha);
            first.Destroy();
            MagickWandHandle second = ReadPsdImage(destination, 2);
            Assert.AreEqual("b.png", Wand.MagickGetImageProperty(second, "label"));
            Assert.IsTrue(Wand.MagickExportImagePixels(second, 0, 0, 2, 1, "A", StorageType.CharPixel, alpha));
            CollectionAssert.AreEqual(new byte[] { 0, 255 }, alpha);
            second.Destroy();
        }

        [Test]
        public void EmptyFolderGivesEmptyList()
        {
            File.WriteAllText(Path.Combine(sourceDir, "notes.txt"), "not an image");
            Assert.IsEmpty(CreateDialog(0).CreateImageFileList());
        }

        [Test]
        public void UnreadableImageShowsErrorAndCancels()
        {
            File.WriteAllText(Path.Combine(sourceDir, "broken.png"), "not an image");
            File.WriteAllText(destination, "kept");
            int workDirs = Directory.GetDirectories(Path.GetTempPath(), "stacker_*").Length;
            FormProgress dialog = CreateDialog(0);

            string title = null;
            ModalDriver.CloseOtherForm(dialog, shown => title = shown);
            Assert.AreEqual(DialogResult.Cancel, dialog.ShowDialog());
            dialog.Dispose();
            Assert.AreEqual(FormMain.ERROR_TITLE, title);
            Assert.AreEqual("kept", File.ReadAllText(destination));
            Assert.AreEqual(workDirs, Directory.GetDirectories(Path.GetTempPath(), "stacker_*").Length);
        }
    }
}
