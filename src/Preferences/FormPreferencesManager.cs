/*
 * Exposes the user preferences stored in ApplicationInfo.PreferencesData as typed properties,
 * converting to and from the stored strings and flag. Reading Culture, Mode or Style also applies
 * the value: Culture sets the thread UI culture, Mode changes BpmnStencil, and Style recolors
 * Ribbon. Setting Mode or Style applies the value before storing it. The binding fields must be
 * assigned first for the stencil and ribbon to change, because a null field makes the apply step
 * return without effect.
 */
using System;
using DevComponents.DotNetBar;

using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;
using PrireNor.PM.UI.Controls.Stencil;
using System.Drawing;
using System.Globalization;
using System.Threading;
using PrireNor.PM.Resources.UI;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls.Common;


namespace PrireNor.PM.UI.Preferences
{
    /// <summary>
    /// Class encharged to manage the application user preferences
    /// </summary>
    public class FormPreferencesManager
    {
        #region "PreferencesData property implementation"

        /// <summary>
        /// Represents the selected color (it could be for schema or language)
        /// </summary>
    	public Color Color
    	{
    		// Falls back to Color.Blue when the stored text is "Blue" or "White", or cannot be
    		// converted; the catch swallows the conversion error so the getter does not throw.
    		get 
            {
                Color colorStyle = Color.Blue;

                try
                {
                    if (ApplicationInfo.PreferencesData.StyleColor != "Blue" &&
                        ApplicationInfo.PreferencesData.StyleColor != "White")
                    {
                        // The stored text is a signed ARGB integer written by the setter; for
                        // example, Color.Red is stored as "-65536" and read back through FromArgb.
                        colorStyle = Color.FromArgb(Convert.ToInt32(ApplicationInfo.PreferencesData.StyleColor));
                    }
                }
                catch
                {
                    // Exception controlled
                }

    		    return colorStyle;
    		}
    		set
    		{
    			// Set in instance settings
                ApplicationInfo.PreferencesData.StyleColor = value.ToArgb().ToString();
    		}
    	}

        /// <summary>
        /// Represents the culture selected
        /// </summary>
    	public String Culture
    	{
            // Besides returning the stored name, the getter switches the current thread's UI
            // culture to it, so reading the property changes resource lookup on this thread.
            get 
            {
                string culture = ApplicationInfo.PreferencesData.Language;
                CultureInfo ci = new CultureInfo(culture);

                Thread.CurrentThread.CurrentUICulture = ci;
                
                return culture;
            }
            // Shows the language-change notice before storing the name; the thread culture is not
            // touched here, only on the next read of the getter.
            set 
            {
                MessageBoxPrireNor.Show(null, Messages.ChangeLanguageCaption, Messages.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                ApplicationInfo.PreferencesData.Language = value;
            }
    	}

        /// <summary>
        /// Represents the selected mode (basic or advanced)
        /// </summary>
    	public ESupportedModes Mode
    	{
    		get
    		{
    			// Enum.Parse needs the stored text to be an ESupportedModes member name, which the
    			// setter writes through ToString.
    			ESupportedModes mode = (ESupportedModes)Enum.Parse(typeof(ESupportedModes), ApplicationInfo.PreferencesData.Mode);
    			
    			applyMode(mode);
    			
    			return mode;
    		}
    		set
    		{
    			applyMode(value);

    		    ApplicationInfo.PreferencesData.Mode = value.ToString();
    		}
    	}

        /// <summary>
        /// Represents the selected style for the application (normal, glass)
        /// </summary>
        public ESupportedStyles Style
        {
            get
            {
                ESupportedStyles style = (ESupportedStyles)Enum.Parse(typeof(ESupportedStyles), ApplicationInfo.PreferencesData.StyleSchema);

                Color color = this.Color;

                applyStyle(style, color);

                return style;
            }
            set
            {
                // The ribbon is recolored before the name is stored; for Custom, the tint comes
                // from the Color currently stored.
                applyStyle(value, this.Color);
                ApplicationInfo.PreferencesData.StyleSchema = value.ToString();
            }
        }

        /// <summary>
        /// Represents the selected view mode for connected objects in the diagram
        /// </summary>
        public ViewMode ShowModeAuto
        {
            get
            {
                // The stored flag maps true to Diagram and false to ElementsList, and the setter
                // uses the same mapping.
                ViewMode viewMode = ApplicationInfo.PreferencesData.ShowModeAuto ? ViewMode.Diagram : ViewMode.ElementsList;
                return viewMode;
            }
            set
            {
                ApplicationInfo.PreferencesData.ShowModeAuto = value == ViewMode.Diagram ? true : false;
            }
        }

        #endregion

        #region Local variables for binding controls

        /// <summary>
        /// Targets of applyMode and applyStyle; while they are null, the properties still read and
        /// write the store but change nothing on screen.
        /// </summary>
        internal BpmnStencil BpmnStencil;

        internal RibbonControl Ribbon;

    	internal CheckBoxItem ckBrowse;
        #endregion

        /// <summary>
        /// Changes the stencil mode appropiately
        /// </summary>
        /// <param name="eMode">Mode to change the stencil</param>
        private void applyMode(ESupportedModes eMode)
        {
            if (BpmnStencil == null)
            {
                //do nothing
                return;
            }

            // Values other than Basic and Advanced leave the stencil unchanged.
            switch(eMode)
            {
                case ESupportedModes.Basic:
                    BpmnStencil.SetBasicMode();
                    break;
                case ESupportedModes.Advanced:
                    BpmnStencil.SetAdvancedMode();
                    break;
            }
        }

        /// <summary>
        /// Applies the changes of visual style
        /// </summary>
        /// <param name="eStyle"></param>
        private void applyStyle(ESupportedStyles eStyle, Color color)
        {
            if (Ribbon == null)
            {
                //do nothing
                return;
            }

            switch(eStyle)
            {
                case ESupportedStyles.Blue:
                    Ribbon.Office2007ColorTable = eOffice2007ColorScheme.Blue;
                    break;
                case ESupportedStyles.Dark:
                    Ribbon.Office2007ColorTable = eOffice2007ColorScheme.Black;
                    break;
                case ESupportedStyles.Silver  :
                    Ribbon.Office2007ColorTable = eOffice2007ColorScheme.Silver;
                    break;
                case ESupportedStyles.VistaGlass:
                    Ribbon.Office2007ColorTable = eOffice2007ColorScheme.VistaGlass;  
                    break;

                // The form holding the ribbon is hidden while the Black scheme is tinted with the
                // given color, then shown again.
                case ESupportedStyles.Custom:
                    Control parentControl = (Control) Ribbon;
                    parentControl.FindForm().Visible = false;
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(parentControl, eOffice2007ColorScheme.Black, color);
                    parentControl.FindForm().Visible = true;
                    break;
            }


         }

    }
}
