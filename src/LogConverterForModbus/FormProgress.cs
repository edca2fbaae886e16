/*
 * Holds the marquee progress window that FormMain shows while a conversion runs.
 */
using System.Windows.Forms;

namespace LogConverterForModbus
{
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }
    }
}
