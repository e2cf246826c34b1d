/*
 * A Sunny.UI form base carrying a menu form and an account name.
 */
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWithCallBack : UIForm
    {
        public Form FrmMenu { get; set; }
        public string Account { get; set; }
    }
}
