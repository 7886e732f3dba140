using System;
using System.Collections.Generic;
using System.IO;

using PdfSharp.Fonts;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Gives PDFsharp its fonts where Windows fonts are not at hand: every family is drawn with
    /// Liberation Sans (the same widths as Arial), or DejaVu Sans, read from /usr/share/fonts.
    /// </summary>
    public class LinuxFontResolver : IFontResolver
    {
        #region Constants

        private const string FontFolder = "/usr/share/fonts";
        private const string FacePrefix = "PrireNorSans";
        private static readonly string[][] FaceFiles =
        {
            new string[] { "LiberationSans-Regular.ttf", "DejaVuSans.ttf" },
            new string[] { "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf" },
            new string[] { "LiberationSans-Italic.ttf", "DejaVuSans-Oblique.ttf" },
            new string[] { "LiberationSans-BoldItalic.ttf", "DejaVuSans-BoldOblique.ttf" }
        };

        #endregion

        #region Instance Variables

        private readonly Dictionary<string, byte[]> faces = new Dictionary<string, byte[]>();

        #endregion

        #region IFontResolver Members

        /// <summary>
        /// Maps a family and style on one of the four faces (regular, bold, italic, bold italic).
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(FacePrefix + ((isBold ? 1 : 0) + (isItalic ? 2 : 0)));
        }

        /// <summary>
        /// Reads the font file of a face.
        /// </summary>
        public byte[] GetFont(string faceName)
        {
            lock (this.faces)
            {
                byte[] font;
                if (!this.faces.TryGetValue(faceName, out font))
                {
                    int index = int.Parse(faceName.Substring(FacePrefix.Length));
                    font = File.ReadAllBytes(find(FaceFiles[index]));
                    this.faces.Add(faceName, font);
                }
                return font;
            }
        }

        #endregion

        #region Private methods

        private static string find(string[] fileNames)
        {
            if (Directory.Exists(FontFolder))
            {
                foreach (string fileName in fileNames)
                {
                    string[] found = Directory.GetFiles(FontFolder, fileName, SearchOption.AllDirectories);
                    if (found.Length > 0)
                    {
                        return found[0];
                    }
                }
            }
            throw new FileNotFoundException(string.Format("No font for the PDF documentation ({0}) under {1}.", string.Join(", ", fileNames), FontFolder));
        }

        #endregion
    }
}
