// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;

namespace DevComponents.Editors
{
    /// <summary>An entry of a combo box; shows its Text.</summary>
    public class ComboItem
    {
        /// <summary>Text of the entry.</summary>
        public string Text { get; set; }

        /// <summary>The entry's text, as the combo box shows it.</summary>
        public override string ToString()
        {
            return this.Text ?? string.Empty;
        }
    }
}
