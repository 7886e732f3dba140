/*
 * Publishes the TwoDiagrams project through the HTML, SharePoint and wiki wizards and checks the
 * written files. Each test fills in its wizard in the Wizard callback. The SharePoint and wiki
 * tests point the wizard at a ServerStandIn process that stores received files under the project
 * folder, so the assertions read that folder directly. The SharePoint test also expects the server
 * and library to be saved in PreferencesData, but not the password. The last test expects a
 * refused login to appear in a message box and no page to be written.
 */
using System.IO;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.UI.Controls.Property.Wizards;
using PrireNor.PM.UI.Controls.Property.Wizards.Html;
using PrireNor.PM.UI.Controls.Property.Wizards.SharePoint;
using PrireNor.PM.UI.Controls.Property.Wizards.Wiki;
using Xunit;

namespace PrireNor.Tests.Publishing
{
    /// <summary>
    /// Publishing a project of two diagrams from the ribbon: as a web site, to SharePoint and to a
    /// wiki (the stand-ins of stubs/).
    /// </summary>
    [Collection("Preferences")]
    public class WebPublishingTests
    {
        [Fact]
        public void HtmlSiteHasAnIndexAndAPagePerDiagram()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            {
                string site = Path.Combine(project.Folder, "site");
                // The site folder is not created by the test, so the export is expected to create
                // it.
                project.Wizard = wizard => ((FrmHtmlWizard)wizard).ExportPath = site;

                project.Host.Click("btnExportHTML");

                Assert.Contains("diagram2.html", File.ReadAllText(Path.Combine(site, "index.html")));
                Assert.Contains("Ship goods", File.ReadAllText(Path.Combine(site, "diagram2.html")));
                // Pictures are numbered like the pages, so diagram1.png belongs to the first
                // diagram.
                Assert.True(File.Exists(Path.Combine(site, "diagram1.png")));
            }
        }

        [Fact]
        public void SharePointGetsEveryPageAndPictureAndKeepsAllButThePassword()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            using (ServerStandIn server = new ServerStandIn("SharePointServer/sharepoint_server.py", project.Folder))
            {
                project.Wizard = wizard =>
                {
                    FrmSharePointWizard sharePoint = (FrmSharePointWizard)wizard;
                    sharePoint.Server = server.Address;
                    sharePoint.User = "ana";
                    sharePoint.Password = "secret";
                    sharePoint.DocumentLibrary = "Processes";
                };

                project.Host.Click("btnExportSharepoint");

                string library = Path.Combine(project.Folder, "Processes");
                // The file name is passed as the assertion message, so a failure names the missing
                // upload.
                foreach (string file in new[] { "index.html", "diagram1.html", "diagram2.html", "diagram1.png", "diagram2.png" })
                {
                    Assert.True(File.Exists(Path.Combine(library, file)), file);
                }
                // PreferencesData is read as static state, which is why these tests belong to the
                // Preferences collection and are not run in parallel with the others that touch
                // it.
                Assert.Equal(server.Address, PreferencesData.SharePointServer);
                Assert.Equal("Processes", PreferencesData.SharePointDocLibrary);
                // The settings file is read as raw text, so the password must appear nowhere in
                // it.
                Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(project.Host.SettingsPath, "preferences.xml")));
            }
        }

        [Fact]
        public void WikiGetsAPagePerDiagramWithItsPicture()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            using (ServerStandIn server = new ServerStandIn("WikiServer/wiki_server.py", project.Folder))
            {
                project.Wizard = wizard =>
                {
                    FrmWikiWizard wiki = (FrmWikiWizard)wizard;
                    wiki.Server = server.Address;
                    wiki.User = "ana";
                    wiki.Password = "secret";
                };

                project.Host.Click("btnExportWiki");

                // Each wiki page is named after its diagram and carries the task name as a section
                // heading.
                Assert.Contains("== Check order ==", File.ReadAllText(Path.Combine(project.Folder, "Diagram 1.wiki")));
                // [[File:...]] is the wiki markup that embeds the uploaded picture in the page.
                Assert.Contains("[[File:Diagram 2.png]]", File.ReadAllText(Path.Combine(project.Folder, "Diagram 2.wiki")));
                Assert.True(File.Exists(Path.Combine(project.Folder, "Diagram 2.png")));
            }
        }

        [Fact]
        public void AWrongPasswordIsReportedToTheUser()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            using (ServerStandIn server = new ServerStandIn("WikiServer/wiki_server.py", project.Folder))
            {
                project.Wizard = wizard =>
                {
                    // Casting to the ServerWizard base is enough here because only the server,
                    // user and password are set.
                    ServerWizard wiki = (ServerWizard)wizard;
                    wiki.Server = server.Address;
                    wiki.User = "ana";
                    wiki.Password = "wrong";
                };

                project.Host.Click("btnExportWiki");

                Assert.Contains(project.Messages, text => text.Contains("password is wrong"));
                // No page file means the export stopped at the login failure instead of going on.
                Assert.False(File.Exists(Path.Combine(project.Folder, "Diagram 1.wiki")));
            }
        }
    }
}
