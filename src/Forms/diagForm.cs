using System.Windows.Forms;

namespace WELRIVAN.Forms
{
    /// <summary>
    /// Shows the two reference diagrams for reading a report.
    /// </summary>
    public partial class diagForm : Form
    {
        private repForm parentForm;

        public diagForm(repForm pForm)
        {
            parentForm = pForm;

            InitializeComponent();
        }
    }
}
