/*
 * Writes real image files into a per-test temporary folder with the wand bindings, points a
 * FormProgress at that folder, a destination PSD and a transparency option, runs it modally and
 * reads the PSD back image by image. RunToOK starts a timer that presses OK once it is enabled, so
 * ShowDialog returns after processing ends. The checks cover list order, layer labels and alpha,
 * colour conversion from mixed bit depths, an empty list, and an error path that must cancel
 * without touching the destination or leaving work folders.
 */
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
            // Inside the source folder, so TearDown removes it along with the images.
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
            // rgb holds six bytes, red, green and blue for each of the two pixels; the written
            // format follows the extension of name.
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
            // The [n] suffix picks one image of the PSD: 0 is the merged image, and 1 upward are
            // the layers.
            Assert.IsTrue(Wand.MagickReadImage(wand, string.Format("{0}[{1}]", file, index)));
            return wand;
        }

        // 処理が終わったら [OK] を押す
        private static void RunToOK(FormProgress dialog)
        {
            // Scheduled before ShowDialog, since ShowDialog blocks and the timer ticks on its
            // message loop; the step keeps polling while OK is disabled and stops once it has
            // clicked.
            ModalDriver.Drive(() =>
            {
                Button ok = ModalDriver.Find<Button>(dialog, "btnOK");
                if (ok.Enabled)
                    ok.PerformClick();
                return ok.Enabled;
            });
            Assert.AreEqual(DialogResult.OK, dialog.ShowDialog());
            dialog.Dispose();
        }

        [Test]
        public void StacksFolderIntoLayeredPsd()
        {
            // b.png is white then red, and A.bmp is black then white.
            WriteImage("b.png", 255, 255, 255, 255, 0, 0);
            WriteImage("A.bmp", 0, 0, 0, 255, 255, 255);
            File.WriteAllText(Path.Combine(sourceDir, "notes.txt"), "not an image");
            FormProgress dialog = CreateDialog(1);
            // Only the two images are listed, by name, so A.bmp comes first although written
            // second, and the text file is left out.
            CollectionAssert.AreEqual(new[] { "A.bmp", "b.png" }, Array.ConvertAll(dialog.CreateImageFileList(), Path.GetFileName));

            RunToOK(dialog);

            // Index 3 must fail, so the PSD holds exactly the merged image and two layers.
            MagickWandHandle missing = ReadPsdImage(destination, 3);
            StringAssert.Contains("InvalidImageIndex", missing.Exception.Message);
            missing.Destroy();
            MagickWandHandle composite = ReadPsdImage(destination, 0);
            Assert.IsNull(Wand.MagickGetImageProperty(composite, "label"));
            composite.Destroy();
            MagickWandHandle first = ReadPsdImage(destination, 1);
            Assert.AreEqual("A.bmp", Wand.MagickGetImageProperty(first, "label"));
            // With option 1 white pixels turn transparent: in A.bmp black keeps alpha 255 and
            // white drops to 0, and in b.png white is 0 and red 255.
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
        public void MixedImagesKeepTheirColours()
        {
            WriteImage("a.png", 255, 0, 0, 0, 0, 255);
            MagickWandHandle deep = Wand.NewMagickWand();
            // A 16-bit image; 1000 of 65535 scales to about 3.9 of 255 and is expected as 4 in the
            // PSD, beside full green as 255.
            Assert.IsTrue(Wand.MagickConstituteImage(deep, 2, 1, "RGB", StorageType.ShortPixel, new ushort[] { 0, 65535, 0, 1000, 1000, 1000 }));
            Assert.IsTrue(Wand.MagickWriteImages(deep, Path.Combine(sourceDir, "b.png"), true));
            deep.Destroy();
            WriteImage("c.png", 0, 0, 0, 255, 255, 255);
            RunToOK(CreateDialog(0));

            // ヘッダーの色モードは RGB (3)、統合画像は一番上のグレーの画像と同じ
            Assert.AreEqual(3, File.ReadAllBytes(destination)[25]);
            // Index 0 is the merged image, followed by layers a, b and c in name order.
            byte[][] expected = { new byte[] { 0, 0, 0, 255, 255, 255 }, new byte[] { 255, 0, 0, 0, 0, 255 }, new byte[] { 0, 255, 0, 4, 4, 4 }, new byte[] { 0, 0, 0, 255, 255, 255 } };
            byte[] rgb = new byte[6];
            for (int i = 0; i < expected.Length; i++)
            {
                MagickWandHandle image = ReadPsdImage(destination, i);
                Assert.IsTrue(Wand.MagickExportImagePixels(image, 0, 0, 2, 1, "RGB", StorageType.CharPixel, rgb));
                CollectionAssert.AreEqual(expected[i], rgb);
                image.Destroy();
            }
        }

        [Test]
        public void EmptyFolderGivesEmptyList()
        {
            File.WriteAllText(Path.Combine(sourceDir, "notes.txt"), "not an image");
            // A folder without image files gives an empty array, not null.
            Assert.IsEmpty(CreateDialog(0).CreateImageFileList());
        }

        [Test]
        public void UnreadableImageShowsErrorAndCancels()
        {
            // Not a real PNG, so reading it fails; the destination gets content first so the test
            // can see it is left alone.
            File.WriteAllText(Path.Combine(sourceDir, "broken.png"), "not an image");
            File.WriteAllText(destination, "kept");
            // Counted before the run, so only folders left by this dialog would change the
            // comparison.
            int workDirs = Directory.GetDirectories(Path.GetTempPath(), "stacker_*").Length;
            FormProgress dialog = CreateDialog(0);

            string title = null;
            // Closes the message box shown when reading fails and records its title.
            ModalDriver.CloseOtherForm(dialog, shown => title = shown);
            Assert.AreEqual(DialogResult.Cancel, dialog.ShowDialog());
            dialog.Dispose();
            Assert.AreEqual(FormMain.ERROR_TITLE, title);
            Assert.AreEqual("kept", File.ReadAllText(destination));
            Assert.AreEqual(workDirs, Directory.GetDirectories(Path.GetTempPath(), "stacker_*").Length);
        }
    }
}
