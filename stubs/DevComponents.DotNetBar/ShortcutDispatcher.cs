// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Sends a pressed key to the first enabled, visible item that has it as shortcut: the selected ribbon tab first,
    /// then the quick access toolbar and caption row, the other tabs, and the bars of the form. While a text box has
    /// the focus only the keys in a manager's AutoDispatchShortcuts are taken from it.
    /// </summary>
    internal static class ShortcutDispatcher
    {
        private static readonly ConditionalWeakTable<Form, List<DotNetBarManager>> managers = new ConditionalWeakTable<Form, List<DotNetBarManager>>();

        internal static void Register(Form form, DotNetBarManager manager)
        {
            managers.GetOrCreateValue(form).Add(manager);
            if (!(form is Office2007RibbonForm))
            {
                form.KeyPreview = true;
                form.KeyDown += (s, e) =>
                {
                    if (Dispatch(form, e.KeyData))
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                    }
                };
            }
        }

        internal static bool Dispatch(Form form, Keys keyData)
        {
            eShortcut shortcut = (eShortcut)(int)keyData;
            if (shortcut == eShortcut.None || !Enum.IsDefined(typeof(eShortcut), shortcut)) return false;
            if (IsTextFocused(form))
            {
                List<DotNetBarManager> list;
                if (!managers.TryGetValue(form, out list) || !list.Any(m => m.AutoDispatchShortcuts.Contains(shortcut))) return false;
            }
            BaseItem target = RibbonControl.Flatten(Roots(form)).FirstOrDefault(i => i.HasShortcut(shortcut) && i.Enabled && i.Visible);
            if (target == null) return false;
            target.RaiseClick();
            return true;
        }

        private static bool IsTextFocused(Form form)
        {
            Control c = form.ActiveControl;
            while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null) c = ((ContainerControl)c).ActiveControl;
            return c is TextBoxBase || (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList);
        }

        private static IEnumerable<BaseItem> Roots(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                RibbonControl ribbon = c as RibbonControl;
                if (ribbon != null)
                {
                    RibbonTabItem selected = ribbon.SelectedTab;
                    IEnumerable<RibbonTabItem> tabs = ribbon.Items.OfType<RibbonTabItem>();
                    IEnumerable<RibbonTabItem> ordered = selected == null ? tabs : new[] { selected }.Concat(tabs.Where(t => t != selected));
                    bool first = true;
                    foreach (RibbonTabItem tab in ordered)
                    {
                        if (tab.Panel != null)
                        {
                            foreach (RibbonBar bar in tab.Panel.Controls.OfType<RibbonBar>().Reverse()) foreach (BaseItem item in bar.Items) yield return item;
                        }
                        if (first)
                        {
                            foreach (BaseItem item in ribbon.QuickToolbarItems) yield return item;
                            foreach (BaseItem item in ribbon.Items.Where(i => !(i is RibbonTabItem))) yield return item;
                            first = false;
                        }
                    }
                    continue;
                }
                Bar toolbar = c as Bar;
                if (toolbar != null)
                {
                    foreach (BaseItem item in toolbar.Items) yield return item;
                }
                RibbonBar ribbonBar = c as RibbonBar;
                if (ribbonBar != null)
                {
                    foreach (BaseItem item in ribbonBar.Items) yield return item;
                    continue;
                }
                foreach (BaseItem item in Roots(c)) yield return item;
            }
        }
    }
}
