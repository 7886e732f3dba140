/*
 * Routes the ribbon, quick access toolbar, document tab strip, stencil and project explorer events
 * of the modeler form to protected virtual command hooks, which subclasses override. Most hooks
 * are empty here, and the few with bodies update FormPreferences, the ribbon check boxes or the
 * overview window. The form keeps activeDiagram and defaultNameFont as its view of the current
 * diagram, and OnDiagramShown and OnDiagramClosed update them. Tab dragging uses aTimer and the
 * static time flag: mouse down starts the timer, an Elapsed handler sets the flag, mouse move
 * shows the drag cursor only while the flag is set, and mouse up stops the timer and reports the
 * move.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Timers;

using Crainiate.ERM4;

using DevComponents.DotNetBar;

using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Preferences;
using PrireNor.PM.Routing;
using PrireNor.PM.Util;

using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.Interop;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.Visio;

using PrireNor.PM.UI.Controls;

using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Controls.Stencil;
using PrireNor.PM.UI.Controls.Validation;
using PrireNor.PM.UI.Controls.Overview;
using PrireNor.PM.Documentation.Generation;


namespace PrireNor.PM.UI
{
    /// <summary>
    /// Base form used to subscribe events of child forms
    /// </summary>      
    public partial class FrmModelerBase : Office2007RibbonForm
    {

        #region event handlers

        private void onMainRibbonAfterQatDialogChangesApplied(object sender, EventArgs e)
        {
            // Puts the fixed quick access toolbar icons back after the user has edited the toolbar
            // in its dialog.
            SetQATFixedIcons();
        }

        private void onNewDocumentTabMouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button adds a diagram, so a right click on the new-document tab does
            // nothing.
            if (e.Button == MouseButtons.Left)
            {
                OnAddDiagram();
            }
        }

        private void onOpenExamples(object sender, EventArgs e)
        {
            // The Tag of the clicked button holds the example, and its string form is passed on as
            // the file to open.
            ButtonItem bi = (ButtonItem)sender;
            this.OnOpenExample(bi.Tag.ToString());
        }
        
        private void onProjectExplorerDiagramDoubleClick(object sender, DiagramEventArgs e)
        {
            // A double click that doesn't resolve to a diagram is ignored.
            if (e != null && e.Diagram != null)
            {
                OnShowDiagram(e.Diagram);
            }
        }

        private void onStartButtonItemExpandChange(object sender, EventArgs e)
        {
            ButtonItem startButton = sender as ButtonItem;
            if (startButton != null)
            {
                // The popup is moved only as the menu opens, so it is anchored at the recent
                // documents container's location.
                if (startButton.Expanded)
                {
                    startButton.PopupLocation = icRecentDocuments.DisplayRectangle.Location;
                }
            }
        }

        private void onStencilItemMouseDown(object sender, StencilItemEventArgs e)
        {
            // Starting a stencil drag hands the item's element descriptor to the drag hook.
            this.OnBeginElementDrag(e.ItemType);
        }

        private void onTabControlDocumentsSelectedTabChanging(object sender, TabStripTabChangingEventArgs e)
        {
            // The new-document tab can't become the selected tab while other tabs exist. The
            // change is cancelled and the tab before the last is selected instead, so with 4 tabs
            // the selection goes to index 2. With only one tab the change goes through.
            if (e.NewTab == this.tiNewDocumentTab &&
                tcDocuments.Tabs.Count > 1)
            {
                e.Cancel = true;
                tcDocuments.SelectedTabIndex = tcDocuments.Tabs.Count - 2;
            }
        }

        private void onTabStripDocumentsDoubleClick(object sender, EventArgs e)
        {
            if (_bFullScreenMode)
            {
                return;
            }

            // Hit testing works in tab strip coordinates, so the pointer is converted to the tab
            // control's client space and then shifted by the strip's location.
            Point p = this.tcDocuments.PointToClient(Control.MousePosition);
            Point stripLocation = this.tcDocuments.TabStrip.Location;

            // Clicks on the rightmost 30 pixels of the strip are ignored.
            if (p.X - stripLocation.X < tcDocuments.TabStrip.Width - 30)
            {
                TabItem tabItem = tcDocuments.TabStrip.HitTest(p.X - stripLocation.X, p.Y - stripLocation.Y);
                if (tabItem != null)
                {
                    Rectangle tabDisplayRectangle = tabItem.DisplayRectangle;
                    // Only a tab whose right edge lies inside the strip, so that it is fully
                    // shown, reacts to the double click.
                    if ((tabDisplayRectangle.X + tabItem.DisplayRectangle.Width) < tcDocuments.TabStrip.Width)
                    {
                        this.OnDocumentTabDoubleClicked(tabItem);
                    }
                }
            }
        }

        private void onTabStripMouseMove(object sender, MouseEventArgs e)
        {
            // Any move without the left button held falls through to reset the cursor and the time
            // flag.
            if (e.Button == MouseButtons.Left)
            {
                Point p = this.tcDocuments.PointToClient(Control.MousePosition);
                Point stripLocation = this.tcDocuments.TabStrip.Location;

                if (p.X - stripLocation.X < tcDocuments.TabStrip.Width - 30)
                {
                    TabItem tabItem = TabControlDocuments.TabStrip.HitTest(p.X - stripLocation.X, p.Y - stripLocation.Y);

                    // Reordering is switched off over empty strip space and over the new-document
                    // tab, so that tab can't be dragged to a new place.
                    if (tabItem == null || tabItem == tcpNewDocument.TabItem)
                    {
                        this.tcDocuments.CanReorderTabs = false;
                    }
                    else
                    {
                        this.tcDocuments.CanReorderTabs = true;
                    }
                        

                    if (tabItem != null)
                    {

                        Rectangle tabDisplayRectangle = tabItem.DisplayRectangle;

                        // The drag cursor is shown only once the time flag is set and the tab is
                        // fully inside the strip. The early return keeps the flag set for the rest
                        // of the drag.
                        if ((tabDisplayRectangle.X + tabItem.DisplayRectangle.Width) < tcDocuments.TabStrip.Width && time)
                        {
                            Cursor cursor = new Cursor(PrireNor.PM.Resources.UI.Images.dragModel.Handle);
                            this.tcDocuments.TabStrip.Cursor = cursor;                           
                            return;
                        }
                    }
                }
            }
            // In every other case the arrow cursor comes back and the flag is cleared, so the hold
            // has to be timed again before the drag cursor returns.
            this.tcDocuments.TabStrip.Cursor = Cursors.Arrow;
            time = false;
        }


        private static void onTimedEvent(object source, ElapsedEventArgs e)
        {
            // Static, so it takes no instance state. It only marks that the button has been held
            // long enough for the next mouse move to count as a drag.
            time = true;           
        }        

        private void onTabStripMouseDown(object sender, MouseEventArgs e)
        {
            // Starts the hold timer whose elapsed event sets the time flag.
            aTimer.Start();
        }

        private void onTabStripTabUp(object sender, EventArgs e)
        {
            // Stopping the timer first keeps a late elapsed event from re-arming the flag after
            // release.
            aTimer.Stop();

            Point p = this.tcDocuments.PointToClient(Control.MousePosition);
            Point stripLocation = this.tcDocuments.TabStrip.Location;

            if (p.X - stripLocation.X < tcDocuments.TabStrip.Width - 30)
            {
                TabItem tabItem = TabControlDocuments.TabStrip.HitTest(p.X - stripLocation.X, p.Y - stripLocation.Y);

                // OnDiagramMoved runs unless the button is released over the new-document tab. It
                // still runs when no tab is under the pointer, as long as the pointer isn't in the
                // strip's last 30 pixels.
                if (tabItem != this.tcpNewDocument.TabItem)
                {

                    OnDiagramMoved();


                }
            }    
        }
       

        #endregion

        #region callbacks

        private void cbFont2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The font combo changes the default name font only when no element is selected in the
            // active diagram. It keeps the value in defaultNameFont so that diagrams shown later
            // get it too.
            if (this.activeDiagram != null && this.activeDiagram.SelectedElements().Count == 0)
            {
                this.defaultNameFont = this.cbFont2.ControlText;
                this.activeDiagram.DefaultNameFont = this.defaultNameFont;
            }
        }

        private void cbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rule as cbFont2: the choice becomes the diagram default only when the selection
            // is empty.
            if (this.activeDiagram != null && this.activeDiagram.SelectedElements().Count == 0)
            {
                this.defaultNameFont = this.cbFont.ControlText;
                this.activeDiagram.DefaultNameFont = this.defaultNameFont;
            }
        }
         
        private void ckBrowse_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {                      
            // Checked maps to Snap and unchecked maps to Smart. The value is stored in the
            // preferences whether or not it is applied now.
            FormPreferences.ShowModeAuto = ckBrowse.Checked ? ViewMode.Snap : ViewMode.Smart;
            
            // The new view is pushed to all diagrams only while btnLock is checked.
            if (btnLock.Checked)
                OnChangeModeAllDiagrams(Modes.StandardView, FormPreferences.ShowModeAuto);

            // Copies the state to the twin check box on the other ribbon so both show the same
            // value.
            ckBrowse1.Checked = ckBrowse.Checked;
        }

        private void ckBrowse1_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {            
            // Mirror of ckBrowse_CheckedChanged for the second ribbon's check box.
            FormPreferences.ShowModeAuto = ckBrowse1.Checked ? ViewMode.Snap : ViewMode.Smart;

            if (btnLock.Checked)
                OnChangeModeAllDiagrams(Modes.StandardView, FormPreferences.ShowModeAuto);
            
            ckBrowse.Checked = ckBrowse1.Checked;
        }

        #endregion

        #region command handlers

        protected virtual void OnAddDiagram()
        {

        }

        protected virtual void OnAddProcess()
        {

        }

        protected virtual void OnAlignShapes(EAlignType alignType)
        {

        }

        protected virtual void OnAlignToGridChange(bool alignToGrid)
        {

        }

        protected virtual void OnBeginElementDrag(GraphicalElementDescriptor elementType)
        {

        }

        protected virtual void OnPrireNorSuite()
        {


        }

        protected virtual void OnChangeFont(Formatting format, FormattingAttribute attribute)
        {

        }

        protected virtual void OnChangeColor(Color color)
        {
            

        }

        protected virtual void OnChangeColorBlackWhite(bool active)
        {


        }

        protected virtual void OnChangeMode(Modes mode, ViewMode view)
        {
            
            // In the base form, both the single-diagram and all-diagram mode hooks only call
            // showMode.
            showMode(mode, view);
        }

        protected virtual void OnChangeModeAllDiagrams(Modes mode, ViewMode view)
        {
            showMode(mode, view);
        }


        protected virtual void OnCheckForUpdates()
        {

        }

        protected virtual void OnClearFormatting()
        {

        }

        protected virtual void OnCreateProject()
        {

        }

        protected virtual void OnDiagramShown(DiagramFlowChart diagram)
        {
            // A null diagram skips syncing the ribbon but still clears activeDiagram and the
            // overview below.
            if (diagram != null)
            {
                
                // Each setting has a check box on two ribbons, and both are set so they agree.
                // Grid, align and smart align come from the diagram, while black and white comes
                // from the application preferences.
                this.chkShowGrid.Checked = diagram.DrawGrid;
                this.chkShowGrid2.Checked = diagram.DrawGrid;

                this.chkAlignToGrid.Checked = diagram.AlignGrid;
                this.chkAlignToGrid2.Checked = diagram.AlignGrid;

                this.chkBlackWhite.Checked = ApplicationInfo.PreferencesData.BlackAndWhite;
                this.chkBlackWhite2.Checked = ApplicationInfo.PreferencesData.BlackAndWhite;

                this.chkSmartAlign.Checked = diagram.UseSmartAlign;
                this.chkSmartAlign2.Checked = diagram.UseSmartAlign;

                this.SetZoomText(diagram.Zoom);
                this.SetZoomBar(diagram.Zoom);
            }

            this.activeDiagram = diagram;

            if (this.activeDiagram != null)
            {
                // When no default font has been chosen yet, an empty or null value falls back to
                // "Segoe UI".
                this.activeDiagram.DefaultNameFont = string.IsNullOrEmpty(defaultNameFont) ? "Segoe UI" : defaultNameFont;
            }

            // Updates the overview diagram
            FrmOverview overview = FrmOverview.Instance;
            // Keeps the overview window's diagram in step with the shown one, including null.
            overview.Diagram = this.activeDiagram;

        }

        protected virtual void OnDiagramClosed(DiagramFlowChart diagram)
        {
            // Only closing the active diagram clears the reference. Closing a background diagram
            // leaves it as it was.
            if (this.activeDiagram == diagram)
            {
                this.activeDiagram = null;
            }
        }

        protected virtual void OnDiagramMoved()
        {

        }

        protected virtual void OnDoCommand(string command)
        {

        }

        protected virtual void OnDocumentTabDoubleClicked(TabItem documentTab)
        {

        }

        protected virtual void OnEasyBPMN()
        {

        }

        protected virtual void OnEditParticipants()
        {

        }

        protected virtual void OnExecuteProcess()
        {

        }

        protected virtual void OnExportCustomProperties()
        {

        }

        protected virtual void OnExportToHtml()
        {

        }

        protected virtual void OnExportToImage()
        {

        }

        protected virtual void OnExportToVisio()
        {

        }

        protected virtual void OnExportToSharepoint()
        {

        }

        protected virtual void OnExportToWiki()
        {

        }

        protected virtual void OnExportToXpdl()
        {

        }

        protected virtual void OnFeedback()
        {

        }

        protected virtual void OnFind(bool find)
        {

        }

        protected virtual void OnGenerateAllDocumentation(DocumentationGenerationType format)
        {

        }

        protected virtual void OnGenerateDocumentation(DocumentationGenerationType format)
        {

        }

        protected virtual void OnGenerateQuickDocumentation(DocumentationGenerationType format)
        {

        }

        protected virtual void OnGoToProcess(BaseElementEventArgs e)
        {

        }

        protected virtual void OnImportCustomProperties()
        {

        }

        protected virtual void OnImportFromXpdl()
        {

        }

        protected virtual void OnImportFromVisio()
        {

        }

        protected virtual void OnOnlineLearning()
        {

        }

        protected virtual void OnOpenExample(string file)
        {

        }

        protected virtual void OnOpenProject()
        {

        }

        protected virtual void OnOpenRecentProject(string recentProject)
        {

        }

        protected virtual void OnPageSetup()
        {

        }

        protected virtual void OnPrint()
        {

        }

        protected virtual void OnPrintPreview()
        {

        }

        protected virtual void OnQuickPrint()
        {

        }

        protected virtual void OnRedo()
        {

        }

        protected virtual void OnRegister()
        {

        }

        protected virtual void OnReleaseNotes()
        {

        }

        protected virtual void OnRestoreColor()
        {

        }
       
        protected virtual void OnSaveProject()
        {

        }

        protected virtual void OnSaveProjectAs()
        {

        }

        protected virtual void OnSeeADemo()
        {

        }

        protected virtual void OnSendByMail(SendOptions sendOptions)
        {

        }

        protected virtual void OnSetLanguage(string language)
        {
            // Stores the culture in the preferences before the interface is redrawn in that
            // language.
            this.FormPreferences.Culture = language;
            this.showLanguage(language);
        }

        protected virtual void OnSetMode(ESupportedModes mode)
        {
            // Stores the mode before the stencil is rebuilt for it.
            this.FormPreferences.Mode = mode;
            this.showStencilMode(mode);
        }

        protected virtual void OnSetStyle(ESupportedStyles style, Color color)
        {
            // Both colour and style are stored, but only the style is passed on for display.
            this.FormPreferences.Color = color;
            this.FormPreferences.Style = style;
            this.showSytle(style);
        }


        protected virtual void OnShowAboutForm()
        {
            AboutForm frmAbout = new AboutForm();
            // Shown modally, so the main form waits until the About box is closed.
            frmAbout.ShowDialog();
        }

        protected virtual void OnShowAttachmentsReport()
        {

        }

        protected virtual void OnShowCountingElementsReport()
        {

        }

        protected virtual void OnShowDiagram(PrireNor.PM.BPMN.BusinessProcessDiagram diagram)
        {

        }

        protected virtual void OnShowGridChange(bool showGrid)
        {

        }

        protected virtual void OnShowValidationMessage(PrireNor.PM.UI.Controls.Validation.Message message)
        {

        }

        protected virtual void OnShowOverview()
        {
            FrmOverview overview = FrmOverview.Instance;
            // The overview's diagram is refreshed on every call, even when the window is already
            // visible.
            overview.Diagram = this.activeDiagram;

            if (!overview.Visible)
            {
                
                overview.StartPosition = FormStartPosition.Manual;
                // Places the window near the form's bottom right corner. With a 1200 by 800 form
                // and a 300 by 200 overview it opens at 876, 528. Position and owner are set only
                // when the window is hidden.
                overview.Location = new Point(this.Width - overview.Width - 24, this.Height - overview.Height - 72);
                overview.Owner = this;
                overview.Show(this);
               
            }
        }

        protected virtual void OnShowWelcomeScreen()
        {

        }

        protected virtual void OnSmartAlignChange(bool smartAlign)
        {

        }

        protected virtual void OnSupport()
        {

        }

        protected virtual void OnTellAFriend()
        {

        }

        protected virtual void OnTemplates()
        {

        }

        protected virtual void OnUndo()
        {

        }

        protected virtual void OnValidateDiagram()
        {

        }

        protected virtual void OnValidateAll()
        {

        }

        protected virtual void OnZoom(bool zoomIn)
        {

        }

        protected virtual void OnZoom(string sZoom)
        {

        }

       
        protected virtual void OnZoomAllCharts(string sZoom)
        {

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose and not from
            // the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
