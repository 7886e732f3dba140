/*
 * The splash form is expected among the open forms right after start, and gone once the host has
 * pumped for 5500 with no click.
 */
using System.Linq;
using System.Windows.Forms;
using PrireNor.PM.UI;
using Xunit;

namespace PrireNor.Tests.Window
{
    [Collection("Preferences")]
    public class SplashTests
    {
        [Fact]
        public void TheSplashShowsAtTheStartAndClosesItself()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is Splash);
                host.Pump(5500);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Splash);
            }
        }
    }
}
