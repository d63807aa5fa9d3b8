/*
 * Runs the main form against a fresh temporary source folder per test, with that path,
 * transparency option 2 and the collapsed layout saved to the settings before the form is built.
 * Open creates and shows the form and keeps it so TearDown can dispose it before the folder is
 * deleted. The tests check that saved settings appear on start, that option and expand changes are
 * stored at once, and that shortcut keys open dialogs, which ModalDriver closes while they block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Stacker.Properties;

namespace Stacker.Tests
{
    /// <summary>
    /// メイン画面の起動、設定の保存、拡張・縮小、ショートカットキー
    /// </summary>
    [TestFixture]
    public class FormMainTest
    {
        /// <summary>
        /// A unique name per test, so a saved path from one run never matches the folder of
        /// another.
        /// </summary>
        private string sourceDir;
        /// <summary>
        /// Set by Open and disposed in TearDown; TearDown checks it for null before disposing.
        /// </summary>
        private FormMain form;

        [SetUp]
        public void SetUp()
        {
            sourceDir = Path.Combine(Path.GetTempPath(), "formmaintest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sourceDir);
            Settings.Default.SrcDir = sourceDir;
            Settings.Default.OptTransparent = 2;
            Settings.Default.ExpandForm = false;
            Settings.Default.Save();
        }

        [TearDown]
        public void TearDown()
        {
            if (form != null)
                form.Dispose();
            // Recursive, because the folder may hold files when the test ends.
            Directory.Delete(sourceDir, true);
        }

        private FormMain Open()
        {
            form = new FormMain();
            form.Show();
            return form;
        }

        [Test]
        public void StartAppliesSavedSettingsAndDeletesGarbage()
        {
            // The form is expected to delete stacker_ folders in the temp directory on start, even
            // ones that still contain files, so one is made with a file inside.
            string garbage = Path.Combine(Path.GetTempPath(), "stacker_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(garbage);
            File.WriteAllText(Path.Combine(garbage, "left.psd"), "");

            Open();
            Assert.AreEqual(sourceDir, ModalDriver.Find<Label>(form, "lblSource").Text);
            Assert.AreEqual(sourceDir, form.SourceDir);
            Assert.IsTrue(ModalDriver.Find<RadioButton>(form, "radioOption2").Checked);
            Assert.AreEqual("▼", ModalDriver.Find<Button>(form, "btnExpand").Text);
            // 212 is the collapsed height; the expanded height checked elsewhere is 326.
            Assert.AreEqual(212, form.Height);
            Assert.IsFalse(Directory.Exists(garbage));
        }

        [Test]
        public void StartFallsBackToPicturesWhenSavedFolderIsGone()
        {
            // A path inside the fresh folder that was never created; option 7 matches none of the
            // three radio buttons, and expand is switched on.
            Settings.Default.SrcDir = Path.Combine(sourceDir, "gone");
            Settings.Default.OptTransparent = 7;
            Settings.Default.ExpandForm = true;
            Open();
            Assert.AreEqual(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), form.SourceDir);
            foreach (string name in new[] { "radioOption0", "radioOption1", "radioOption2" })
                Assert.IsFalse(ModalDriver.Find<RadioButton>(form, name).Checked);
            Assert.AreEqual("▲", ModalDriver.Find<Button>(form, "btnExpand").Text);
            Assert.AreEqual(326, form.Height);
        }

        [Test]
        public void TransparencyOptionIsSavedAtOnce()
        {
            Open();
            ModalDriver.Find<RadioButton>(form, "radioOption1").PerformClick();
            // Reload rereads the stored values, so the assert shows the click was saved and not
            // only changed in memory.
            Settings.Default.Reload();
            Assert.AreEqual(1, Settings.Default.OptTransparent);
        }

        [Test]
        public void ExpandButtonTogglesHeightAndSavesState()
        {
            Open();
            Button expand = ModalDriver.Find<Button>(form, "btnExpand");
            expand.PerformClick();
            Assert.AreEqual("▲", expand.Text);
            Assert.AreEqual(326, form.Height);
            Settings.Default.Reload();
            Assert.IsTrue(Settings.Default.ExpandForm);
            expand.PerformClick();
            Assert.AreEqual("▼", expand.Text);
            Assert.AreEqual(212, form.Height);
            Settings.Default.Reload();
            Assert.IsFalse(Settings.Default.ExpandForm);
        }

        [Test]
        public void ShortcutKeysReachTheirButtonsFromAnyControl()
        {
            Open();
            // Focus sits on a radio button to show the shortcut is handled at form level, whatever
            // control has focus.
            ModalDriver.Find<RadioButton>(form, "radioOption0").Focus();
            // ProcessCmdKey is protected, so it is called through reflection; its bool result
            // tells whether the key was handled.
            MethodInfo processCmdKey = typeof(FormMain).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);

            string opened = null;
            // Registered before the call because the opened dialog is modal and Invoke only
            // returns after the timer closes it.
            ModalDriver.CloseOtherForm(form, title => opened = title);
            Assert.IsTrue((bool)processCmdKey.Invoke(form, new object[] { new Message(), Keys.Control | Keys.S }));
            Assert.AreEqual("保存先の指定", opened);

            opened = null;
            ModalDriver.CloseOtherForm(form, title => opened = title);
            Assert.IsTrue((bool)processCmdKey.Invoke(form, new object[] { new Message(), Keys.Control | Keys.O }));
            Assert.IsNotNull(opened);
            // Closing the dialog opened by Ctrl+O without a choice leaves the source folder
            // unchanged.
            Assert.AreEqual(sourceDir, form.SourceDir);

            // A combination with no button is reported as not handled.
            Assert.IsFalse((bool)processCmdKey.Invoke(form, new object[] { new Message(), Keys.Control | Keys.X }));
        }
    }
}
