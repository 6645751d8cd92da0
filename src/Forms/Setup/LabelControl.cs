/*
 * User control holding one label; Label_Value reads and writes that label's text.
 */
namespace MaskFit.Forms.Setup {
    using System.Windows.Forms;

    public partial class LabelControl : UserControl {

        public string Label_Value {
            get { return this.label1.Text; }
            set { this.label1.Text = value; }
        }

        public LabelControl() {
            InitializeComponent();
        }
    }
}
