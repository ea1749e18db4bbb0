using System.Windows.Forms;

namespace LORRONO.Client
{
    /// <summary>
    /// Shown by Program.Main for three seconds before MainForm.
    /// </summary>
    public partial class FrmSplahScreen : Form
    {
        public FrmSplahScreen()
        {
            InitializeComponent();
        }
    }
}
