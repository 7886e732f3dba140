using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Registration
{
    /// <summary>
    /// Takes the registered mail and the activation code sent to it; a link opens the registration
    /// portal, in the user's language, to get a code.
    /// </summary>
    public class CodeRegister : UserControl
    {
        #region Constants

        private const string RegisterUrl = "http://www.registration-portal.example/modeler/registration/register2.aspx?";

        #endregion

        #region Instance Variables

        /// <summary>
        /// Opens the registration portal to get an activation code.
        /// </summary>
        public LinkLabel linkGetActivationCode;

        private readonly TextBox txtMail;
        private readonly TextBox txtCode;
        private string culture;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates empty mail and code fields.
        /// </summary>
        public CodeRegister()
        {
            Label lblMail = new Label();
            lblMail.Text = "E-mail:";
            lblMail.Location = new Point(0, 3);
            lblMail.AutoSize = true;

            this.txtMail = new TextBox();
            this.txtMail.Name = "txtMail";
            this.txtMail.Location = new Point(100, 0);
            this.txtMail.Size = new Size(240, 20);

            Label lblCode = new Label();
            lblCode.Text = "Activation code:";
            lblCode.Location = new Point(0, 33);
            lblCode.AutoSize = true;

            this.txtCode = new TextBox();
            this.txtCode.Name = "txtCode";
            this.txtCode.Location = new Point(100, 30);
            this.txtCode.Size = new Size(240, 20);

            this.linkGetActivationCode = new LinkLabel();
            this.linkGetActivationCode.Name = "linkGetActivationCode";
            this.linkGetActivationCode.Text = "Get an activation code";
            this.linkGetActivationCode.Location = new Point(100, 60);
            this.linkGetActivationCode.AutoSize = true;
            this.linkGetActivationCode.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
            {
                PrireNor.PM.Util.OS.OpenUrl(RegisterUrl + "lang=" + (this.culture == "es" ? "es-CO" : "en-US"));
            };

            this.Controls.AddRange(new Control[] { lblMail, this.txtMail, lblCode, this.txtCode, this.linkGetActivationCode });
            this.Size = new Size(340, 80);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The user's language ("es", "en", ...); the portal opens in Spanish for "es", else in English.
        /// </summary>
        public string Culture
        {
            get { return this.culture; }
            set { this.culture = value; }
        }

        /// <summary>
        /// The registered e-mail address.
        /// </summary>
        public string Mail
        {
            get { return this.txtMail.Text; }
            set { this.txtMail.Text = value; }
        }

        #endregion
    }
}
