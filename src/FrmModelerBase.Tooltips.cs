/*
 * Switches the modeler between edit mode and a borderless, maximized presentation mode, and turns
 * the plain tooltips of ribbon items into super tooltips whose title carries the item text and its
 * first shortcut. It also routes toolbar clicks to executeToolBarCommand by item name, and mirrors
 * the selection of the two font-colour pickers into each other. The flag _bFullScreenMode decides
 * which way PresentationMode toggles. The fields winState, brdStyle and zoom supply what is
 * restored on leaving presentation mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.Util;
using PrireNor.PM.UI.Preferences;
using DevComponents.DotNetBar;

namespace PrireNor.PM.UI
{
	public partial class FrmModelerBase : Office2007RibbonForm
	{
		/// <summary>
		/// Put the modeler in full screen mode
		/// </summary>
		private void PresentationMode()
		{
			// Layout stays suspended while the window state, border and toolbars change, so the
			// form reflows once at ResumeLayout.
			this.SuspendLayout();

			if (!_bFullScreenMode)
			{
				// Entering presentation mode calls Save(this) before maximizing; on exit, the
				// window state, border style and zoom are restored from the fields winState,
				// brdStyle and zoom.
				Save(this);

				this.WindowState = FormWindowState.Maximized;
				this.FormBorderStyle = FormBorderStyle.None;

				ShowHideToolBar(false);

				this.OnChangeModeAllDiagrams(Modes.Presentation, FormPreferences.ShowModeAuto);
				this.btnPresentation.Tooltip = "Presentation Mode";

				_bFullScreenMode = true;

				WinApi.SetWinFullScreen(this.Handle);
				this.OnZoomAllCharts("Fit");
			}
			else
			{
				this.btnPresentation.Tooltip = "Edition Mode";
				_bFullScreenMode = false;

				ShowHideToolBar(true);

				this.WindowState = this.winState;
				this.FormBorderStyle = this.brdStyle;
				
				this.OnChangeModeAllDiagrams(Modes.Edit, FormPreferences.ShowModeAuto);
				this.OnZoomAllCharts(this.zoom);
				// Undo history is emptied each time the modeler returns to edit mode.
				this.HistoryManager.Clear();
			}
			this.ResumeLayout();

			// The charts are fitted again after ResumeLayout, so the fit uses the final
			// full-screen size rather than the size during the suspended layout.
			if (_bFullScreenMode) this.OnZoomAllCharts("Fit");
		}
		
		private void tooltipHelp_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
		{
			BaseItem item = e.Source as BaseItem;
			// Raises the tooltip by half the item's height.
			e.Location = new Point(e.Location.X, e.Location.Y - item.DisplayRectangle.Size.Height / 2);
		}

		/// <summary>
		/// Walks the item tree recursively: containers only recurse, and buttons and check boxes
		/// get a super tooltip and then recurse. Clearing item.Tooltip afterwards makes a later
		/// visit to the same item skip it.
		/// </summary>
		private void setToolTip(SubItemsCollection list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] is ItemContainer)
				{
					ItemContainer ic = list[i] as ItemContainer;
					SubItemsCollection child = ic.SubItems;
					if (child != null && child.Count > 0)
						setToolTip(child);
					if (list[i].SubItems.Count > 0)
						this.setToolTip(list[i].SubItems);
					continue;
				}

				if (list[i] is ButtonItem)
				{
					ButtonItem item = (ButtonItem)list[i];
					if (item.Tooltip != "")
					{
						String text = string.Empty;
						String shortKey = string.Empty;
						if (item.Shortcuts.Count > 0)
						{
							eShortcut sc = item.Shortcuts[0];
							shortKey = sc.ToString();
							// A plus sign goes before the last character, so a shortcut name such
							// as "CtrlS" becomes "Ctrl+S" and the title reads "Save (Ctrl+S)".
							shortKey = shortKey.Insert(shortKey.Length - 1, "+");
							text = String.Format("{0} ({1})", item.Text, shortKey); 
						}
						else
							text = item.Text;

						SuperTooltipInfo tooltip = new SuperTooltipInfo(text, "", item.Tooltip, null, null, eTooltipColor.Default, true, false, new Size(0, 0));
						this.tooltipHelp.SetSuperTooltip(item, tooltip);
						item.Tooltip = "";
					}
					if (list[i].SubItems.Count > 0)
						this.setToolTip(list[i].SubItems);
					continue;
				}

				if (list[i] is CheckBoxItem)
				{
					CheckBoxItem item = (CheckBoxItem)list[i];
					if (item.Tooltip != "")
					{
						SuperTooltipInfo tooltip = new SuperTooltipInfo(item.Text, string.Empty, item.Tooltip, null, null, eTooltipColor.Default, true, false, new Size(0, 0));
						this.tooltipHelp.SetSuperTooltip(item, tooltip);
						item.Tooltip = "";
					}
					if (list[i].SubItems.Count > 0)
						this.setToolTip(list[i].SubItems);
					continue;
				}
			}
		}

		private void setToolTipInfo(RibbonBar rbBar)
		{
			setToolTip(rbBar.Items);
		}

		private void setToolTipInfo(ButtonItem button)
		{
			if (button.Tooltip != "")
			{
				string text = string.Empty;
				string shortKey = string.Empty;
				if (button.Shortcuts.Count > 0)
				{
					eShortcut sc = button.Shortcuts[0];
					shortKey = sc.ToString();
					// Names starting with "F" skip the plus sign, so a shortcut such as "F5" stays
					// "F5" instead of becoming "F+5".
					if (!shortKey.StartsWith("F"))
					{
						shortKey = shortKey.Insert(shortKey.Length - 1, "+");
					}
					text = String.Format("{0} ({1})", button.Text, shortKey);
				}
				else
					text = button.Text;

				SuperTooltipInfo tooltip = new SuperTooltipInfo(text, string.Empty, button.Tooltip, null, null, eTooltipColor.Default, true, false, new Size(0, 0));
				this.tooltipHelp.SetSuperTooltip(button, tooltip);
				button.Tooltip = "";
			}
		}

		/// <summary>
		/// Doubles every ampersand so it shows literally instead of marking a mnemonic, e.g.
		/// "A&amp;B" becomes "A&amp;&amp;B".
		/// </summary>
		private string getString(string str)
		{
			string res = "";
			foreach (char c in str.ToCharArray())
			{
				res += c.ToString();
				if (c == '&')
					res += c.ToString();
			}
			return res;
		}

		private void onToolbarElementClick(object sender, EventArgs e)
		{
			BaseItem item = sender as BaseItem;
			// A click on a font or size combo whose list is open is ignored until the list closes.
			if ((item == this.cbFont2) && this.cbFont2.Expanded) return;
			if ((item == this.cbFont) && this.cbFont.Expanded) return;
			if ((item == this.cbFontSize) && this.cbFontSize.Expanded) return;
			if ((item == this.cbFontSize2) && this.cbFontSize2.Expanded) return;

			if (item == this.cpddFontColor2)
			{
				// The handler is detached while the other picker is set, so that assignment does
				// not raise SelectedColorChanged back into this method and loop between the two
				// pickers.
				this.cpddFontColor.SelectedColorChanged -= new EventHandler(this.onToolbarElementClick);
				this.cpddFontColor.SelectedColor = this.cpddFontColor2.SelectedColor;
				this.cpddFontColor.SelectedColorChanged += new EventHandler(this.onToolbarElementClick);
			}

			if (item == this.cpddFontColor)
			{
				this.cpddFontColor2.SelectedColorChanged -= new EventHandler(this.onToolbarElementClick);
				this.cpddFontColor2.SelectedColor = this.cpddFontColor.SelectedColor;
				this.cpddFontColor2.SelectedColorChanged += new EventHandler(this.onToolbarElementClick);
			}

			// Any BaseItem ends here; only non-item senders, such as a slider, reach the slider
			// branch below.
			if (item != null)
			{
				this.executeToolBarCommand(item.Name, sender);
				return;
			}

			if (sender is Controls.Property.Controls.SliderControl)
			{
				string buttonName = string.Empty;
				if (sender is Controls.Property.Controls.SliderControl)
					buttonName = ((Controls.Property.Controls.SliderControl)sender).Name;

				this.executeToolBarCommand(buttonName, sender);
			}
		}
	}
}
