// Stand-in for Sunny.UI (a themed Windows Forms control library): a plain form with its success dialog, and two string helpers.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form
    {
        /// <summary>
        /// This stub ignores showMask and opens the dialog modeless with Show, unlike Sunny.UI,
        /// which shows a modal message dialog.
        /// </summary>
        public void ShowSuccessDialog(string message, bool showMask)
        {
            var dialog = new Form { Text = this.Text, ClientSize = new Size(320, 100), StartPosition = FormStartPosition.CenterParent };
            dialog.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            dialog.Show(this);
        }
    }

    public static class StringExtensions
    {
        public static string SplitFirst(this string text, string separator, bool ignoreEmpty)
        {
            return Pieces(text, separator, ignoreEmpty).FirstOrDefault() ?? "";
        }

        public static string SplitLast(this string text, string separator, bool ignoreEmpty)
        {
            return Pieces(text, separator, ignoreEmpty).LastOrDefault() ?? "";
        }

        private static string[] Pieces(string text, string separator, bool ignoreEmpty)
        {
            return text.Split(new[] { separator }, ignoreEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
        }
    }
}
