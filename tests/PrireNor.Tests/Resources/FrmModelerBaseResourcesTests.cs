/*
 * Reads the main window's designer source from the src folder and collects, by regex, the field
 * name of every DotNetBar ButtonItem it creates. It then looks up each one's Text in the form's
 * embedded resources under the invariant culture.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

namespace PrireNor.Tests.Resources
{
    /// <summary>
    /// The main window's resources (FrmModelerBase.resx) give its ribbon buttons their texts.
    /// </summary>
    public class FrmModelerBaseResourcesTests
    {
        #region Tests

        /// <summary>
        /// Every ButtonItem the Designer creates finds a non-empty Text in the embedded form resources.
        /// </summary>
        [Fact]
        public void EveryRibbonButtonHasItsText()
        {
            string designer = File.ReadAllText(Path.Combine(SourceFolder(), "FrmModelerBase.Designer.cs"));
            // The pattern only matches creations written as this.name = new
            // DevComponents.DotNetBar.ButtonItem(), so buttons built any other way are not
            // checked.
            string[] buttons = Regex.Matches(designer, @"this\.(\w+) = new DevComponents\.DotNetBar\.ButtonItem\(\)")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            ResourceManager resources = new ResourceManager("PrireNor.PM.UI.FrmModelerBase",
                typeof(PrireNor.PM.Resources.UI.Messages).Assembly);

            // NotEmpty keeps the test from passing when the pattern matches nothing.
            Assert.NotEmpty(buttons);
            Assert.DoesNotContain(buttons, b => string.IsNullOrEmpty(resources.GetString(b + ".Text", CultureInfo.InvariantCulture)));
            Assert.Equal("Save", resources.GetString("btnSave.Text", CultureInfo.InvariantCulture));
        }

        #endregion

        #region Helpers

        private static string SourceFolder([CallerFilePath] string testFile = "")
        {
            // CallerFilePath holds this file's path at compile time, so going up three folders
            // from Resources reaches the repository root, then src.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "..", "src"));
        }

        #endregion
    }
}
