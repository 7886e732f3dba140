using System;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using System.Drawing.Drawing2D;

namespace PrireNor.PM.UI.Shapes
{
    public class ShapeUtil
    {
        public static void DrawRoundedRectangle(GraphicsPath path,
                                                  int x, int y,
                                                  int width, int height,
                                                  float roundPercentage)
        {
            // the roundPercentage value must be between 0.0 and 1.0
            if (roundPercentage < 0f || roundPercentage > 1.0f)
            {
                throw new ArgumentOutOfRangeException("roundPercentage",
                                                      "The round percentage value must be between 0.0 and 1.0");
            }

            // The corner size is the average of the two sides times the percentage, truncated. For
            // 100 x 60 at 0.25, this gives 80 * 0.25 = 20. Integer division drops half a pixel
            // before the multiply.
            int cornerSize = (int)(((width + height) / 2) * roundPercentage);

            DrawRoundedRectangle(path, x, y, width, height, cornerSize);
        }

        public static void DrawRoundedRectangle(GraphicsPath path,
                                                int x, int y,
                                                int width, int height,
                                                int cornerSize)
        {
            // the graphics path must be specified
            if (path == null)
            {
                throw new ArgumentException("The path to draw the rounded rectangle is required", "path");
            }

            // ¿a cuanto equivale roundPercentage%?
            // La idea del cornerSize es tomar ese porcentaje, para obtener como resultado un
            // circulo con diámetro cornerSize y ese círculo inscrito en la esquina
            // cornerSize debe ir entre 0 y la mitad de la menor dimensión del rectángulo

            if (cornerSize < 0 || 2 * cornerSize > width || 2 * cornerSize > height)
            {
                // Because the arcs take 2*cornerSize, only corner sizes up to half the smaller
                // side keep the arcs from overlapping.
                throw new ArgumentOutOfRangeException("cornerSize", "The round percentage value must be between 0.0 and 1.0");
            }

            // Algoritmo del rectángulo
            path.AddLine(x + cornerSize, y, x + width - cornerSize, y); // Linea arriba
            // Each corner arc uses a 2*cornerSize bounding square, so cornerSize acts as the
            // radius. The arcs begin at 270 degrees (top) and step 90 degrees clockwise around the
            // shape.
            path.AddArc(x + width - 2 * cornerSize, y, 2 * cornerSize, 2 * cornerSize, 270, 90); // Esquina superior derecha
            path.AddLine(x + width, y + cornerSize, x + width, y + height - cornerSize); // Linea derecha
            path.AddArc(x + width - 2 * cornerSize, y + height - 2 * cornerSize, 2 * cornerSize, 2 * cornerSize, 0, 90);// Esquina inferior derecha
            path.AddLine(x + width - cornerSize, y + height, x + cornerSize, y + height); // Linea abajo
            path.AddArc(x, y + height - 2 * cornerSize, 2 * cornerSize, 2 * cornerSize, 90, 90); // Esquina inferior izquierda
            path.AddLine(x, y + height - cornerSize, x, y + cornerSize); // Linea izquierda
            path.AddArc(x, y, 2 * cornerSize, 2 * cornerSize, 180, 90); // Esquina superior izquierda
            path.CloseFigure();
        }
    }
}
