/*
 * A small window filled by one centred label, which shows an account and its lead total as
 * "account: total"; each SetLead call overwrites the text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    public class FrmMenu : Form
    {
        private readonly Label LblLead;

        public FrmMenu()
        {
            this.LblLead = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            this.Controls.Add(this.LblLead);
            this.ClientSize = new Size(240, 80);
            this.Text = "Obsalin";
        }

        public void SetLead(string account, string total)
        {
            this.LblLead.Text = account + ": " + total;
        }
    }
}
