using System;
using System.Windows.Forms;

namespace PrireNor.PM.UI
{
    public partial class Splash : Form
    {
        public Splash()
        {
            InitializeComponent();
        }

        private void Splash_Load(object sender, EventArgs e)
        {
            this.lblVersion.Text = string.Format("Ver {0}", "1.5.0.1");
            this.alphaFormTransformer1.TransformForm();
        }

        /// <summary>
        /// Fires after the 5000 ms interval set in the designer; stopping first keeps it from
        /// ticking again while the form closes.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Stop();
            // Under Mono a form does not close while a modal dialog (the registration prompt at
            // the first start) runs; hidden, the top-most splash no longer covers that dialog.
            this.Hide();
            this.Close();
        }
    }
}
