using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// Shared by the selection lists: reads an item's member and measures the message.
    /// </summary>
    internal static class ListItemText
    {
        /// <summary>
        /// The value of the named property of an item, or the item itself when no member is named.
        /// </summary>
        internal static object GetMember(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
                return item;

            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[member];
            if (property == null)
                throw new ArgumentException(string.Format("{0} has no property {1}", item.GetType().Name, member), "member");

            return property.GetValue(item);
        }

        /// <summary>
        /// The text shown for an item.
        /// </summary>
        internal static string GetText(object item, string member)
        {
            return Convert.ToString(GetMember(item, member));
        }

        /// <summary>
        /// The height a wrapped message needs at the given width (0 without a message).
        /// </summary>
        internal static int MessageHeight(string message, Font font, int width)
        {
            if (string.IsNullOrEmpty(message))
                return 0;

            Size size = TextRenderer.MeasureText(message, font, new Size(Math.Max(1, width), int.MaxValue),
                TextFormatFlags.WordBreak);
            return size.Height + 6;
        }
    }
}
