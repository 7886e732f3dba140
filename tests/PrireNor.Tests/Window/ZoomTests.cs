/*
 * Drives the zoom controls against the diagram's Zoom, which starts at 100 percent. Each button
 * step moves it by 10, the combo text applies when the combo is clicked, the slider changes it,
 * btnZoom11 returns to 100, and btnFit zooms in around a small shape.
 */
using Crainiate.ERM4;
using DevComponents.DotNetBar;
using PrireNor.PM.UI.Controls.Property.Controls;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class ZoomTests
    {
        [Fact]
        public void TheButtonsTheComboTheSliderOneHundredPercentAndFitZoomTheDiagram()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ComboBoxItem combo = host.Get<ComboBoxItem>("cbZoomTo");
                host.Click("btnZoomIn");
                Assert.Equal(110f, host.Diagram.Zoom);
                Assert.Equal("110%", combo.ControlText);
                host.Click("btnZoomOut");
                host.Click("btnZoomOut");
                Assert.Equal(90f, host.Diagram.Zoom);

                combo.ControlText = "150%";
                host.Click("cbZoomTo");
                Assert.Equal(150f, host.Diagram.Zoom);

                host.Get<SliderControl>("slider").Value = 300;
                host.Pump(100);
                // A slider value of 300 is expected to give 250, not 300.
                Assert.Equal(250f, host.Diagram.Zoom);

                host.Click("btnZoom11");
                Assert.Equal(100f, host.Diagram.Zoom);
                Assert.Equal("100%", combo.ControlText);

                Shape shape = new Shape();
                shape.Location = new System.Drawing.PointF(100, 100);
                shape.Size = new System.Drawing.SizeF(40, 30);
                host.Diagram.Shapes.Add("small", shape);
                host.Click("btnFit");
                // Fitting the single 40 by 30 shape is expected to zoom in past 100 percent.
                Assert.True(host.Diagram.Zoom > 100f);
            }
        }
    }
}
