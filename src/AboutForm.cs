using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PrireNor.PM.UI
{
    /// <summary>
    /// The about box: the product's name, version, description and copyright, read from the
    /// program's assembly, and an OK button.
    /// </summary>
    public class AboutForm : Form
    {
        #region Constructor

        /// <summary>
        /// Creates the about box.
        /// </summary>
        public AboutForm()
        {
            Assembly assembly = typeof(AboutForm).Assembly;
            string product = attribute<AssemblyProductAttribute>(assembly, a => a.Product);
            string version = assembly.GetName().Version.ToString();

            this.Text = "About " + product;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 170);

            Label lblProduct = new Label();
            lblProduct.Name = "lblProduct";
            lblProduct.Text = product;
            // Twelve-point bold in the form's own font family; the label is 24 pixels tall, higher
            // than the others, to fit the larger text.
            lblProduct.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            lblProduct.Bounds = new Rectangle(16, 16, 328, 24);

            Label lblVersion = new Label();
            lblVersion.Name = "lblVersion";
            lblVersion.Text = string.Format("Version {0}", version);
            lblVersion.Bounds = new Rectangle(16, 48, 328, 20);

            Label lblDescription = new Label();
            lblDescription.Name = "lblDescription";
            lblDescription.Text = attribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
            lblDescription.Bounds = new Rectangle(16, 72, 328, 20);

            Label lblCopyright = new Label();
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Text = attribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright);
            lblCopyright.Bounds = new Rectangle(16, 96, 328, 20);

            Button btnOk = new Button();
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            // Its right edge, 268 + 76 = 344, lines up with the labels' right edge, 16 + 328,
            // leaving a 16-pixel margin.
            btnOk.Bounds = new Rectangle(268, 132, 76, 26);

            this.Controls.AddRange(new Control[] { lblProduct, lblVersion, lblDescription, lblCopyright, btnOk });
            this.AcceptButton = btnOk;
            // Escape also closes with DialogResult.OK, because the accept and cancel buttons are
            // the same.
            this.CancelButton = btnOk;
        }

        #endregion

        #region Methods

        private static string attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            T found = (T)Attribute.GetCustomAttribute(assembly, typeof(T));
            // A missing attribute gives an empty label rather than an exception.
            return found != null ? value(found) : string.Empty;
        }

        #endregion
    }
}
