/*
 * Lets tests act on the UI while a modal dialog or message box blocks the test code, by running
 * steps from a Windows Forms timer whose ticks the modal message loop processes. Drive polls a
 * step, CloseOtherForm builds a step that closes the first other visible form, and Find looks
 * controls up by name.
 */
using System;
using System.Windows.Forms;

namespace Stacker.Tests
{
    /// <summary>
    /// モーダルダイアログの表示中に、タイマーで画面操作を進める
    /// </summary>
    internal static class ModalDriver
    {
        /// <summary>
        /// step が true を返すまで、一定間隔で呼び出す
        /// </summary>
        public static void Drive(Func<bool> step)
        {
            Timer timer = new Timer();
            // Every 100 ms; the timer keeps ticking until step returns true and is disposed only
            // then.
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                if (step())
                {
                    timer.Stop();
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// owner 以外に開いているフォームを閉じ、そのタイトルを result に渡す
        /// </summary>
        public static void CloseOtherForm(Form owner, Action<string> result)
        {
            Drive(() =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Only visible forms count, so the owner or a hidden form is never closed.
                    if (form != owner && form.Visible)
                    {
                        result(form.Text);
                        form.Close();
                        return true;
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// コントロールを名前で探す
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested containers too; indexing fails when no control has the name.
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
