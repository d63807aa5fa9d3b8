/*
 * ボタンにショートカットキーを割り当てる拡張プロバイダー。デザイナーが SetShortcutKeys で
 * ボタンとキーを登録し、フォームの ProcessCmdKey が PerformClickByKeys に押されたキーを渡す。
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stacker {
    /// <summary>
    /// ショートカットキーでボタンをクリックさせるコンポーネント
    /// </summary>
    [ProvideProperty("ShortcutKeys", typeof(Button))]
    public class ShortcutKeyHelper : Component, IExtenderProvider {
        /// <summary>
        /// ボタンごとのショートカットキー
        /// </summary>
        private Dictionary<Button, Keys> shortcutKeys = new Dictionary<Button, Keys>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">フォームのコンテナー</param>
        public ShortcutKeyHelper(IContainer container) {
            // Joining the form's container means the form's Dispose also disposes this component.
            container.Add(this);
        }

        /// <summary>
        /// ボタンだけを拡張する
        /// </summary>
        public bool CanExtend(object extendee) {
            // Only buttons get the ShortcutKeys property in the designer's property grid.
            return extendee is Button;
        }

        /// <summary>
        /// ボタンのショートカットキーを返します。
        /// </summary>
        [DefaultValue(Keys.None)]
        public Keys GetShortcutKeys(Button button) {
            Keys keys;
            // An unregistered button reports Keys.None, equal to the DefaultValue, so the designer
            // writes no setter call for it.
            return shortcutKeys.TryGetValue(button, out keys) ? keys : Keys.None;
        }

        /// <summary>
        /// ボタンのショートカットキーを設定します。
        /// </summary>
        public void SetShortcutKeys(Button button, Keys keys) {
            // Assigning by index replaces a button's earlier key; Keys.None is stored as an entry,
            // not removed.
            shortcutKeys[button] = keys;
        }

        /// <summary>
        /// キーに割り当てたボタンをクリックさせる
        /// </summary>
        /// <param name="keys">押されたキー</param>
        /// <returns>クリックしたボタンがあれば true</returns>
        public bool PerformClickByKeys(Keys keys) {
            // The match is exact, modifiers included, so Ctrl+S and S differ; when several buttons
            // share a key, only the first one enumerated is clicked.
            foreach (KeyValuePair<Button, Keys> pair in shortcutKeys) {
                if (pair.Value == keys) {
                    pair.Key.PerformClick();
                    return true;
                }
            }
            return false;
        }
    }
}
