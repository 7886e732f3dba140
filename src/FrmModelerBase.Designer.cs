using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Validation;
using PrireNor.PM.UI.Controls.Stencil;
using PrireNor.PM.Interop;
using PrireNor.PM.Resources;


namespace PrireNor.PM.UI
{
    /// <summary>
    /// This partial class modifies gui interface in designer mode
    /// </summary>
    public partial class FrmModelerBase : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Winform Designed GUI code, it is very long and complex in design")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevComponents.DotNetBar.RibbonPanel panHome;
            DevComponents.DotNetBar.RibbonPanel panFormat;
            DevComponents.DotNetBar.RibbonPanel panView;
            DevComponents.DotNetBar.RibbonPanel panExportImport;
            DevComponents.DotNetBar.RibbonPanel panTools;
            DevComponents.DotNetBar.RibbonPanel panSupport;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmModelerBase));
            this.rbPrireNorSuite = new DevComponents.DotNetBar.RibbonBar();
            this.btnPrireNorSuite = new DevComponents.DotNetBar.ButtonItem();
            this.rbEditing = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer20 = new DevComponents.DotNetBar.ItemContainer();
            this.btnFind = new DevComponents.DotNetBar.ButtonItem();
            this.btnFind2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnReplace = new DevComponents.DotNetBar.ButtonItem();
            this.btnSelect = new DevComponents.DotNetBar.ButtonItem();
            this.btnSelectAll = new DevComponents.DotNetBar.ButtonItem();
            this.btnSelectAllButSwimlanes = new DevComponents.DotNetBar.ButtonItem();
            this.btnInvertSelection = new DevComponents.DotNetBar.ButtonItem();
            this.btnInvertSelectionButSwimlanes = new DevComponents.DotNetBar.ButtonItem();
            this.btnClear = new DevComponents.DotNetBar.ButtonItem();
            this.btnDelete = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearFormatting3 = new DevComponents.DotNetBar.ButtonItem();
            this.rbShowHide2 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer18 = new DevComponents.DotNetBar.ItemContainer();
            this.chkAlignToGrid2 = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkSmartAlign2 = new DevComponents.DotNetBar.CheckBoxItem();
            this.ckBrowse = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer19 = new DevComponents.DotNetBar.ItemContainer();
            this.chkShowGrid2 = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkBlackWhite2 = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbFormatting2 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.cbFont2 = new DevComponents.DotNetBar.ComboBoxItem();
            this.cbFontSize2 = new DevComponents.DotNetBar.ComboBoxItem();
            this.itemContainer12 = new DevComponents.DotNetBar.ItemContainer();
            this.btnIncreaseFontSize2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnDecreaseFontSize2 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer14 = new DevComponents.DotNetBar.ItemContainer();
            this.btnBold2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnItalic2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnUnderline2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnStrikethrough2 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer15 = new DevComponents.DotNetBar.ItemContainer();
            this.cpddFontColor2 = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.itemContainer16 = new DevComponents.DotNetBar.ItemContainer();
            this.btnColor2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRestoreColor2 = new DevComponents.DotNetBar.ButtonItem();
            this.cpddColor2 = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.itemContainer17 = new DevComponents.DotNetBar.ItemContainer();
            this.btnTextAlignment2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnTextAlignmentLeft2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnTextAlignmentCenter2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnTextAlignmentRight2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearFormatting2 = new DevComponents.DotNetBar.ButtonItem();
            this.rbModel = new DevComponents.DotNetBar.RibbonBar();
            this.btnExecute = new DevComponents.DotNetBar.ButtonItem();
            this.btnOnlineLearning = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer26 = new DevComponents.DotNetBar.ItemContainer();
            this.btnParticipants = new DevComponents.DotNetBar.ButtonItem();
            this.btnValidateDiagram = new DevComponents.DotNetBar.ButtonItem();
            this.btnValidateAll = new DevComponents.DotNetBar.ButtonItem();
            this.rbClipboard = new DevComponents.DotNetBar.RibbonBar();
            this.btnPaste = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.btnCut = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopy = new DevComponents.DotNetBar.ButtonItem();
            this.rbFormatting = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.cbFont = new DevComponents.DotNetBar.ComboBoxItem();
            this.cbFontSize = new DevComponents.DotNetBar.ComboBoxItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.btnIncreaseFontSize = new DevComponents.DotNetBar.ButtonItem();
            this.btnDecreaseFontSize = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
            this.btnBold = new DevComponents.DotNetBar.ButtonItem();
            this.btnItalic = new DevComponents.DotNetBar.ButtonItem();
            this.btnUnderline = new DevComponents.DotNetBar.ButtonItem();
            this.btnStrikethrough = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
            this.cpddFontColor = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
            this.btnColor = new DevComponents.DotNetBar.ButtonItem();
            this.btnRestoreColor = new DevComponents.DotNetBar.ButtonItem();
            this.cpddColor = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.itemContainer11 = new DevComponents.DotNetBar.ItemContainer();
            this.btnTextAlignment = new DevComponents.DotNetBar.ButtonItem();
            this.btnTextAlignmentLeft = new DevComponents.DotNetBar.ButtonItem();
            this.btnTextAlignmentCenter = new DevComponents.DotNetBar.ButtonItem();
            this.btnTextAlignmentRight = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearFormatting = new DevComponents.DotNetBar.ButtonItem();
            this.rbLayout = new DevComponents.DotNetBar.RibbonBar();
            this.btnAlign = new DevComponents.DotNetBar.ButtonItem();
            this.btnAlignTop = new DevComponents.DotNetBar.ButtonItem();
            this.btnAlignBottom = new DevComponents.DotNetBar.ButtonItem();
            this.btnAlignLeft = new DevComponents.DotNetBar.ButtonItem();
            this.btnAlignRight = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.btnAlignHorizontal = new DevComponents.DotNetBar.ButtonItem();
            this.btnAlignVertical = new DevComponents.DotNetBar.ButtonItem();
            this.rbShowHide = new DevComponents.DotNetBar.RibbonBar();
            this.icGrid = new DevComponents.DotNetBar.ItemContainer();
            this.chkAlignToGrid = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkSmartAlign = new DevComponents.DotNetBar.CheckBoxItem();
            this.ckBrowse1 = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.chkShowGrid = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkBlackWhite = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbZoom = new DevComponents.DotNetBar.RibbonBar();
            this.icZoomTo = new DevComponents.DotNetBar.ItemContainer();
            this.btnZoomIn = new DevComponents.DotNetBar.ButtonItem();
            this.btnZoomOut = new DevComponents.DotNetBar.ButtonItem();
            this.cbZoomTo = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.comboItem7 = new DevComponents.Editors.ComboItem();
            this.comboItem8 = new DevComponents.Editors.ComboItem();
            this.icZoomTo2 = new DevComponents.DotNetBar.ItemContainer();
            this.btnZoom11 = new DevComponents.DotNetBar.ButtonItem();
            this.btnFit = new DevComponents.DotNetBar.ButtonItem();
            this.btnPan = new DevComponents.DotNetBar.ButtonItem();
            this.rbLock = new DevComponents.DotNetBar.RibbonBar();
            this.btnLock = new DevComponents.DotNetBar.ButtonItem();
            this.rbPublish = new DevComponents.DotNetBar.RibbonBar();
            this.btnExportHTML = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportSharepoint = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportWiki = new DevComponents.DotNetBar.ButtonItem();
            this.rbImport = new DevComponents.DotNetBar.RibbonBar();
            this.btnImportVisio = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportXPDL = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportAttributes = new DevComponents.DotNetBar.ButtonItem();
            this.rbExport = new DevComponents.DotNetBar.RibbonBar();
            this.btnExportImage = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportWord = new DevComponents.DotNetBar.ButtonItem();
            this.btnAllDocWord = new DevComponents.DotNetBar.ButtonItem();
            this.btnQuickDocWord = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportPDF = new DevComponents.DotNetBar.ButtonItem();
            this.btnAllDocPdf = new DevComponents.DotNetBar.ButtonItem();
            this.btnQuickDocPdf = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportVisio = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportXPDL = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportAttributes = new DevComponents.DotNetBar.ButtonItem();
            this.rbTools = new DevComponents.DotNetBar.RibbonBar();
            this.btnAttachments = new DevComponents.DotNetBar.ButtonItem();
            this.btnElementCount = new DevComponents.DotNetBar.ButtonItem();
            this.rbSupport = new DevComponents.DotNetBar.RibbonBar();
            this.btnRegister = new DevComponents.DotNetBar.ButtonItem();
            this.btnSupport = new DevComponents.DotNetBar.ButtonItem();
            this.btnFeedback = new DevComponents.DotNetBar.ButtonItem();
            this.btnTellFriend = new DevComponents.DotNetBar.ButtonItem();
            this.btnDemo = new DevComponents.DotNetBar.ButtonItem();
            this.btnEasyBPMN = new DevComponents.DotNetBar.ButtonItem();
            this.btnProcessCentral = new DevComponents.DotNetBar.ButtonItem();
            this.btnReleaseNotes = new DevComponents.DotNetBar.ButtonItem();
            this.btnAbout = new DevComponents.DotNetBar.ButtonItem();
            this.mainRibbon = new DevComponents.DotNetBar.RibbonControl();
            this.rtiHome = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtiFormat = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtiView = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtiExportImport = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtiTools = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtiSupport = new DevComponents.DotNetBar.RibbonTabItem();
            this.btnStyleSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnBlueStyleSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnDarkStyleSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnSilverStyleSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnVistaGlassStyleSC = new DevComponents.DotNetBar.ButtonItem();
            this.cpdCustomStyleSC = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.btnModeSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnCoreModeSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnExtendedModeSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnEnglishLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnSpanishLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnDeutschLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnFrancaisLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnPortugueseLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnRussianLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnChineseLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnDutchLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnItalianoLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnJapaneseLanguageSC = new DevComponents.DotNetBar.ButtonItem();
            this.btnHelpSC = new DevComponents.DotNetBar.ButtonItem();
            this.startButton = new DevComponents.DotNetBar.Office2007StartButton();
            this.icStartContainer = new DevComponents.DotNetBar.ItemContainer();
            this.icStartMenuTop = new DevComponents.DotNetBar.ItemContainer();
            this.icStartButtons = new DevComponents.DotNetBar.ItemContainer();
            this.btnNewStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpenStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportStart = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer21 = new DevComponents.DotNetBar.ItemContainer();
            this.lblImportTitleStart = new DevComponents.DotNetBar.LabelItem();
            this.btnImportVisioStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportXPDLStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportAttributesStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveAsStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrintStart = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer22 = new DevComponents.DotNetBar.ItemContainer();
            this.lblPrintTitleStart = new DevComponents.DotNetBar.LabelItem();
            this.btnPrintStart2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnQuickPrintStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrintPreviewStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnSendbyMailStart = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer24 = new DevComponents.DotNetBar.ItemContainer();
            this.lblSendTitleStart = new DevComponents.DotNetBar.LabelItem();
            this.btnSendbyMailStart2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnSendImagesStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnSendXPDLStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportStart = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer23 = new DevComponents.DotNetBar.ItemContainer();
            this.lblExportTitleStart = new DevComponents.DotNetBar.LabelItem();
            this.btnExportImageStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportWordStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportPDFStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportVisioStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportXPDLStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportAttributesStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnPublishStart = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer27 = new DevComponents.DotNetBar.ItemContainer();
            this.lblPublishTitleStart = new DevComponents.DotNetBar.LabelItem();
            this.btnExportHTMLStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportSharepointStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportWikiStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnRegisterStart = new DevComponents.DotNetBar.ButtonItem();
            this.icRecentDocuments = new DevComponents.DotNetBar.ItemContainer();
            this.liRecentProjects = new DevComponents.DotNetBar.LabelItem();
            this.btnRecentProject1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject3 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject4 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject5 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject6 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject7 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject8 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject9 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRecentProject10 = new DevComponents.DotNetBar.ButtonItem();
            this.icStartMenuBottom = new DevComponents.DotNetBar.ItemContainer();
            this.btnExitStart = new DevComponents.DotNetBar.ButtonItem();
            this.btnNew = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnQuickPrint = new DevComponents.DotNetBar.ButtonItem();
            this.btnUndo = new DevComponents.DotNetBar.ButtonItem();
            this.btnRedo = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.barManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSiteBottom = new DevComponents.DotNetBar.DockSite();
            this.barValidations = new DevComponents.DotNetBar.Bar();
            this.pdcValidations = new DevComponents.DotNetBar.PanelDockContainer();
            this.diagramValidator = new PrireNor.PM.UI.Controls.Validation.DiagramValidator();
            this.dciValidations = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSiteDocuments = new DevComponents.DotNetBar.DockSite();
            this.barDocuments = new DevComponents.DotNetBar.Bar();
            this.tcDocuments = new DevComponents.DotNetBar.TabControl();
            this.tcpNewDocument = new DevComponents.DotNetBar.TabControlPanel();
            this.tiNewDocumentTab = new DevComponents.DotNetBar.TabItem(this.components);
            this.dockSiteLeft = new DevComponents.DotNetBar.DockSite();
            this.barStencil = new DevComponents.DotNetBar.Bar();
            this.panStencil = new DevComponents.DotNetBar.PanelDockContainer();
            this.bpmnStencil = new PrireNor.PM.UI.Controls.Stencil.BpmnStencil();
            this.dciStencil = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSiteRight = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.barStatus = new DevComponents.DotNetBar.Bar();
            this.slider = new PrireNor.PM.UI.Controls.Property.Controls.SliderControl();
            this.btnBack = new DevComponents.DotNetBar.ButtonItem();
            this.controlContainerItem3 = new DevComponents.DotNetBar.ControlContainerItem();
            this.itemContainer25 = new DevComponents.DotNetBar.ItemContainer();
            this.btnFit2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnPan2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnPresentation = new DevComponents.DotNetBar.ButtonItem();
            this.tooltipHelp = new DevComponents.DotNetBar.SuperTooltip();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
            this.comboItem9 = new DevComponents.Editors.ComboItem();
            this.comboItem10 = new DevComponents.Editors.ComboItem();
            this.comboItem11 = new DevComponents.Editors.ComboItem();
            this.comboItem12 = new DevComponents.Editors.ComboItem();
            this.comboItem13 = new DevComponents.Editors.ComboItem();
            this.comboItem14 = new DevComponents.Editors.ComboItem();
            this.comboItem15 = new DevComponents.Editors.ComboItem();
            this.comboItem16 = new DevComponents.Editors.ComboItem();
            this.comboItem17 = new DevComponents.Editors.ComboItem();
            this.comboItem18 = new DevComponents.Editors.ComboItem();
            this.comboItem19 = new DevComponents.Editors.ComboItem();
            this.comboItem20 = new DevComponents.Editors.ComboItem();
            this.comboItem21 = new DevComponents.Editors.ComboItem();
            this.comboItem22 = new DevComponents.Editors.ComboItem();
            this.comboItem23 = new DevComponents.Editors.ComboItem();
            this.comboItem24 = new DevComponents.Editors.ComboItem();
            panHome = new DevComponents.DotNetBar.RibbonPanel();
            panFormat = new DevComponents.DotNetBar.RibbonPanel();
            panView = new DevComponents.DotNetBar.RibbonPanel();
            panExportImport = new DevComponents.DotNetBar.RibbonPanel();
            panTools = new DevComponents.DotNetBar.RibbonPanel();
            panSupport = new DevComponents.DotNetBar.RibbonPanel();
            panHome.SuspendLayout();
            panFormat.SuspendLayout();
            panView.SuspendLayout();
            panExportImport.SuspendLayout();
            panTools.SuspendLayout();
            panSupport.SuspendLayout();
            this.mainRibbon.SuspendLayout();
            this.dockSiteBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barValidations)).BeginInit();
            this.barValidations.SuspendLayout();
            this.pdcValidations.SuspendLayout();
            this.dockSiteDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barDocuments)).BeginInit();
            this.barDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcDocuments)).BeginInit();
            this.tcDocuments.SuspendLayout();
            this.dockSiteLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barStencil)).BeginInit();
            this.barStencil.SuspendLayout();
            this.panStencil.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barStatus)).BeginInit();
            this.barStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // panHome
            // 
            panHome.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panHome.Controls.Add(this.rbPrireNorSuite);
            panHome.Controls.Add(this.rbEditing);
            panHome.Controls.Add(this.rbShowHide2);
            panHome.Controls.Add(this.rbFormatting2);
            panHome.Controls.Add(this.rbModel);
            panHome.Controls.Add(this.rbClipboard);
            resources.ApplyResources(panHome, "panHome");
            panHome.Name = "panHome";
            // 
            // rbPrireNorSuite
            // 
            this.rbPrireNorSuite.AutoOverflowEnabled = true;
            this.rbPrireNorSuite.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbPrireNorSuite, "rbPrireNorSuite");
            this.rbPrireNorSuite.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPrireNorSuite});
            this.rbPrireNorSuite.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbPrireNorSuite.Name = "rbPrireNorSuite";
            this.rbPrireNorSuite.ShowToolTips = false;
            this.rbPrireNorSuite.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnPrireNorSuite
            // 
            this.btnPrireNorSuite.Image = ((System.Drawing.Image)(resources.GetObject("btnPrireNorSuite.Image")));
            this.btnPrireNorSuite.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnPrireNorSuite.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnPrireNorSuite.ImageSmall")));
            this.btnPrireNorSuite.KeyTips = "BS";
            this.btnPrireNorSuite.Name = "btnPrireNorSuite";
            resources.ApplyResources(this.btnPrireNorSuite, "btnPrireNorSuite");
            this.btnPrireNorSuite.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbEditing
            // 
            this.rbEditing.AutoOverflowEnabled = true;
            this.rbEditing.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbEditing, "rbEditing");
            this.rbEditing.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer20});
            this.rbEditing.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbEditing.Name = "rbEditing";
            this.rbEditing.ShowToolTips = false;
            this.rbEditing.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // itemContainer20
            // 
            this.itemContainer20.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer20.Name = "itemContainer20";
            this.itemContainer20.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnFind,
            this.btnSelect,
            this.btnClear});
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnFind.CanCustomize = false;
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.ImagePaddingVertical = 4;
            this.btnFind.KeyTips = "FD";
            this.btnFind.Name = "btnFind";
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnFind2,
            this.btnReplace});
            this.btnFind.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnFind2
            // 
            this.btnFind2.Image = ((System.Drawing.Image)(resources.GetObject("btnFind2.Image")));
            this.btnFind2.Name = "btnFind2";
            resources.ApplyResources(this.btnFind2, "btnFind2");
            this.btnFind2.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlF);
            this.btnFind2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnReplace
            // 
            this.btnReplace.Image = ((System.Drawing.Image)(resources.GetObject("btnReplace.Image")));
            this.btnReplace.Name = "btnReplace";
            resources.ApplyResources(this.btnReplace, "btnReplace");
            this.btnReplace.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlH);
            this.btnReplace.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSelect
            // 
            this.btnSelect.AutoExpandOnClick = true;
            this.btnSelect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSelect.CanCustomize = false;
            this.btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.Image")));
            this.btnSelect.ImagePaddingVertical = 4;
            this.btnSelect.KeyTips = "SL";
            this.btnSelect.Name = "btnSelect";
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSelectAll,
            this.btnSelectAllButSwimlanes,
            this.btnInvertSelection,
            this.btnInvertSelectionButSwimlanes});
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.Image")));
            this.btnSelectAll.Name = "btnSelectAll";
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.btnSelectAll.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSelectAllButSwimlanes
            // 
            this.btnSelectAllButSwimlanes.Name = "btnSelectAllButSwimlanes";
            resources.ApplyResources(this.btnSelectAllButSwimlanes, "btnSelectAllButSwimlanes");
            this.btnSelectAllButSwimlanes.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnInvertSelection
            // 
            this.btnInvertSelection.Name = "btnInvertSelection";
            resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
            this.btnInvertSelection.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnInvertSelectionButSwimlanes
            // 
            this.btnInvertSelectionButSwimlanes.Name = "btnInvertSelectionButSwimlanes";
            resources.ApplyResources(this.btnInvertSelectionButSwimlanes, "btnInvertSelectionButSwimlanes");
            this.btnInvertSelectionButSwimlanes.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnClear
            // 
            this.btnClear.AutoExpandOnClick = true;
            this.btnClear.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnClear.CanCustomize = false;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImagePaddingVertical = 4;
            this.btnClear.KeyTips = "E";
            this.btnClear.Name = "btnClear";
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnDelete,
            this.btnClearFormatting3});
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Name = "btnDelete";
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.btnDelete.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnClearFormatting3
            // 
            this.btnClearFormatting3.Image = ((System.Drawing.Image)(resources.GetObject("btnClearFormatting3.Image")));
            this.btnClearFormatting3.Name = "btnClearFormatting3";
            resources.ApplyResources(this.btnClearFormatting3, "btnClearFormatting3");
            this.btnClearFormatting3.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbShowHide2
            // 
            this.rbShowHide2.AutoOverflowEnabled = true;
            this.rbShowHide2.CanCustomize = false;
            this.rbShowHide2.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbShowHide2, "rbShowHide2");
            this.rbShowHide2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer18,
            this.itemContainer19});
            this.rbShowHide2.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbShowHide2.Name = "rbShowHide2";
            this.rbShowHide2.ShowToolTips = false;
            this.rbShowHide2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // itemContainer18
            // 
            this.itemContainer18.CanCustomize = false;
            this.itemContainer18.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer18.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer18.Name = "itemContainer18";
            this.itemContainer18.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkAlignToGrid2,
            this.chkSmartAlign2,
            this.ckBrowse});
            // 
            // chkAlignToGrid2
            // 
            this.chkAlignToGrid2.CanCustomize = false;
            this.chkAlignToGrid2.KeyTips = "AG";
            this.chkAlignToGrid2.Name = "chkAlignToGrid2";
            resources.ApplyResources(this.chkAlignToGrid2, "chkAlignToGrid2");
            this.chkAlignToGrid2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // chkSmartAlign2
            // 
            this.chkSmartAlign2.CanCustomize = false;
            this.chkSmartAlign2.KeyTips = "SA";
            this.chkSmartAlign2.Name = "chkSmartAlign2";
            resources.ApplyResources(this.chkSmartAlign2, "chkSmartAlign2");
            this.chkSmartAlign2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // ckBrowse
            // 
            this.ckBrowse.CanCustomize = false;
            this.ckBrowse.KeyTips = "SG";
            this.ckBrowse.Name = "ckBrowse";
            resources.ApplyResources(this.ckBrowse, "ckBrowse");
            this.ckBrowse.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.ckBrowse_CheckedChanged);
            // 
            // itemContainer19
            // 
            this.itemContainer19.CanCustomize = false;
            this.itemContainer19.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer19.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer19.Name = "itemContainer19";
            this.itemContainer19.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkShowGrid2,
            this.chkBlackWhite2});
            // 
            // chkShowGrid2
            // 
            this.chkShowGrid2.CanCustomize = false;
            this.chkShowGrid2.KeyTips = "SG";
            this.chkShowGrid2.Name = "chkShowGrid2";
            resources.ApplyResources(this.chkShowGrid2, "chkShowGrid2");
            this.chkShowGrid2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // chkBlackWhite2
            // 
            this.chkBlackWhite2.CanCustomize = false;
            this.chkBlackWhite2.KeyTips = "BW";
            this.chkBlackWhite2.Name = "chkBlackWhite2";
            resources.ApplyResources(this.chkBlackWhite2, "chkBlackWhite2");
            this.chkBlackWhite2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbFormatting2
            // 
            this.rbFormatting2.AutoOverflowEnabled = true;
            this.rbFormatting2.CanCustomize = false;
            this.rbFormatting2.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbFormatting2, "rbFormatting2");
            this.rbFormatting2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7,
            this.itemContainer13});
            this.rbFormatting2.ItemSpacing = 5;
            this.rbFormatting2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbFormatting2.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbFormatting2.Name = "rbFormatting2";
            this.rbFormatting2.ShowToolTips = false;
            this.rbFormatting2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbFormatting2.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // itemContainer7
            // 
            this.itemContainer7.CanCustomize = false;
            this.itemContainer7.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer7.ItemSpacing = 4;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cbFont2,
            this.cbFontSize2,
            this.itemContainer12});
            // 
            // cbFont2
            // 
            this.cbFont2.CanCustomize = false;
            resources.ApplyResources(this.cbFont2, "cbFont2");
            this.cbFont2.ComboWidth = 148;
            this.cbFont2.DropDownHeight = 106;
            this.cbFont2.DropDownWidth = 242;
            this.cbFont2.FontCombo = true;
            this.cbFont2.ItemHeight = 16;
            this.cbFont2.KeyTips = "FF";
            this.cbFont2.Name = "cbFont2";
            this.cbFont2.PreventEnterBeep = true;
            this.cbFont2.SelectedIndexChanged += new System.EventHandler(this.cbFont2_SelectedIndexChanged);
            this.cbFont2.ExpandChange += new System.EventHandler(this.onToolbarElementClick);
            // 
            // cbFontSize2
            // 
            this.cbFontSize2.CanCustomize = false;
            resources.ApplyResources(this.cbFontSize2, "cbFontSize2");
            this.cbFontSize2.ComboWidth = 50;
            this.cbFontSize2.DropDownHeight = 106;
            this.cbFontSize2.ItemHeight = 17;
            this.cbFontSize2.KeyTips = "FS";
            this.cbFontSize2.Name = "cbFontSize2";
            this.cbFontSize2.ExpandChange += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer12
            // 
            this.itemContainer12.BeginGroup = true;
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnIncreaseFontSize2,
            this.btnDecreaseFontSize2});
            this.itemContainer12.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // btnIncreaseFontSize2
            // 
            this.btnIncreaseFontSize2.CanCustomize = false;
            this.btnIncreaseFontSize2.Image = ((System.Drawing.Image)(resources.GetObject("btnIncreaseFontSize2.Image")));
            this.btnIncreaseFontSize2.KeyTips = "FG";
            this.btnIncreaseFontSize2.Name = "btnIncreaseFontSize2";
            resources.ApplyResources(this.btnIncreaseFontSize2, "btnIncreaseFontSize2");
            this.btnIncreaseFontSize2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnDecreaseFontSize2
            // 
            this.btnDecreaseFontSize2.CanCustomize = false;
            this.btnDecreaseFontSize2.Image = ((System.Drawing.Image)(resources.GetObject("btnDecreaseFontSize2.Image")));
            this.btnDecreaseFontSize2.KeyTips = "FK";
            this.btnDecreaseFontSize2.Name = "btnDecreaseFontSize2";
            resources.ApplyResources(this.btnDecreaseFontSize2, "btnDecreaseFontSize2");
            this.btnDecreaseFontSize2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer13
            // 
            this.itemContainer13.CanCustomize = false;
            this.itemContainer13.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer13.ItemSpacing = 5;
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer14,
            this.itemContainer15,
            this.itemContainer16,
            this.itemContainer17});
            // 
            // itemContainer14
            // 
            this.itemContainer14.BeginGroup = true;
            this.itemContainer14.CanCustomize = false;
            this.itemContainer14.ItemSpacing = 2;
            this.itemContainer14.Name = "itemContainer14";
            this.itemContainer14.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnBold2,
            this.btnItalic2,
            this.btnUnderline2,
            this.btnStrikethrough2});
            // 
            // btnBold2
            // 
            this.btnBold2.CanCustomize = false;
            this.btnBold2.Image = ((System.Drawing.Image)(resources.GetObject("btnBold2.Image")));
            this.btnBold2.KeyTips = "1";
            this.btnBold2.Name = "btnBold2";
            this.btnBold2.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlB);
            resources.ApplyResources(this.btnBold2, "btnBold2");
            this.btnBold2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnItalic2
            // 
            this.btnItalic2.CanCustomize = false;
            this.btnItalic2.Image = ((System.Drawing.Image)(resources.GetObject("btnItalic2.Image")));
            this.btnItalic2.KeyTips = "2";
            this.btnItalic2.Name = "btnItalic2";
            this.btnItalic2.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlI);
            resources.ApplyResources(this.btnItalic2, "btnItalic2");
            this.btnItalic2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnUnderline2
            // 
            this.btnUnderline2.CanCustomize = false;
            this.btnUnderline2.Image = ((System.Drawing.Image)(resources.GetObject("btnUnderline2.Image")));
            this.btnUnderline2.KeyTips = "3";
            this.btnUnderline2.Name = "btnUnderline2";
            this.btnUnderline2.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlU);
            resources.ApplyResources(this.btnUnderline2, "btnUnderline2");
            this.btnUnderline2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnStrikethrough2
            // 
            this.btnStrikethrough2.CanCustomize = false;
            this.btnStrikethrough2.Image = ((System.Drawing.Image)(resources.GetObject("btnStrikethrough2.Image")));
            this.btnStrikethrough2.KeyTips = "4";
            this.btnStrikethrough2.Name = "btnStrikethrough2";
            resources.ApplyResources(this.btnStrikethrough2, "btnStrikethrough2");
            this.btnStrikethrough2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer15
            // 
            this.itemContainer15.BeginGroup = true;
            this.itemContainer15.CanCustomize = false;
            this.itemContainer15.ItemSpacing = 2;
            this.itemContainer15.Name = "itemContainer15";
            this.itemContainer15.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cpddFontColor2});
            // 
            // cpddFontColor2
            // 
            this.cpddFontColor2.CanCustomize = false;
            this.cpddFontColor2.Image = ((System.Drawing.Image)(resources.GetObject("cpddFontColor2.Image")));
            this.cpddFontColor2.KeyTips = "FC";
            this.cpddFontColor2.Name = "cpddFontColor2";
            this.cpddFontColor2.SelectedColorImageRectangle = new System.Drawing.Rectangle(0, 13, 16, 3);
            resources.ApplyResources(this.cpddFontColor2, "cpddFontColor2");
            this.cpddFontColor2.SelectedColorChanged += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer16
            // 
            this.itemContainer16.BeginGroup = true;
            this.itemContainer16.CanCustomize = false;
            this.itemContainer16.ItemSpacing = 2;
            this.itemContainer16.Name = "itemContainer16";
            this.itemContainer16.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnColor2});
            // 
            // btnColor2
            // 
            this.btnColor2.AutoExpandOnClick = true;
            this.btnColor2.CanCustomize = false;
            this.btnColor2.Image = ((System.Drawing.Image)(resources.GetObject("btnColor2.Image")));
            this.btnColor2.KeyTips = "IC";
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnRestoreColor2,
            this.cpddColor2});
            resources.ApplyResources(this.btnColor2, "btnColor2");
            // 
            // btnRestoreColor2
            // 
            this.btnRestoreColor2.CanCustomize = false;
            this.btnRestoreColor2.Name = "btnRestoreColor2";
            resources.ApplyResources(this.btnRestoreColor2, "btnRestoreColor2");
            this.btnRestoreColor2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // cpddColor2
            // 
            this.cpddColor2.CanCustomize = false;
            this.cpddColor2.Name = "cpddColor2";
            resources.ApplyResources(this.cpddColor2, "cpddColor2");
            this.cpddColor2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer17
            // 
            this.itemContainer17.BeginGroup = true;
            this.itemContainer17.CanCustomize = false;
            this.itemContainer17.ItemSpacing = 2;
            this.itemContainer17.Name = "itemContainer17";
            this.itemContainer17.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTextAlignment2,
            this.btnClearFormatting2});
            // 
            // btnTextAlignment2
            // 
            this.btnTextAlignment2.AutoExpandOnClick = true;
            this.btnTextAlignment2.CanCustomize = false;
            this.btnTextAlignment2.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignment2.Image")));
            this.btnTextAlignment2.KeyTips = "FA";
            this.btnTextAlignment2.Name = "btnTextAlignment2";
            this.btnTextAlignment2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTextAlignmentLeft2,
            this.btnTextAlignmentCenter2,
            this.btnTextAlignmentRight2});
            resources.ApplyResources(this.btnTextAlignment2, "btnTextAlignment2");
            // 
            // btnTextAlignmentLeft2
            // 
            this.btnTextAlignmentLeft2.CanCustomize = false;
            this.btnTextAlignmentLeft2.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignmentLeft2.Image")));
            this.btnTextAlignmentLeft2.Name = "btnTextAlignmentLeft2";
            resources.ApplyResources(this.btnTextAlignmentLeft2, "btnTextAlignmentLeft2");
            this.btnTextAlignmentLeft2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnTextAlignmentCenter2
            // 
            this.btnTextAlignmentCenter2.CanCustomize = false;
            this.btnTextAlignmentCenter2.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignmentCenter2.Image")));
            this.btnTextAlignmentCenter2.Name = "btnTextAlignmentCenter2";
            resources.ApplyResources(this.btnTextAlignmentCenter2, "btnTextAlignmentCenter2");
            this.btnTextAlignmentCenter2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnTextAlignmentRight2
            // 
            this.btnTextAlignmentRight2.CanCustomize = false;
            this.btnTextAlignmentRight2.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignmentRight2.Image")));
            this.btnTextAlignmentRight2.Name = "btnTextAlignmentRight2";
            resources.ApplyResources(this.btnTextAlignmentRight2, "btnTextAlignmentRight2");
            this.btnTextAlignmentRight2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnClearFormatting2
            // 
            this.btnClearFormatting2.CanCustomize = false;
            this.btnClearFormatting2.Image = ((System.Drawing.Image)(resources.GetObject("btnClearFormatting2.Image")));
            this.btnClearFormatting2.KeyTips = "FE";
            this.btnClearFormatting2.Name = "btnClearFormatting2";
            resources.ApplyResources(this.btnClearFormatting2, "btnClearFormatting2");
            this.btnClearFormatting2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbModel
            // 
            this.rbModel.AutoOverflowEnabled = true;
            this.rbModel.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbModel, "rbModel");
            this.rbModel.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExecute,
            this.btnOnlineLearning,
            this.itemContainer26});
            this.rbModel.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbModel.Name = "rbModel";
            this.rbModel.ShowToolTips = false;
            this.rbModel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnExecute
            // 
            this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
            this.btnExecute.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExecute.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExecute.ImageSmall")));
            this.btnExecute.KeyTips = "X";
            this.btnExecute.Name = "btnExecute";
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnOnlineLearning
            // 
            this.btnOnlineLearning.Image = ((System.Drawing.Image)(resources.GetObject("btnOnlineLearning.Image")));
            this.btnOnlineLearning.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnOnlineLearning.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnOnlineLearning.ImageSmall")));
            this.btnOnlineLearning.KeyTips = "L";
            this.btnOnlineLearning.Name = "btnOnlineLearning";
            resources.ApplyResources(this.btnOnlineLearning, "btnOnlineLearning");
            this.btnOnlineLearning.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer26
            // 
            this.itemContainer26.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer26.Name = "itemContainer26";
            this.itemContainer26.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnParticipants,
            this.btnValidateDiagram});
            // 
            // btnParticipants
            // 
            this.btnParticipants.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnParticipants.Image = ((System.Drawing.Image)(resources.GetObject("btnParticipants.Image")));
            this.btnParticipants.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnParticipants.ImageSmall")));
            this.btnParticipants.KeyTips = "P";
            this.btnParticipants.Name = "btnParticipants";
            resources.ApplyResources(this.btnParticipants, "btnParticipants");
            this.btnParticipants.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnValidateDiagram
            // 
            this.btnValidateDiagram.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnValidateDiagram.Image = ((System.Drawing.Image)(resources.GetObject("btnValidateDiagram.Image")));
            this.btnValidateDiagram.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnValidateDiagram.ImageSmall")));
            this.btnValidateDiagram.KeyTips = "T";
            this.btnValidateDiagram.Name = "btnValidateDiagram";
            resources.ApplyResources(this.btnValidateDiagram, "btnValidateDiagram");
            this.btnValidateDiagram.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnValidateAll});
            this.btnValidateDiagram.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnValidateAll
            // 
            this.btnValidateAll.Image = ((System.Drawing.Image)(resources.GetObject("btnValidateAll.Image")));
            this.btnValidateAll.Name = "btnValidateAll";
            resources.ApplyResources(this.btnValidateAll, "btnValidateAll");
            this.btnValidateAll.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbClipboard
            // 
            this.rbClipboard.AutoOverflowEnabled = true;
            this.rbClipboard.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbClipboard, "rbClipboard");
            this.rbClipboard.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnPaste,
            this.itemContainer1});
            this.rbClipboard.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbClipboard.Name = "rbClipboard";
            this.rbClipboard.ShowToolTips = false;
            this.rbClipboard.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnPaste
            // 
            this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
            this.btnPaste.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnPaste.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnPaste.ImageSmall")));
            this.btnPaste.KeyTips = "V";
            this.btnPaste.Name = "btnPaste";
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.btnPaste.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer1
            // 
            this.itemContainer1.CanCustomize = false;
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCut,
            this.btnCopy});
            // 
            // btnCut
            // 
            this.btnCut.Image = ((System.Drawing.Image)(resources.GetObject("btnCut.Image")));
            this.btnCut.KeyTips = "X";
            this.btnCut.Name = "btnCut";
            resources.ApplyResources(this.btnCut, "btnCut");
            this.btnCut.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.btnCut.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnCopy
            // 
            this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.KeyTips = "C";
            this.btnCopy.Name = "btnCopy";
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.btnCopy.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // panFormat
            // 
            panFormat.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panFormat.Controls.Add(this.rbFormatting);
            panFormat.Controls.Add(this.rbLayout);
            resources.ApplyResources(panFormat, "panFormat");
            panFormat.Name = "panFormat";
            // 
            // rbFormatting
            // 
            this.rbFormatting.AutoOverflowEnabled = true;
            this.rbFormatting.CanCustomize = false;
            this.rbFormatting.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbFormatting, "rbFormatting");
            this.rbFormatting.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer4,
            this.itemContainer5});
            this.rbFormatting.ItemSpacing = 5;
            this.rbFormatting.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.rbFormatting.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbFormatting.Name = "rbFormatting";
            this.rbFormatting.ShowToolTips = false;
            this.rbFormatting.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rbFormatting.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            // 
            // itemContainer4
            // 
            this.itemContainer4.CanCustomize = false;
            this.itemContainer4.ItemSpacing = 4;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cbFont,
            this.cbFontSize,
            this.itemContainer6});
            // 
            // cbFont
            // 
            this.cbFont.CanCustomize = false;
            resources.ApplyResources(this.cbFont, "cbFont");
            this.cbFont.ComboWidth = 148;
            this.cbFont.DropDownHeight = 106;
            this.cbFont.DropDownWidth = 242;
            this.cbFont.FontCombo = true;
            this.cbFont.ItemHeight = 16;
            this.cbFont.KeyTips = "FF";
            this.cbFont.Name = "cbFont";
            this.cbFont.PreventEnterBeep = true;
            this.cbFont.SelectedIndexChanged += new System.EventHandler(this.cbFont_SelectedIndexChanged);
            this.cbFont.ExpandChange += new System.EventHandler(this.onToolbarElementClick);
            // 
            // cbFontSize
            // 
            this.cbFontSize.CanCustomize = false;
            resources.ApplyResources(this.cbFontSize, "cbFontSize");
            this.cbFontSize.ComboWidth = 50;
            this.cbFontSize.DropDownHeight = 106;
            this.cbFontSize.ItemHeight = 17;
            this.cbFontSize.KeyTips = "FS";
            this.cbFontSize.Name = "cbFontSize";
            this.cbFontSize.ExpandChange += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer6
            // 
            this.itemContainer6.BeginGroup = true;
            this.itemContainer6.CanCustomize = false;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnIncreaseFontSize,
            this.btnDecreaseFontSize});
            this.itemContainer6.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            this.itemContainer6.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnIncreaseFontSize
            // 
            this.btnIncreaseFontSize.Image = ((System.Drawing.Image)(resources.GetObject("btnIncreaseFontSize.Image")));
            this.btnIncreaseFontSize.KeyTips = "FG";
            this.btnIncreaseFontSize.Name = "btnIncreaseFontSize";
            resources.ApplyResources(this.btnIncreaseFontSize, "btnIncreaseFontSize");
            this.btnIncreaseFontSize.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnDecreaseFontSize
            // 
            this.btnDecreaseFontSize.Image = ((System.Drawing.Image)(resources.GetObject("btnDecreaseFontSize.Image")));
            this.btnDecreaseFontSize.KeyTips = "FK";
            this.btnDecreaseFontSize.Name = "btnDecreaseFontSize";
            resources.ApplyResources(this.btnDecreaseFontSize, "btnDecreaseFontSize");
            this.btnDecreaseFontSize.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer5
            // 
            this.itemContainer5.CanCustomize = false;
            this.itemContainer5.ItemSpacing = 5;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer8,
            this.itemContainer9,
            this.itemContainer10,
            this.itemContainer11});
            // 
            // itemContainer8
            // 
            this.itemContainer8.BeginGroup = true;
            this.itemContainer8.CanCustomize = false;
            this.itemContainer8.ItemSpacing = 2;
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnBold,
            this.btnItalic,
            this.btnUnderline,
            this.btnStrikethrough});
            // 
            // btnBold
            // 
            this.btnBold.Image = ((System.Drawing.Image)(resources.GetObject("btnBold.Image")));
            this.btnBold.KeyTips = "1";
            this.btnBold.Name = "btnBold";
            this.btnBold.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlB);
            resources.ApplyResources(this.btnBold, "btnBold");
            this.btnBold.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnItalic
            // 
            this.btnItalic.Image = ((System.Drawing.Image)(resources.GetObject("btnItalic.Image")));
            this.btnItalic.KeyTips = "2";
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlI);
            resources.ApplyResources(this.btnItalic, "btnItalic");
            this.btnItalic.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnUnderline
            // 
            this.btnUnderline.Image = ((System.Drawing.Image)(resources.GetObject("btnUnderline.Image")));
            this.btnUnderline.KeyTips = "3";
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlU);
            resources.ApplyResources(this.btnUnderline, "btnUnderline");
            this.btnUnderline.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnStrikethrough
            // 
            this.btnStrikethrough.Image = ((System.Drawing.Image)(resources.GetObject("btnStrikethrough.Image")));
            this.btnStrikethrough.KeyTips = "4";
            this.btnStrikethrough.Name = "btnStrikethrough";
            resources.ApplyResources(this.btnStrikethrough, "btnStrikethrough");
            this.btnStrikethrough.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer9
            // 
            this.itemContainer9.BeginGroup = true;
            this.itemContainer9.CanCustomize = false;
            this.itemContainer9.ItemSpacing = 2;
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cpddFontColor});
            // 
            // cpddFontColor
            // 
            this.cpddFontColor.CanCustomize = false;
            this.cpddFontColor.Image = ((System.Drawing.Image)(resources.GetObject("cpddFontColor.Image")));
            this.cpddFontColor.KeyTips = "FC";
            this.cpddFontColor.Name = "cpddFontColor";
            this.cpddFontColor.SelectedColorImageRectangle = new System.Drawing.Rectangle(0, 13, 16, 3);
            resources.ApplyResources(this.cpddFontColor, "cpddFontColor");
            this.cpddFontColor.SelectedColorChanged += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer10
            // 
            this.itemContainer10.BeginGroup = true;
            this.itemContainer10.CanCustomize = false;
            this.itemContainer10.ItemSpacing = 2;
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnColor});
            // 
            // btnColor
            // 
            this.btnColor.AutoExpandOnClick = true;
            this.btnColor.CanCustomize = false;
            this.btnColor.Image = ((System.Drawing.Image)(resources.GetObject("btnColor.Image")));
            this.btnColor.KeyTips = "IC";
            this.btnColor.Name = "btnColor";
            this.btnColor.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnRestoreColor,
            this.cpddColor});
            resources.ApplyResources(this.btnColor, "btnColor");
            // 
            // btnRestoreColor
            // 
            this.btnRestoreColor.CanCustomize = false;
            this.btnRestoreColor.Name = "btnRestoreColor";
            resources.ApplyResources(this.btnRestoreColor, "btnRestoreColor");
            this.btnRestoreColor.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // cpddColor
            // 
            this.cpddColor.CanCustomize = false;
            this.cpddColor.Name = "cpddColor";
            resources.ApplyResources(this.cpddColor, "cpddColor");
            this.cpddColor.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer11
            // 
            this.itemContainer11.BeginGroup = true;
            this.itemContainer11.CanCustomize = false;
            this.itemContainer11.ItemSpacing = 2;
            this.itemContainer11.Name = "itemContainer11";
            this.itemContainer11.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTextAlignment,
            this.btnClearFormatting});
            // 
            // btnTextAlignment
            // 
            this.btnTextAlignment.AutoExpandOnClick = true;
            this.btnTextAlignment.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignment.Image")));
            this.btnTextAlignment.KeyTips = "FA";
            this.btnTextAlignment.Name = "btnTextAlignment";
            this.btnTextAlignment.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTextAlignmentLeft,
            this.btnTextAlignmentCenter,
            this.btnTextAlignmentRight});
            resources.ApplyResources(this.btnTextAlignment, "btnTextAlignment");
            // 
            // btnTextAlignmentLeft
            // 
            this.btnTextAlignmentLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignmentLeft.Image")));
            this.btnTextAlignmentLeft.Name = "btnTextAlignmentLeft";
            resources.ApplyResources(this.btnTextAlignmentLeft, "btnTextAlignmentLeft");
            this.btnTextAlignmentLeft.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnTextAlignmentCenter
            // 
            this.btnTextAlignmentCenter.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignmentCenter.Image")));
            this.btnTextAlignmentCenter.Name = "btnTextAlignmentCenter";
            resources.ApplyResources(this.btnTextAlignmentCenter, "btnTextAlignmentCenter");
            this.btnTextAlignmentCenter.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnTextAlignmentRight
            // 
            this.btnTextAlignmentRight.Image = ((System.Drawing.Image)(resources.GetObject("btnTextAlignmentRight.Image")));
            this.btnTextAlignmentRight.Name = "btnTextAlignmentRight";
            resources.ApplyResources(this.btnTextAlignmentRight, "btnTextAlignmentRight");
            this.btnTextAlignmentRight.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnClearFormatting
            // 
            this.btnClearFormatting.Image = ((System.Drawing.Image)(resources.GetObject("btnClearFormatting.Image")));
            this.btnClearFormatting.KeyTips = "FE";
            this.btnClearFormatting.Name = "btnClearFormatting";
            resources.ApplyResources(this.btnClearFormatting, "btnClearFormatting");
            this.btnClearFormatting.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbLayout
            // 
            this.rbLayout.AutoOverflowEnabled = true;
            this.rbLayout.CanCustomize = false;
            this.rbLayout.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbLayout, "rbLayout");
            this.rbLayout.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAlign,
            this.itemContainer2});
            this.rbLayout.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbLayout.Name = "rbLayout";
            this.rbLayout.ShowToolTips = false;
            this.rbLayout.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnAlign
            // 
            this.btnAlign.AutoExpandOnClick = true;
            this.btnAlign.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAlign.Image = ((System.Drawing.Image)(resources.GetObject("btnAlign.Image")));
            this.btnAlign.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAlign.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnAlign.ImageSmall")));
            this.btnAlign.KeyTips = "A";
            this.btnAlign.Name = "btnAlign";
            resources.ApplyResources(this.btnAlign, "btnAlign");
            this.btnAlign.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAlignTop,
            this.btnAlignBottom,
            this.btnAlignLeft,
            this.btnAlignRight});
            // 
            // btnAlignTop
            // 
            this.btnAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignTop.Image")));
            this.btnAlignTop.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAlignTop.Name = "btnAlignTop";
            resources.ApplyResources(this.btnAlignTop, "btnAlignTop");
            this.btnAlignTop.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAlignBottom
            // 
            this.btnAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignBottom.Image")));
            this.btnAlignBottom.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAlignBottom.Name = "btnAlignBottom";
            resources.ApplyResources(this.btnAlignBottom, "btnAlignBottom");
            this.btnAlignBottom.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignLeft.Image")));
            this.btnAlignLeft.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAlignLeft.Name = "btnAlignLeft";
            resources.ApplyResources(this.btnAlignLeft, "btnAlignLeft");
            this.btnAlignLeft.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignRight.Image")));
            this.btnAlignRight.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAlignRight.Name = "btnAlignRight";
            resources.ApplyResources(this.btnAlignRight, "btnAlignRight");
            this.btnAlignRight.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer2
            // 
            this.itemContainer2.CanCustomize = false;
            this.itemContainer2.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAlignHorizontal,
            this.btnAlignVertical});
            // 
            // btnAlignHorizontal
            // 
            this.btnAlignHorizontal.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAlignHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignHorizontal.Image")));
            this.btnAlignHorizontal.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAlignHorizontal.KeyTips = "AH";
            this.btnAlignHorizontal.Name = "btnAlignHorizontal";
            resources.ApplyResources(this.btnAlignHorizontal, "btnAlignHorizontal");
            this.btnAlignHorizontal.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAlignVertical
            // 
            this.btnAlignVertical.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAlignVertical.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignVertical.Image")));
            this.btnAlignVertical.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.btnAlignVertical.KeyTips = "AV";
            this.btnAlignVertical.Name = "btnAlignVertical";
            resources.ApplyResources(this.btnAlignVertical, "btnAlignVertical");
            this.btnAlignVertical.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // panView
            // 
            panView.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panView.Controls.Add(this.rbShowHide);
            panView.Controls.Add(this.rbZoom);
            panView.Controls.Add(this.rbLock);
            resources.ApplyResources(panView, "panView");
            panView.Name = "panView";
            // 
            // rbShowHide
            // 
            this.rbShowHide.AutoOverflowEnabled = true;
            this.rbShowHide.CanCustomize = false;
            this.rbShowHide.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbShowHide, "rbShowHide");
            this.rbShowHide.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icGrid,
            this.itemContainer3});
            this.rbShowHide.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbShowHide.Name = "rbShowHide";
            this.rbShowHide.ShowToolTips = false;
            this.rbShowHide.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // icGrid
            // 
            this.icGrid.CanCustomize = false;
            this.icGrid.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.icGrid.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icGrid.Name = "icGrid";
            this.icGrid.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkAlignToGrid,
            this.chkSmartAlign,
            this.ckBrowse1});
            // 
            // chkAlignToGrid
            // 
            this.chkAlignToGrid.CanCustomize = false;
            this.chkAlignToGrid.KeyTips = "AG";
            this.chkAlignToGrid.Name = "chkAlignToGrid";
            resources.ApplyResources(this.chkAlignToGrid, "chkAlignToGrid");
            this.chkAlignToGrid.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // chkSmartAlign
            // 
            this.chkSmartAlign.CanCustomize = false;
            this.chkSmartAlign.KeyTips = "SA";
            this.chkSmartAlign.Name = "chkSmartAlign";
            resources.ApplyResources(this.chkSmartAlign, "chkSmartAlign");
            this.chkSmartAlign.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // ckBrowse1
            // 
            this.ckBrowse1.CanCustomize = false;
            this.ckBrowse1.KeyTips = "SG";
            this.ckBrowse1.Name = "ckBrowse1";
            resources.ApplyResources(this.ckBrowse1, "ckBrowse1");
            this.ckBrowse1.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.ckBrowse1_CheckedChanged);
            // 
            // itemContainer3
            // 
            this.itemContainer3.CanCustomize = false;
            this.itemContainer3.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkShowGrid,
            this.chkBlackWhite});
            // 
            // chkShowGrid
            // 
            this.chkShowGrid.CanCustomize = false;
            this.chkShowGrid.KeyTips = "SG";
            this.chkShowGrid.Name = "chkShowGrid";
            resources.ApplyResources(this.chkShowGrid, "chkShowGrid");
            this.chkShowGrid.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // chkBlackWhite
            // 
            this.chkBlackWhite.CanCustomize = false;
            this.chkBlackWhite.KeyTips = "BW";
            this.chkBlackWhite.Name = "chkBlackWhite";
            resources.ApplyResources(this.chkBlackWhite, "chkBlackWhite");
            this.chkBlackWhite.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbZoom
            // 
            this.rbZoom.AutoOverflowEnabled = true;
            this.rbZoom.CanCustomize = false;
            this.rbZoom.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbZoom, "rbZoom");
            this.rbZoom.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icZoomTo,
            this.icZoomTo2});
            this.rbZoom.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbZoom.Name = "rbZoom";
            this.rbZoom.ShowToolTips = false;
            this.rbZoom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // icZoomTo
            // 
            this.icZoomTo.CanCustomize = false;
            this.icZoomTo.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icZoomTo.Name = "icZoomTo";
            this.icZoomTo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnZoomIn,
            this.btnZoomOut,
            this.cbZoomTo});
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.ImagePaddingVertical = 4;
            this.btnZoomIn.KeyTips = "ZI";
            this.btnZoomIn.Name = "btnZoomIn";
            resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
            this.btnZoomIn.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.ImagePaddingVertical = 4;
            this.btnZoomOut.KeyTips = "ZO";
            this.btnZoomOut.Name = "btnZoomOut";
            resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
            this.btnZoomOut.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // cbZoomTo
            // 
            this.cbZoomTo.CanCustomize = false;
            resources.ApplyResources(this.cbZoomTo, "cbZoomTo");
            this.cbZoomTo.DropDownHeight = 106;
            this.cbZoomTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbZoomTo.ItemHeight = 17;
            this.cbZoomTo.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2,
            this.comboItem3,
            this.comboItem4,
            this.comboItem5,
            this.comboItem6,
            this.comboItem7,
            this.comboItem8});
            this.cbZoomTo.KeyTips = "ZS";
            this.cbZoomTo.Name = "cbZoomTo";
            this.cbZoomTo.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // comboItem1
            // 
            resources.ApplyResources(this.comboItem1, "comboItem1");
            // 
            // comboItem2
            // 
            resources.ApplyResources(this.comboItem2, "comboItem2");
            // 
            // comboItem3
            // 
            resources.ApplyResources(this.comboItem3, "comboItem3");
            // 
            // comboItem4
            // 
            resources.ApplyResources(this.comboItem4, "comboItem4");
            // 
            // comboItem5
            // 
            resources.ApplyResources(this.comboItem5, "comboItem5");
            // 
            // comboItem6
            // 
            resources.ApplyResources(this.comboItem6, "comboItem6");
            // 
            // comboItem7
            // 
            resources.ApplyResources(this.comboItem7, "comboItem7");
            // 
            // comboItem8
            // 
            resources.ApplyResources(this.comboItem8, "comboItem8");
            // 
            // icZoomTo2
            // 
            this.icZoomTo2.CanCustomize = false;
            this.icZoomTo2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icZoomTo2.Name = "icZoomTo2";
            this.icZoomTo2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnZoom11,
            this.btnFit,
            this.btnPan});
            // 
            // btnZoom11
            // 
            this.btnZoom11.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoom11.Image = ((System.Drawing.Image)(resources.GetObject("btnZoom11.Image")));
            this.btnZoom11.ImagePaddingVertical = 4;
            this.btnZoom11.KeyTips = "1";
            this.btnZoom11.Name = "btnZoom11";
            resources.ApplyResources(this.btnZoom11, "btnZoom11");
            this.btnZoom11.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnFit
            // 
            this.btnFit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnFit.Image = ((System.Drawing.Image)(resources.GetObject("btnFit.Image")));
            this.btnFit.ImagePaddingVertical = 4;
            this.btnFit.KeyTips = "I";
            this.btnFit.Name = "btnFit";
            resources.ApplyResources(this.btnFit, "btnFit");
            this.btnFit.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnPan
            // 
            this.btnPan.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPan.Image = ((System.Drawing.Image)(resources.GetObject("btnPan.Image")));
            this.btnPan.ImagePaddingVertical = 4;
            this.btnPan.KeyTips = "A";
            this.btnPan.Name = "btnPan";
            resources.ApplyResources(this.btnPan, "btnPan");
            this.btnPan.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbLock
            // 
            this.rbLock.AutoOverflowEnabled = true;
            this.rbLock.CanCustomize = false;
            this.rbLock.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbLock, "rbLock");
            this.rbLock.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnLock});
            this.rbLock.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbLock.Name = "rbLock";
            this.rbLock.ShowToolTips = false;
            this.rbLock.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnLock
            // 
            this.btnLock.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnLock.Image = ((System.Drawing.Image)(resources.GetObject("btnLock.Image")));
            this.btnLock.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnLock.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnLock.ImageSmall")));
            this.btnLock.Name = "btnLock";
            this.btnLock.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.btnLock, "btnLock");
            this.btnLock.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // panExportImport
            // 
            panExportImport.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panExportImport.Controls.Add(this.rbPublish);
            panExportImport.Controls.Add(this.rbImport);
            panExportImport.Controls.Add(this.rbExport);
            resources.ApplyResources(panExportImport, "panExportImport");
            panExportImport.Name = "panExportImport";
            // 
            // rbPublish
            // 
            this.rbPublish.AutoOverflowEnabled = true;
            this.rbPublish.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbPublish, "rbPublish");
            this.rbPublish.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportHTML,
            this.btnExportSharepoint,
            this.btnExportWiki});
            this.rbPublish.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbPublish.Name = "rbPublish";
            this.rbPublish.ShowToolTips = false;
            this.rbPublish.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnExportHTML
            // 
            this.btnExportHTML.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportHTML.Image = ((System.Drawing.Image)(resources.GetObject("btnExportHTML.Image")));
            this.btnExportHTML.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportHTML.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportHTML.ImageSmall")));
            this.btnExportHTML.KeyTips = "PH";
            this.btnExportHTML.Name = "btnExportHTML";
            resources.ApplyResources(this.btnExportHTML, "btnExportHTML");
            this.btnExportHTML.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportSharepoint
            // 
            this.btnExportSharepoint.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSharepoint.Image = ((System.Drawing.Image)(resources.GetObject("btnExportSharepoint.Image")));
            this.btnExportSharepoint.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportSharepoint.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportSharepoint.ImageSmall")));
            this.btnExportSharepoint.KeyTips = "PS";
            this.btnExportSharepoint.Name = "btnExportSharepoint";
            resources.ApplyResources(this.btnExportSharepoint, "btnExportSharepoint");
            this.btnExportSharepoint.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportWiki
            // 
            this.btnExportWiki.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportWiki.Image = ((System.Drawing.Image)(resources.GetObject("btnExportWiki.Image")));
            this.btnExportWiki.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportWiki.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportWiki.ImageSmall")));
            this.btnExportWiki.KeyTips = "PW";
            this.btnExportWiki.Name = "btnExportWiki";
            resources.ApplyResources(this.btnExportWiki, "btnExportWiki");
            this.btnExportWiki.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbImport
            // 
            this.rbImport.AutoOverflowEnabled = true;
            this.rbImport.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbImport, "rbImport");
            this.rbImport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnImportVisio,
            this.btnImportXPDL,
            this.btnImportAttributes});
            this.rbImport.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbImport.Name = "rbImport";
            this.rbImport.ShowToolTips = false;
            this.rbImport.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnImportVisio
            // 
            this.btnImportVisio.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportVisio.Image = ((System.Drawing.Image)(resources.GetObject("btnImportVisio.Image")));
            this.btnImportVisio.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnImportVisio.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportVisio.ImageSmall")));
            this.btnImportVisio.KeyTips = "IV";
            this.btnImportVisio.Name = "btnImportVisio";
            resources.ApplyResources(this.btnImportVisio, "btnImportVisio");
            this.btnImportVisio.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnImportXPDL
            // 
            this.btnImportXPDL.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportXPDL.Image = ((System.Drawing.Image)(resources.GetObject("btnImportXPDL.Image")));
            this.btnImportXPDL.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnImportXPDL.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportXPDL.ImageSmall")));
            this.btnImportXPDL.KeyTips = "IX";
            this.btnImportXPDL.Name = "btnImportXPDL";
            resources.ApplyResources(this.btnImportXPDL, "btnImportXPDL");
            this.btnImportXPDL.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnImportAttributes
            // 
            this.btnImportAttributes.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportAttributes.Image = ((System.Drawing.Image)(resources.GetObject("btnImportAttributes.Image")));
            this.btnImportAttributes.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnImportAttributes.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportAttributes.ImageSmall")));
            this.btnImportAttributes.KeyTips = "IA";
            this.btnImportAttributes.Name = "btnImportAttributes";
            resources.ApplyResources(this.btnImportAttributes, "btnImportAttributes");
            this.btnImportAttributes.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // rbExport
            // 
            this.rbExport.AutoOverflowEnabled = true;
            this.rbExport.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbExport, "rbExport");
            this.rbExport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportImage,
            this.btnExportWord,
            this.btnExportPDF,
            this.btnExportVisio,
            this.btnExportXPDL,
            this.btnExportAttributes});
            this.rbExport.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbExport.Name = "rbExport";
            this.rbExport.ShowToolTips = false;
            this.rbExport.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnExportImage
            // 
            this.btnExportImage.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportImage.Image = ((System.Drawing.Image)(resources.GetObject("btnExportImage.Image")));
            this.btnExportImage.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportImage.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportImage.ImageSmall")));
            this.btnExportImage.KeyTips = "EI";
            this.btnExportImage.Name = "btnExportImage";
            resources.ApplyResources(this.btnExportImage, "btnExportImage");
            this.btnExportImage.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportWord
            // 
            this.btnExportWord.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportWord.CanCustomize = false;
            this.btnExportWord.Image = ((System.Drawing.Image)(resources.GetObject("btnExportWord.Image")));
            this.btnExportWord.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportWord.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportWord.ImageSmall")));
            this.btnExportWord.KeyTips = "EW";
            this.btnExportWord.Name = "btnExportWord";
            resources.ApplyResources(this.btnExportWord, "btnExportWord");
            this.btnExportWord.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAllDocWord,
            this.btnQuickDocWord});
            this.btnExportWord.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAllDocWord
            // 
            this.btnAllDocWord.Image = ((System.Drawing.Image)(resources.GetObject("btnAllDocWord.Image")));
            this.btnAllDocWord.Name = "btnAllDocWord";
            resources.ApplyResources(this.btnAllDocWord, "btnAllDocWord");
            this.btnAllDocWord.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnQuickDocWord
            // 
            this.btnQuickDocWord.Image = ((System.Drawing.Image)(resources.GetObject("btnQuickDocWord.Image")));
            this.btnQuickDocWord.Name = "btnQuickDocWord";
            resources.ApplyResources(this.btnQuickDocWord, "btnQuickDocWord");
            this.btnQuickDocWord.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportPDF
            // 
            this.btnExportPDF.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportPDF.CanCustomize = false;
            this.btnExportPDF.Image = ((System.Drawing.Image)(resources.GetObject("btnExportPDF.Image")));
            this.btnExportPDF.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportPDF.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportPDF.ImageSmall")));
            this.btnExportPDF.KeyTips = "EP";
            this.btnExportPDF.Name = "btnExportPDF";
            resources.ApplyResources(this.btnExportPDF, "btnExportPDF");
            this.btnExportPDF.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAllDocPdf,
            this.btnQuickDocPdf});
            this.btnExportPDF.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAllDocPdf
            // 
            this.btnAllDocPdf.Image = ((System.Drawing.Image)(resources.GetObject("btnAllDocPdf.Image")));
            this.btnAllDocPdf.Name = "btnAllDocPdf";
            resources.ApplyResources(this.btnAllDocPdf, "btnAllDocPdf");
            this.btnAllDocPdf.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnQuickDocPdf
            // 
            this.btnQuickDocPdf.Image = ((System.Drawing.Image)(resources.GetObject("btnQuickDocPdf.Image")));
            this.btnQuickDocPdf.Name = "btnQuickDocPdf";
            resources.ApplyResources(this.btnQuickDocPdf, "btnQuickDocPdf");
            this.btnQuickDocPdf.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportVisio
            // 
            this.btnExportVisio.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportVisio.Image = ((System.Drawing.Image)(resources.GetObject("btnExportVisio.Image")));
            this.btnExportVisio.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportVisio.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportVisio.ImageSmall")));
            this.btnExportVisio.KeyTips = "EV";
            this.btnExportVisio.Name = "btnExportVisio";
            resources.ApplyResources(this.btnExportVisio, "btnExportVisio");
            this.btnExportVisio.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportXPDL
            // 
            this.btnExportXPDL.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportXPDL.Image = ((System.Drawing.Image)(resources.GetObject("btnExportXPDL.Image")));
            this.btnExportXPDL.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportXPDL.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportXPDL.ImageSmall")));
            this.btnExportXPDL.KeyTips = "EX";
            this.btnExportXPDL.Name = "btnExportXPDL";
            resources.ApplyResources(this.btnExportXPDL, "btnExportXPDL");
            this.btnExportXPDL.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportAttributes
            // 
            this.btnExportAttributes.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportAttributes.Image = ((System.Drawing.Image)(resources.GetObject("btnExportAttributes.Image")));
            this.btnExportAttributes.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportAttributes.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportAttributes.ImageSmall")));
            this.btnExportAttributes.KeyTips = "EA";
            this.btnExportAttributes.Name = "btnExportAttributes";
            resources.ApplyResources(this.btnExportAttributes, "btnExportAttributes");
            this.btnExportAttributes.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // panTools
            // 
            panTools.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panTools.Controls.Add(this.rbTools);
            resources.ApplyResources(panTools, "panTools");
            panTools.Name = "panTools";
            // 
            // rbTools
            // 
            this.rbTools.AutoOverflowEnabled = true;
            this.rbTools.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbTools, "rbTools");
            this.rbTools.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAttachments,
            this.btnElementCount});
            this.rbTools.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbTools.Name = "rbTools";
            this.rbTools.ShowToolTips = false;
            this.rbTools.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnAttachments
            // 
            this.btnAttachments.Image = ((System.Drawing.Image)(resources.GetObject("btnAttachments.Image")));
            this.btnAttachments.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAttachments.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnAttachments.ImageSmall")));
            this.btnAttachments.KeyTips = "A";
            this.btnAttachments.Name = "btnAttachments";
            resources.ApplyResources(this.btnAttachments, "btnAttachments");
            this.btnAttachments.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnElementCount
            // 
            this.btnElementCount.Image = ((System.Drawing.Image)(resources.GetObject("btnElementCount.Image")));
            this.btnElementCount.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnElementCount.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnElementCount.ImageSmall")));
            this.btnElementCount.KeyTips = "C";
            this.btnElementCount.Name = "btnElementCount";
            resources.ApplyResources(this.btnElementCount, "btnElementCount");
            this.btnElementCount.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // panSupport
            // 
            panSupport.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            panSupport.Controls.Add(this.rbSupport);
            resources.ApplyResources(panSupport, "panSupport");
            panSupport.Name = "panSupport";
            // 
            // rbSupport
            // 
            this.rbSupport.AutoOverflowEnabled = true;
            this.rbSupport.ContainerControlProcessDialogKey = true;
            resources.ApplyResources(this.rbSupport, "rbSupport");
            this.rbSupport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnRegister,
            this.btnSupport,
            this.btnFeedback,
            this.btnTellFriend,
            this.btnDemo,
            this.btnEasyBPMN,
            this.btnProcessCentral,
            this.btnReleaseNotes,
            this.btnAbout});
            this.rbSupport.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbSupport.Name = "rbSupport";
            this.rbSupport.ShowToolTips = false;
            this.rbSupport.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            // 
            // btnRegister
            // 
            this.btnRegister.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRegister.Image = ((System.Drawing.Image)(resources.GetObject("btnRegister.Image")));
            this.btnRegister.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnRegister.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnRegister.ImageSmall")));
            this.btnRegister.KeyTips = "R";
            this.btnRegister.Name = "btnRegister";
            resources.ApplyResources(this.btnRegister, "btnRegister");
            this.btnRegister.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSupport
            // 
            this.btnSupport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSupport.Image = ((System.Drawing.Image)(resources.GetObject("btnSupport.Image")));
            this.btnSupport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSupport.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSupport.ImageSmall")));
            this.btnSupport.Name = "btnSupport";
            resources.ApplyResources(this.btnSupport, "btnSupport");
            this.btnSupport.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnFeedback
            // 
            this.btnFeedback.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnFeedback.Image = ((System.Drawing.Image)(resources.GetObject("btnFeedback.Image")));
            this.btnFeedback.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnFeedback.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnFeedback.ImageSmall")));
            this.btnFeedback.Name = "btnFeedback";
            resources.ApplyResources(this.btnFeedback, "btnFeedback");
            this.btnFeedback.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnTellFriend
            // 
            this.btnTellFriend.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnTellFriend.Image = ((System.Drawing.Image)(resources.GetObject("btnTellFriend.Image")));
            this.btnTellFriend.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnTellFriend.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnTellFriend.ImageSmall")));
            this.btnTellFriend.Name = "btnTellFriend";
            resources.ApplyResources(this.btnTellFriend, "btnTellFriend");
            this.btnTellFriend.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnDemo
            // 
            this.btnDemo.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDemo.Image = ((System.Drawing.Image)(resources.GetObject("btnDemo.Image")));
            this.btnDemo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnDemo.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnDemo.ImageSmall")));
            this.btnDemo.Name = "btnDemo";
            resources.ApplyResources(this.btnDemo, "btnDemo");
            this.btnDemo.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnEasyBPMN
            // 
            this.btnEasyBPMN.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnEasyBPMN.Image = ((System.Drawing.Image)(resources.GetObject("btnEasyBPMN.Image")));
            this.btnEasyBPMN.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnEasyBPMN.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnEasyBPMN.ImageSmall")));
            this.btnEasyBPMN.Name = "btnEasyBPMN";
            resources.ApplyResources(this.btnEasyBPMN, "btnEasyBPMN");
            this.btnEasyBPMN.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnProcessCentral
            // 
            this.btnProcessCentral.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnProcessCentral.Image = ((System.Drawing.Image)(resources.GetObject("btnProcessCentral.Image")));
            this.btnProcessCentral.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnProcessCentral.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnProcessCentral.ImageSmall")));
            this.btnProcessCentral.Name = "btnProcessCentral";
            resources.ApplyResources(this.btnProcessCentral, "btnProcessCentral");
            this.btnProcessCentral.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnReleaseNotes
            // 
            this.btnReleaseNotes.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnReleaseNotes.Image = ((System.Drawing.Image)(resources.GetObject("btnReleaseNotes.Image")));
            this.btnReleaseNotes.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnReleaseNotes.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnReleaseNotes.ImageSmall")));
            this.btnReleaseNotes.Name = "btnReleaseNotes";
            resources.ApplyResources(this.btnReleaseNotes, "btnReleaseNotes");
            this.btnReleaseNotes.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnAbout
            // 
            this.btnAbout.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAbout.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnAbout.ImageSmall")));
            this.btnAbout.Name = "btnAbout";
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // mainRibbon
            // 
            this.mainRibbon.BackColor = System.Drawing.SystemColors.Control;
            this.mainRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainRibbon.CaptionVisible = true;
            this.mainRibbon.Controls.Add(panHome);
            this.mainRibbon.Controls.Add(panExportImport);
            this.mainRibbon.Controls.Add(panView);
            this.mainRibbon.Controls.Add(panSupport);
            this.mainRibbon.Controls.Add(panTools);
            this.mainRibbon.Controls.Add(panFormat);
            resources.ApplyResources(this.mainRibbon, "mainRibbon");
            this.mainRibbon.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rtiHome,
            this.rtiFormat,
            this.rtiView,
            this.rtiExportImport,
            this.rtiTools,
            this.rtiSupport,
            this.btnStyleSC,
            this.btnModeSC,
            this.btnLanguageSC,
            this.btnHelpSC});
            this.mainRibbon.KeyTipsFont = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainRibbon.Name = "mainRibbon";
            this.mainRibbon.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.startButton,
            this.btnNew,
            this.btnOpen,
            this.btnSave,
            this.btnQuickPrint,
            this.btnUndo,
            this.btnRedo,
            this.qatCustomizeItem1});
            this.mainRibbon.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.mainRibbon.SystemText.MaximizeRibbonText = resources.GetString("mainRibbon.SystemText.MaximizeRibbonText");
            this.mainRibbon.SystemText.MinimizeRibbonText = resources.GetString("mainRibbon.SystemText.MinimizeRibbonText");
            this.mainRibbon.SystemText.QatAddItemText = resources.GetString("mainRibbon.SystemText.QatAddItemText");
            this.mainRibbon.SystemText.QatCustomizeMenuLabel = resources.GetString("mainRibbon.SystemText.QatCustomizeMenuLabel");
            this.mainRibbon.SystemText.QatCustomizeText = resources.GetString("mainRibbon.SystemText.QatCustomizeText");
            this.mainRibbon.SystemText.QatDialogAddButton = resources.GetString("mainRibbon.SystemText.QatDialogAddButton");
            this.mainRibbon.SystemText.QatDialogCancelButton = resources.GetString("mainRibbon.SystemText.QatDialogCancelButton");
            this.mainRibbon.SystemText.QatDialogCaption = resources.GetString("mainRibbon.SystemText.QatDialogCaption");
            this.mainRibbon.SystemText.QatDialogCategoriesLabel = resources.GetString("mainRibbon.SystemText.QatDialogCategoriesLabel");
            this.mainRibbon.SystemText.QatDialogOkButton = resources.GetString("mainRibbon.SystemText.QatDialogOkButton");
            this.mainRibbon.SystemText.QatDialogPlacementCheckbox = resources.GetString("mainRibbon.SystemText.QatDialogPlacementCheckbox");
            this.mainRibbon.SystemText.QatDialogRemoveButton = resources.GetString("mainRibbon.SystemText.QatDialogRemoveButton");
            this.mainRibbon.SystemText.QatPlaceAboveRibbonText = resources.GetString("mainRibbon.SystemText.QatPlaceAboveRibbonText");
            this.mainRibbon.SystemText.QatPlaceBelowRibbonText = resources.GetString("mainRibbon.SystemText.QatPlaceBelowRibbonText");
            this.mainRibbon.SystemText.QatRemoveItemText = resources.GetString("mainRibbon.SystemText.QatRemoveItemText");
            this.mainRibbon.TabGroupHeight = 14;
            this.mainRibbon.TabGroupsVisible = true;
            this.mainRibbon.AfterQatDialogChangesApplied += new System.EventHandler(this.onMainRibbonAfterQatDialogChangesApplied);
            // 
            // rtiHome
            // 
            this.rtiHome.Checked = true;
            this.rtiHome.KeyTips = "H";
            this.rtiHome.Name = "rtiHome";
            this.rtiHome.Panel = panHome;
            resources.ApplyResources(this.rtiHome, "rtiHome");
            // 
            // rtiFormat
            // 
            this.rtiFormat.KeyTips = "O";
            this.rtiFormat.Name = "rtiFormat";
            this.rtiFormat.Panel = panFormat;
            resources.ApplyResources(this.rtiFormat, "rtiFormat");
            // 
            // rtiView
            // 
            this.rtiView.KeyTips = "W";
            this.rtiView.Name = "rtiView";
            this.rtiView.Panel = panView;
            resources.ApplyResources(this.rtiView, "rtiView");
            // 
            // rtiExportImport
            // 
            this.rtiExportImport.KeyTips = "X";
            this.rtiExportImport.Name = "rtiExportImport";
            this.rtiExportImport.Panel = panExportImport;
            resources.ApplyResources(this.rtiExportImport, "rtiExportImport");
            // 
            // rtiTools
            // 
            this.rtiTools.KeyTips = "T";
            this.rtiTools.Name = "rtiTools";
            this.rtiTools.Panel = panTools;
            resources.ApplyResources(this.rtiTools, "rtiTools");
            // 
            // rtiSupport
            // 
            this.rtiSupport.KeyTips = "S";
            this.rtiSupport.Name = "rtiSupport";
            this.rtiSupport.Panel = panSupport;
            resources.ApplyResources(this.rtiSupport, "rtiSupport");
            // 
            // btnStyleSC
            // 
            this.btnStyleSC.AutoExpandOnClick = true;
            this.btnStyleSC.CanCustomize = false;
            this.btnStyleSC.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.btnStyleSC.KeyTips = "Y";
            this.btnStyleSC.Name = "btnStyleSC";
            resources.ApplyResources(this.btnStyleSC, "btnStyleSC");
            this.btnStyleSC.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnBlueStyleSC,
            this.btnDarkStyleSC,
            this.btnSilverStyleSC,
            this.btnVistaGlassStyleSC,
            this.cpdCustomStyleSC});
            // 
            // btnBlueStyleSC
            // 
            this.btnBlueStyleSC.CanCustomize = false;
            this.btnBlueStyleSC.Name = "btnBlueStyleSC";
            resources.ApplyResources(this.btnBlueStyleSC, "btnBlueStyleSC");
            this.btnBlueStyleSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnDarkStyleSC
            // 
            this.btnDarkStyleSC.CanCustomize = false;
            this.btnDarkStyleSC.ForeColor = System.Drawing.Color.Black;
            this.btnDarkStyleSC.Name = "btnDarkStyleSC";
            resources.ApplyResources(this.btnDarkStyleSC, "btnDarkStyleSC");
            this.btnDarkStyleSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSilverStyleSC
            // 
            this.btnSilverStyleSC.CanCustomize = false;
            this.btnSilverStyleSC.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnSilverStyleSC.Name = "btnSilverStyleSC";
            resources.ApplyResources(this.btnSilverStyleSC, "btnSilverStyleSC");
            this.btnSilverStyleSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnVistaGlassStyleSC
            // 
            this.btnVistaGlassStyleSC.CanCustomize = false;
            this.btnVistaGlassStyleSC.Name = "btnVistaGlassStyleSC";
            resources.ApplyResources(this.btnVistaGlassStyleSC, "btnVistaGlassStyleSC");
            this.btnVistaGlassStyleSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // cpdCustomStyleSC
            // 
            this.cpdCustomStyleSC.CanCustomize = false;
            this.cpdCustomStyleSC.Name = "cpdCustomStyleSC";
            resources.ApplyResources(this.cpdCustomStyleSC, "cpdCustomStyleSC");
            this.cpdCustomStyleSC.SelectedColorChanged += new System.EventHandler(this.onCustomStyleSelectedColorChanged);
            // 
            // btnModeSC
            // 
            this.btnModeSC.AutoExpandOnClick = true;
            this.btnModeSC.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnModeSC.CanCustomize = false;
            this.btnModeSC.KeyTips = "M";
            this.btnModeSC.Name = "btnModeSC";
            resources.ApplyResources(this.btnModeSC, "btnModeSC");
            this.btnModeSC.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCoreModeSC,
            this.btnExtendedModeSC});
            // 
            // btnCoreModeSC
            // 
            this.btnCoreModeSC.CanCustomize = false;
            this.btnCoreModeSC.Name = "btnCoreModeSC";
            resources.ApplyResources(this.btnCoreModeSC, "btnCoreModeSC");
            this.btnCoreModeSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExtendedModeSC
            // 
            this.btnExtendedModeSC.CanCustomize = false;
            this.btnExtendedModeSC.Name = "btnExtendedModeSC";
            this.btnExtendedModeSC.Stretch = true;
            resources.ApplyResources(this.btnExtendedModeSC, "btnExtendedModeSC");
            this.btnExtendedModeSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnLanguageSC
            // 
            this.btnLanguageSC.AutoExpandOnClick = true;
            this.btnLanguageSC.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnLanguageSC.CanCustomize = false;
            this.btnLanguageSC.KeyTips = "L";
            this.btnLanguageSC.Name = "btnLanguageSC";
            resources.ApplyResources(this.btnLanguageSC, "btnLanguageSC");
            this.btnLanguageSC.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnEnglishLanguageSC,
            this.btnSpanishLanguageSC,
            this.btnDeutschLanguageSC,
            this.btnFrancaisLanguageSC,
            this.btnPortugueseLanguageSC,
            this.btnRussianLanguageSC,
            this.btnChineseLanguageSC,
            this.btnDutchLanguageSC,
            this.btnItalianoLanguageSC,
            this.btnJapaneseLanguageSC});
            // 
            // btnEnglishLanguageSC
            // 
            this.btnEnglishLanguageSC.CanCustomize = false;
            this.btnEnglishLanguageSC.Name = "btnEnglishLanguageSC";
            resources.ApplyResources(this.btnEnglishLanguageSC, "btnEnglishLanguageSC");
            this.btnEnglishLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSpanishLanguageSC
            // 
            this.btnSpanishLanguageSC.CanCustomize = false;
            this.btnSpanishLanguageSC.Name = "btnSpanishLanguageSC";
            resources.ApplyResources(this.btnSpanishLanguageSC, "btnSpanishLanguageSC");
            this.btnSpanishLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnDeutschLanguageSC
            // 
            this.btnDeutschLanguageSC.CanCustomize = false;
            this.btnDeutschLanguageSC.Name = "btnDeutschLanguageSC";
            resources.ApplyResources(this.btnDeutschLanguageSC, "btnDeutschLanguageSC");
            this.btnDeutschLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnFrancaisLanguageSC
            // 
            this.btnFrancaisLanguageSC.CanCustomize = false;
            this.btnFrancaisLanguageSC.Name = "btnFrancaisLanguageSC";
            resources.ApplyResources(this.btnFrancaisLanguageSC, "btnFrancaisLanguageSC");
            this.btnFrancaisLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnPortugueseLanguageSC
            // 
            this.btnPortugueseLanguageSC.CanCustomize = false;
            this.btnPortugueseLanguageSC.Name = "btnPortugueseLanguageSC";
            resources.ApplyResources(this.btnPortugueseLanguageSC, "btnPortugueseLanguageSC");
            this.btnPortugueseLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRussianLanguageSC
            // 
            this.btnRussianLanguageSC.Name = "btnRussianLanguageSC";
            resources.ApplyResources(this.btnRussianLanguageSC, "btnRussianLanguageSC");
            this.btnRussianLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnChineseLanguageSC
            // 
            this.btnChineseLanguageSC.Name = "btnChineseLanguageSC";
            resources.ApplyResources(this.btnChineseLanguageSC, "btnChineseLanguageSC");
            this.btnChineseLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnDutchLanguageSC
            // 
            this.btnDutchLanguageSC.Name = "btnDutchLanguageSC";
            resources.ApplyResources(this.btnDutchLanguageSC, "btnDutchLanguageSC");
            this.btnDutchLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnItalianoLanguageSC
            // 
            this.btnItalianoLanguageSC.Name = "btnItalianoLanguageSC";
            resources.ApplyResources(this.btnItalianoLanguageSC, "btnItalianoLanguageSC");
            this.btnItalianoLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnJapaneseLanguageSC
            // 
            this.btnJapaneseLanguageSC.Name = "btnJapaneseLanguageSC";
            resources.ApplyResources(this.btnJapaneseLanguageSC, "btnJapaneseLanguageSC");
            this.btnJapaneseLanguageSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnHelpSC
            // 
            this.btnHelpSC.Image = ((System.Drawing.Image)(resources.GetObject("btnHelpSC.Image")));
            this.btnHelpSC.Name = "btnHelpSC";
            this.btnHelpSC.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            resources.ApplyResources(this.btnHelpSC, "btnHelpSC");
            this.btnHelpSC.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // startButton
            // 
            this.startButton.AutoExpandOnClick = true;
            this.startButton.CanCustomize = false;
            this.startButton.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.startButton.Image = ((System.Drawing.Image)(resources.GetObject("startButton.Image")));
            this.startButton.ImagePaddingHorizontal = 2;
            this.startButton.ImagePaddingVertical = 2;
            this.startButton.KeyTips = "F";
            this.startButton.Name = "startButton";
            this.startButton.ShowSubItems = false;
            this.startButton.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icStartContainer});
            resources.ApplyResources(this.startButton, "startButton");
            // 
            // icStartContainer
            // 
            this.icStartContainer.BackgroundStyle.Class = "RibbonFileMenuContainer";
            this.icStartContainer.CanCustomize = false;
            this.icStartContainer.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icStartContainer.Name = "icStartContainer";
            this.icStartContainer.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icStartMenuTop,
            this.icStartMenuBottom});
            // 
            // icStartMenuTop
            // 
            this.icStartMenuTop.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.icStartMenuTop.CanCustomize = false;
            this.icStartMenuTop.ItemSpacing = 0;
            this.icStartMenuTop.Name = "icStartMenuTop";
            this.icStartMenuTop.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icStartButtons,
            this.icRecentDocuments});
            // 
            // icStartButtons
            // 
            this.icStartButtons.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            this.icStartButtons.CanCustomize = false;
            this.icStartButtons.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icStartButtons.MinimumSize = new System.Drawing.Size(120, 0);
            this.icStartButtons.Name = "icStartButtons";
            this.icStartButtons.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNewStart,
            this.btnOpenStart,
            this.btnImportStart,
            this.btnSaveStart,
            this.btnSaveAsStart,
            this.btnPrintStart,
            this.btnSendbyMailStart,
            this.btnExportStart,
            this.btnPublishStart,
            this.btnRegisterStart});
            // 
            // btnNewStart
            // 
            this.btnNewStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnNewStart.Image = ((System.Drawing.Image)(resources.GetObject("btnNewStart.Image")));
            this.btnNewStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnNewStart.ImageSmall")));
            this.btnNewStart.Name = "btnNewStart";
            resources.ApplyResources(this.btnNewStart, "btnNewStart");
            this.btnNewStart.SubItemsExpandWidth = 24;
            this.btnNewStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnOpenStart
            // 
            this.btnOpenStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnOpenStart.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenStart.Image")));
            this.btnOpenStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnOpenStart.ImageSmall")));
            this.btnOpenStart.Name = "btnOpenStart";
            resources.ApplyResources(this.btnOpenStart, "btnOpenStart");
            this.btnOpenStart.SubItemsExpandWidth = 24;
            this.btnOpenStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnImportStart
            // 
            this.btnImportStart.AutoExpandOnClick = true;
            this.btnImportStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportStart.CanCustomize = false;
            this.btnImportStart.Image = ((System.Drawing.Image)(resources.GetObject("btnImportStart.Image")));
            this.btnImportStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportStart.ImageSmall")));
            this.btnImportStart.KeyTips = "W";
            this.btnImportStart.Name = "btnImportStart";
            resources.ApplyResources(this.btnImportStart, "btnImportStart");
            this.btnImportStart.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer21});
            this.btnImportStart.SubItemsExpandWidth = 24;
            this.btnImportStart.ExpandChange += new System.EventHandler(this.onStartButtonItemExpandChange);
            // 
            // itemContainer21
            // 
            this.itemContainer21.ItemSpacing = 4;
            this.itemContainer21.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer21.MinimumSize = new System.Drawing.Size(279, 391);
            this.itemContainer21.Name = "itemContainer21";
            this.itemContainer21.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblImportTitleStart,
            this.btnImportVisioStart,
            this.btnImportXPDLStart,
            this.btnImportAttributesStart});
            // 
            // lblImportTitleStart
            // 
            this.lblImportTitleStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblImportTitleStart.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.lblImportTitleStart.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lblImportTitleStart.CanCustomize = false;
            this.lblImportTitleStart.Name = "lblImportTitleStart";
            this.lblImportTitleStart.PaddingBottom = 5;
            this.lblImportTitleStart.PaddingLeft = 5;
            this.lblImportTitleStart.PaddingRight = 5;
            this.lblImportTitleStart.PaddingTop = 5;
            resources.ApplyResources(this.lblImportTitleStart, "lblImportTitleStart");
            this.lblImportTitleStart.Width = 280;
            this.lblImportTitleStart.WordWrap = true;
            // 
            // btnImportVisioStart
            // 
            this.btnImportVisioStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportVisioStart.Image = ((System.Drawing.Image)(resources.GetObject("btnImportVisioStart.Image")));
            this.btnImportVisioStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportVisioStart.ImageSmall")));
            this.btnImportVisioStart.Name = "btnImportVisioStart";
            resources.ApplyResources(this.btnImportVisioStart, "btnImportVisioStart");
            this.btnImportVisioStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnImportXPDLStart
            // 
            this.btnImportXPDLStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportXPDLStart.Image = ((System.Drawing.Image)(resources.GetObject("btnImportXPDLStart.Image")));
            this.btnImportXPDLStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportXPDLStart.ImageSmall")));
            this.btnImportXPDLStart.KeyTips = "X";
            this.btnImportXPDLStart.Name = "btnImportXPDLStart";
            resources.ApplyResources(this.btnImportXPDLStart, "btnImportXPDLStart");
            this.btnImportXPDLStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnImportAttributesStart
            // 
            this.btnImportAttributesStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnImportAttributesStart.Image = ((System.Drawing.Image)(resources.GetObject("btnImportAttributesStart.Image")));
            this.btnImportAttributesStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnImportAttributesStart.ImageSmall")));
            this.btnImportAttributesStart.KeyTips = "A";
            this.btnImportAttributesStart.Name = "btnImportAttributesStart";
            resources.ApplyResources(this.btnImportAttributesStart, "btnImportAttributesStart");
            this.btnImportAttributesStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSaveStart
            // 
            this.btnSaveStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSaveStart.CanCustomize = false;
            this.btnSaveStart.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveStart.Image")));
            this.btnSaveStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSaveStart.ImageSmall")));
            this.btnSaveStart.Name = "btnSaveStart";
            resources.ApplyResources(this.btnSaveStart, "btnSaveStart");
            this.btnSaveStart.SubItemsExpandWidth = 24;
            this.btnSaveStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSaveAsStart
            // 
            this.btnSaveAsStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSaveAsStart.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveAsStart.Image")));
            this.btnSaveAsStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSaveAsStart.ImageSmall")));
            this.btnSaveAsStart.Name = "btnSaveAsStart";
            resources.ApplyResources(this.btnSaveAsStart, "btnSaveAsStart");
            this.btnSaveAsStart.SubItemsExpandWidth = 24;
            this.btnSaveAsStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnPrintStart
            // 
            this.btnPrintStart.BeginGroup = true;
            this.btnPrintStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPrintStart.CanCustomize = false;
            this.btnPrintStart.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintStart.Image")));
            this.btnPrintStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnPrintStart.ImageSmall")));
            this.btnPrintStart.Name = "btnPrintStart";
            resources.ApplyResources(this.btnPrintStart, "btnPrintStart");
            this.btnPrintStart.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer22});
            this.btnPrintStart.SubItemsExpandWidth = 24;
            this.btnPrintStart.ExpandChange += new System.EventHandler(this.onStartButtonItemExpandChange);
            this.btnPrintStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer22
            // 
            this.itemContainer22.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer22.MinimumSize = new System.Drawing.Size(279, 391);
            this.itemContainer22.Name = "itemContainer22";
            this.itemContainer22.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblPrintTitleStart,
            this.btnPrintStart2,
            this.btnQuickPrintStart,
            this.btnPrintPreviewStart});
            // 
            // lblPrintTitleStart
            // 
            this.lblPrintTitleStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblPrintTitleStart.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.lblPrintTitleStart.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lblPrintTitleStart.CanCustomize = false;
            this.lblPrintTitleStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.lblPrintTitleStart.Name = "lblPrintTitleStart";
            this.lblPrintTitleStart.PaddingBottom = 5;
            this.lblPrintTitleStart.PaddingLeft = 5;
            this.lblPrintTitleStart.PaddingRight = 5;
            this.lblPrintTitleStart.PaddingTop = 5;
            this.lblPrintTitleStart.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            resources.ApplyResources(this.lblPrintTitleStart, "lblPrintTitleStart");
            this.lblPrintTitleStart.Width = 280;
            this.lblPrintTitleStart.WordWrap = true;
            // 
            // btnPrintStart2
            // 
            this.btnPrintStart2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPrintStart2.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintStart2.Image")));
            this.btnPrintStart2.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnPrintStart2.ImageSmall")));
            this.btnPrintStart2.Name = "btnPrintStart2";
            resources.ApplyResources(this.btnPrintStart2, "btnPrintStart2");
            this.btnPrintStart2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnQuickPrintStart
            // 
            this.btnQuickPrintStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnQuickPrintStart.CanCustomize = false;
            this.btnQuickPrintStart.Image = ((System.Drawing.Image)(resources.GetObject("btnQuickPrintStart.Image")));
            this.btnQuickPrintStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnQuickPrintStart.ImageSmall")));
            this.btnQuickPrintStart.Name = "btnQuickPrintStart";
            resources.ApplyResources(this.btnQuickPrintStart, "btnQuickPrintStart");
            this.btnQuickPrintStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnPrintPreviewStart
            // 
            this.btnPrintPreviewStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPrintPreviewStart.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintPreviewStart.Image")));
            this.btnPrintPreviewStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnPrintPreviewStart.ImageSmall")));
            this.btnPrintPreviewStart.Name = "btnPrintPreviewStart";
            this.btnPrintPreviewStart.SubItemsExpandWidth = 24;
            resources.ApplyResources(this.btnPrintPreviewStart, "btnPrintPreviewStart");
            this.btnPrintPreviewStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSendbyMailStart
            // 
            this.btnSendbyMailStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSendbyMailStart.CanCustomize = false;
            this.btnSendbyMailStart.Image = ((System.Drawing.Image)(resources.GetObject("btnSendbyMailStart.Image")));
            this.btnSendbyMailStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSendbyMailStart.ImageSmall")));
            this.btnSendbyMailStart.Name = "btnSendbyMailStart";
            resources.ApplyResources(this.btnSendbyMailStart, "btnSendbyMailStart");
            this.btnSendbyMailStart.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer24});
            this.btnSendbyMailStart.SubItemsExpandWidth = 24;
            this.btnSendbyMailStart.ExpandChange += new System.EventHandler(this.onStartButtonItemExpandChange);
            this.btnSendbyMailStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // itemContainer24
            // 
            this.itemContainer24.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer24.MinimumSize = new System.Drawing.Size(279, 391);
            this.itemContainer24.Name = "itemContainer24";
            this.itemContainer24.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblSendTitleStart,
            this.btnSendbyMailStart2,
            this.btnSendImagesStart,
            this.btnSendXPDLStart});
            // 
            // lblSendTitleStart
            // 
            this.lblSendTitleStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblSendTitleStart.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.lblSendTitleStart.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lblSendTitleStart.CanCustomize = false;
            this.lblSendTitleStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.lblSendTitleStart.Name = "lblSendTitleStart";
            this.lblSendTitleStart.PaddingBottom = 5;
            this.lblSendTitleStart.PaddingLeft = 5;
            this.lblSendTitleStart.PaddingRight = 5;
            this.lblSendTitleStart.PaddingTop = 5;
            this.lblSendTitleStart.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            resources.ApplyResources(this.lblSendTitleStart, "lblSendTitleStart");
            this.lblSendTitleStart.Width = 280;
            this.lblSendTitleStart.WordWrap = true;
            // 
            // btnSendbyMailStart2
            // 
            this.btnSendbyMailStart2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSendbyMailStart2.Image = ((System.Drawing.Image)(resources.GetObject("btnSendbyMailStart2.Image")));
            this.btnSendbyMailStart2.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSendbyMailStart2.ImageSmall")));
            this.btnSendbyMailStart2.Name = "btnSendbyMailStart2";
            resources.ApplyResources(this.btnSendbyMailStart2, "btnSendbyMailStart2");
            this.btnSendbyMailStart2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSendImagesStart
            // 
            this.btnSendImagesStart.BeginGroup = true;
            this.btnSendImagesStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSendImagesStart.Image = ((System.Drawing.Image)(resources.GetObject("btnSendImagesStart.Image")));
            this.btnSendImagesStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSendImagesStart.ImageSmall")));
            this.btnSendImagesStart.Name = "btnSendImagesStart";
            resources.ApplyResources(this.btnSendImagesStart, "btnSendImagesStart");
            this.btnSendImagesStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSendXPDLStart
            // 
            this.btnSendXPDLStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSendXPDLStart.Image = ((System.Drawing.Image)(resources.GetObject("btnSendXPDLStart.Image")));
            this.btnSendXPDLStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnSendXPDLStart.ImageSmall")));
            this.btnSendXPDLStart.Name = "btnSendXPDLStart";
            resources.ApplyResources(this.btnSendXPDLStart, "btnSendXPDLStart");
            this.btnSendXPDLStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportStart
            // 
            this.btnExportStart.AutoExpandOnClick = true;
            this.btnExportStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportStart.CanCustomize = false;
            this.btnExportStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportStart.Image")));
            this.btnExportStart.Name = "btnExportStart";
            resources.ApplyResources(this.btnExportStart, "btnExportStart");
            this.btnExportStart.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer23});
            this.btnExportStart.SubItemsExpandWidth = 24;
            this.btnExportStart.ExpandChange += new System.EventHandler(this.onStartButtonItemExpandChange);
            // 
            // itemContainer23
            // 
            this.itemContainer23.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer23.MinimumSize = new System.Drawing.Size(279, 391);
            this.itemContainer23.Name = "itemContainer23";
            this.itemContainer23.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblExportTitleStart,
            this.btnExportImageStart,
            this.btnExportWordStart,
            this.btnExportPDFStart,
            this.btnExportVisioStart,
            this.btnExportXPDLStart,
            this.btnExportAttributesStart});
            // 
            // lblExportTitleStart
            // 
            this.lblExportTitleStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblExportTitleStart.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.lblExportTitleStart.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lblExportTitleStart.CanCustomize = false;
            this.lblExportTitleStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.lblExportTitleStart.Name = "lblExportTitleStart";
            this.lblExportTitleStart.PaddingBottom = 5;
            this.lblExportTitleStart.PaddingLeft = 5;
            this.lblExportTitleStart.PaddingRight = 5;
            this.lblExportTitleStart.PaddingTop = 5;
            this.lblExportTitleStart.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            resources.ApplyResources(this.lblExportTitleStart, "lblExportTitleStart");
            this.lblExportTitleStart.Width = 280;
            this.lblExportTitleStart.WordWrap = true;
            // 
            // btnExportImageStart
            // 
            this.btnExportImageStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportImageStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportImageStart.Image")));
            this.btnExportImageStart.ImagePaddingVertical = 0;
            this.btnExportImageStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportImageStart.ImageSmall")));
            this.btnExportImageStart.Name = "btnExportImageStart";
            resources.ApplyResources(this.btnExportImageStart, "btnExportImageStart");
            this.btnExportImageStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportWordStart
            // 
            this.btnExportWordStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportWordStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportWordStart.Image")));
            this.btnExportWordStart.ImagePaddingVertical = 0;
            this.btnExportWordStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportWordStart.ImageSmall")));
            this.btnExportWordStart.Name = "btnExportWordStart";
            resources.ApplyResources(this.btnExportWordStart, "btnExportWordStart");
            this.btnExportWordStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportPDFStart
            // 
            this.btnExportPDFStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportPDFStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportPDFStart.Image")));
            this.btnExportPDFStart.ImagePaddingVertical = 0;
            this.btnExportPDFStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportPDFStart.ImageSmall")));
            this.btnExportPDFStart.Name = "btnExportPDFStart";
            resources.ApplyResources(this.btnExportPDFStart, "btnExportPDFStart");
            this.btnExportPDFStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportVisioStart
            // 
            this.btnExportVisioStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportVisioStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportVisioStart.Image")));
            this.btnExportVisioStart.ImagePaddingVertical = 0;
            this.btnExportVisioStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportVisioStart.ImageSmall")));
            this.btnExportVisioStart.Name = "btnExportVisioStart";
            resources.ApplyResources(this.btnExportVisioStart, "btnExportVisioStart");
            this.btnExportVisioStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportXPDLStart
            // 
            this.btnExportXPDLStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportXPDLStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportXPDLStart.Image")));
            this.btnExportXPDLStart.ImagePaddingVertical = 0;
            this.btnExportXPDLStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportXPDLStart.ImageSmall")));
            this.btnExportXPDLStart.Name = "btnExportXPDLStart";
            resources.ApplyResources(this.btnExportXPDLStart, "btnExportXPDLStart");
            this.btnExportXPDLStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportAttributesStart
            // 
            this.btnExportAttributesStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportAttributesStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportAttributesStart.Image")));
            this.btnExportAttributesStart.ImagePaddingVertical = 0;
            this.btnExportAttributesStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportAttributesStart.ImageSmall")));
            this.btnExportAttributesStart.Name = "btnExportAttributesStart";
            resources.ApplyResources(this.btnExportAttributesStart, "btnExportAttributesStart");
            this.btnExportAttributesStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnPublishStart
            // 
            this.btnPublishStart.AutoExpandOnClick = true;
            this.btnPublishStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPublishStart.CanCustomize = false;
            this.btnPublishStart.Image = ((System.Drawing.Image)(resources.GetObject("btnPublishStart.Image")));
            this.btnPublishStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnPublishStart.ImageSmall")));
            this.btnPublishStart.Name = "btnPublishStart";
            resources.ApplyResources(this.btnPublishStart, "btnPublishStart");
            this.btnPublishStart.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer27});
            this.btnPublishStart.SubItemsExpandWidth = 24;
            this.btnPublishStart.ExpandChange += new System.EventHandler(this.onStartButtonItemExpandChange);
            // 
            // itemContainer27
            // 
            this.itemContainer27.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer27.MinimumSize = new System.Drawing.Size(279, 391);
            this.itemContainer27.Name = "itemContainer27";
            this.itemContainer27.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblPublishTitleStart,
            this.btnExportHTMLStart,
            this.btnExportSharepointStart,
            this.btnExportWikiStart});
            // 
            // lblPublishTitleStart
            // 
            this.lblPublishTitleStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.lblPublishTitleStart.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.lblPublishTitleStart.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lblPublishTitleStart.CanCustomize = false;
            this.lblPublishTitleStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.lblPublishTitleStart.Name = "lblPublishTitleStart";
            this.lblPublishTitleStart.PaddingBottom = 5;
            this.lblPublishTitleStart.PaddingLeft = 5;
            this.lblPublishTitleStart.PaddingRight = 5;
            this.lblPublishTitleStart.PaddingTop = 5;
            this.lblPublishTitleStart.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            resources.ApplyResources(this.lblPublishTitleStart, "lblPublishTitleStart");
            this.lblPublishTitleStart.Width = 280;
            this.lblPublishTitleStart.WordWrap = true;
            // 
            // btnExportHTMLStart
            // 
            this.btnExportHTMLStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportHTMLStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportHTMLStart.Image")));
            this.btnExportHTMLStart.ImagePaddingVertical = 0;
            this.btnExportHTMLStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportHTMLStart.ImageSmall")));
            this.btnExportHTMLStart.Name = "btnExportHTMLStart";
            resources.ApplyResources(this.btnExportHTMLStart, "btnExportHTMLStart");
            this.btnExportHTMLStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportSharepointStart
            // 
            this.btnExportSharepointStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportSharepointStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportSharepointStart.Image")));
            this.btnExportSharepointStart.ImagePaddingVertical = 0;
            this.btnExportSharepointStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportSharepointStart.ImageSmall")));
            this.btnExportSharepointStart.Name = "btnExportSharepointStart";
            resources.ApplyResources(this.btnExportSharepointStart, "btnExportSharepointStart");
            this.btnExportSharepointStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnExportWikiStart
            // 
            this.btnExportWikiStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportWikiStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExportWikiStart.Image")));
            this.btnExportWikiStart.ImagePaddingVertical = 0;
            this.btnExportWikiStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnExportWikiStart.ImageSmall")));
            this.btnExportWikiStart.Name = "btnExportWikiStart";
            resources.ApplyResources(this.btnExportWikiStart, "btnExportWikiStart");
            this.btnExportWikiStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRegisterStart
            // 
            this.btnRegisterStart.BeginGroup = true;
            this.btnRegisterStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRegisterStart.Image = ((System.Drawing.Image)(resources.GetObject("btnRegisterStart.Image")));
            this.btnRegisterStart.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnRegisterStart.ImageSmall")));
            this.btnRegisterStart.Name = "btnRegisterStart";
            resources.ApplyResources(this.btnRegisterStart, "btnRegisterStart");
            this.btnRegisterStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // icRecentDocuments
            // 
            this.icRecentDocuments.BackgroundStyle.Class = "RibbonFileMenuColumnTwoContainer";
            this.icRecentDocuments.CanCustomize = false;
            this.icRecentDocuments.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icRecentDocuments.MinimumSize = new System.Drawing.Size(280, 0);
            this.icRecentDocuments.Name = "icRecentDocuments";
            this.icRecentDocuments.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.liRecentProjects,
            this.btnRecentProject1,
            this.btnRecentProject2,
            this.btnRecentProject3,
            this.btnRecentProject4,
            this.btnRecentProject5,
            this.btnRecentProject6,
            this.btnRecentProject7,
            this.btnRecentProject8,
            this.btnRecentProject9,
            this.btnRecentProject10});
            // 
            // liRecentProjects
            // 
            this.liRecentProjects.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.liRecentProjects.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.liRecentProjects.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.liRecentProjects.CanCustomize = false;
            this.liRecentProjects.Name = "liRecentProjects";
            this.liRecentProjects.PaddingBottom = 5;
            this.liRecentProjects.PaddingLeft = 5;
            this.liRecentProjects.PaddingRight = 5;
            this.liRecentProjects.PaddingTop = 5;
            resources.ApplyResources(this.liRecentProjects, "liRecentProjects");
            this.liRecentProjects.Width = 280;
            // 
            // btnRecentProject1
            // 
            this.btnRecentProject1.CanCustomize = false;
            this.btnRecentProject1.Name = "btnRecentProject1";
            resources.ApplyResources(this.btnRecentProject1, "btnRecentProject1");
            this.btnRecentProject1.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject2
            // 
            this.btnRecentProject2.CanCustomize = false;
            this.btnRecentProject2.Name = "btnRecentProject2";
            resources.ApplyResources(this.btnRecentProject2, "btnRecentProject2");
            this.btnRecentProject2.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject3
            // 
            this.btnRecentProject3.CanCustomize = false;
            this.btnRecentProject3.Name = "btnRecentProject3";
            resources.ApplyResources(this.btnRecentProject3, "btnRecentProject3");
            this.btnRecentProject3.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject4
            // 
            this.btnRecentProject4.CanCustomize = false;
            this.btnRecentProject4.Name = "btnRecentProject4";
            resources.ApplyResources(this.btnRecentProject4, "btnRecentProject4");
            this.btnRecentProject4.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject5
            // 
            this.btnRecentProject5.CanCustomize = false;
            this.btnRecentProject5.Name = "btnRecentProject5";
            resources.ApplyResources(this.btnRecentProject5, "btnRecentProject5");
            this.btnRecentProject5.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject6
            // 
            this.btnRecentProject6.CanCustomize = false;
            this.btnRecentProject6.Name = "btnRecentProject6";
            resources.ApplyResources(this.btnRecentProject6, "btnRecentProject6");
            this.btnRecentProject6.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject7
            // 
            this.btnRecentProject7.CanCustomize = false;
            this.btnRecentProject7.Name = "btnRecentProject7";
            resources.ApplyResources(this.btnRecentProject7, "btnRecentProject7");
            this.btnRecentProject7.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject8
            // 
            this.btnRecentProject8.CanCustomize = false;
            this.btnRecentProject8.Name = "btnRecentProject8";
            resources.ApplyResources(this.btnRecentProject8, "btnRecentProject8");
            this.btnRecentProject8.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject9
            // 
            this.btnRecentProject9.CanCustomize = false;
            this.btnRecentProject9.Name = "btnRecentProject9";
            resources.ApplyResources(this.btnRecentProject9, "btnRecentProject9");
            this.btnRecentProject9.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRecentProject10
            // 
            this.btnRecentProject10.CanCustomize = false;
            this.btnRecentProject10.Name = "btnRecentProject10";
            resources.ApplyResources(this.btnRecentProject10, "btnRecentProject10");
            this.btnRecentProject10.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // icStartMenuBottom
            // 
            this.icStartMenuBottom.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            this.icStartMenuBottom.CanCustomize = false;
            this.icStartMenuBottom.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.icStartMenuBottom.Name = "icStartMenuBottom";
            this.icStartMenuBottom.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExitStart});
            // 
            // btnExitStart
            // 
            this.btnExitStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExitStart.Image = ((System.Drawing.Image)(resources.GetObject("btnExitStart.Image")));
            this.btnExitStart.Name = "btnExitStart";
            this.btnExitStart.SubItemsExpandWidth = 24;
            resources.ApplyResources(this.btnExitStart, "btnExitStart");
            this.btnExitStart.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnNew
            // 
            this.btnNew.CanCustomize = false;
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.KeyTips = "1";
            this.btnNew.Name = "btnNew";
            this.btnNew.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlN);
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnOpen
            // 
            this.btnOpen.CanCustomize = false;
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.KeyTips = "2";
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlO);
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnSave
            // 
            this.btnSave.CanCustomize = false;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.KeyTips = "3";
            this.btnSave.Name = "btnSave";
            this.btnSave.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnQuickPrint
            // 
            this.btnQuickPrint.CanCustomize = false;
            this.btnQuickPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnQuickPrint.Image")));
            this.btnQuickPrint.KeyTips = "4";
            this.btnQuickPrint.Name = "btnQuickPrint";
            resources.ApplyResources(this.btnQuickPrint, "btnQuickPrint");
            this.btnQuickPrint.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnUndo
            // 
            this.btnUndo.CanCustomize = false;
            this.btnUndo.Enabled = false;
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.KeyTips = "5";
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnRedo
            // 
            this.btnRedo.CanCustomize = false;
            this.btnRedo.Enabled = false;
            this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
            this.btnRedo.KeyTips = "6";
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.Click += new System.EventHandler(this.onToolbarElementClick);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // barManager
            // 
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.barManager.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.barManager.BottomDockSite = this.dockSiteBottom;
            this.barManager.EnableFullSizeDock = false;
            this.barManager.FillDockSite = this.dockSiteDocuments;
            this.barManager.LeftDockSite = this.dockSiteLeft;
            this.barManager.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.barManager.ParentForm = this;
            this.barManager.RightDockSite = this.dockSiteRight;
            this.barManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barManager.ToolbarBottomDockSite = this.dockSite8;
            this.barManager.ToolbarLeftDockSite = this.dockSite5;
            this.barManager.ToolbarRightDockSite = this.dockSite6;
            this.barManager.ToolbarTopDockSite = this.dockSite7;
            this.barManager.TopDockSite = this.dockSite3;
            this.barManager.BarDock += new System.EventHandler(this.onBarManagerBarDock);
            this.barManager.DockTabClosing += new DevComponents.DotNetBar.DockTabClosingEventHandler(this.onBarManagerDockTabClosing);
            this.barManager.DockTabChange += new DevComponents.DotNetBar.DotNetBarManager.DockTabChangeEventHandler(this.onBarManagerDockTabChange);
            // 
            // dockSiteBottom
            // 
            this.dockSiteBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSiteBottom.Controls.Add(this.barValidations);
            this.dockSiteBottom.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.barValidations, 875, 233)}, DevComponents.DotNetBar.eOrientation.Vertical);
            resources.ApplyResources(this.dockSiteBottom, "dockSiteBottom");
            this.dockSiteBottom.Name = "dockSiteBottom";
            this.dockSiteBottom.TabStop = false;
            // 
            // barValidations
            // 
            this.barValidations.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barValidations.CanCustomize = false;
            this.barValidations.CanHide = true;
            this.barValidations.Controls.Add(this.pdcValidations);
            this.barValidations.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.barValidations.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dciValidations});
            this.barValidations.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            resources.ApplyResources(this.barValidations, "barValidations");
            this.barValidations.Name = "barValidations";
            this.barValidations.Stretch = true;
            this.barValidations.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barValidations.TabStop = false;
            // 
            // pdcValidations
            // 
            this.pdcValidations.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pdcValidations.Controls.Add(this.diagramValidator);
            resources.ApplyResources(this.pdcValidations, "pdcValidations");
            this.pdcValidations.Name = "pdcValidations";
            this.pdcValidations.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pdcValidations.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DockSiteBackgroundColor;
            this.pdcValidations.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DockSiteBackgroundColor2;
            this.pdcValidations.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.pdcValidations.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pdcValidations.Style.GradientAngle = 90;
            // 
            // diagramValidator
            // 
            resources.ApplyResources(this.diagramValidator, "diagramValidator");
            this.diagramValidator.Name = "diagramValidator";
            this.diagramValidator.MessageDoubleClick += new System.EventHandler<PrireNor.PM.UI.Controls.Validation.MessageEventArgs>(this.onDiagramValidatorMessageDoubleClick);
            // 
            // dciValidations
            // 
            this.dciValidations.Control = this.pdcValidations;
            this.dciValidations.Name = "dciValidations";
            resources.ApplyResources(this.dciValidations, "dciValidations");
            // 
            // dockSiteDocuments
            // 
            this.dockSiteDocuments.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSiteDocuments.Controls.Add(this.barDocuments);
            this.dockSiteDocuments.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.barDocuments, 875, 281)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            resources.ApplyResources(this.dockSiteDocuments, "dockSiteDocuments");
            this.dockSiteDocuments.Name = "dockSiteDocuments";
            this.dockSiteDocuments.TabStop = false;
            // 
            // barDocuments
            // 
            this.barDocuments.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barDocuments.AlwaysDisplayDockTab = true;
            this.barDocuments.CanCustomize = false;
            this.barDocuments.CanDockBottom = false;
            this.barDocuments.CanDockDocument = true;
            this.barDocuments.CanDockLeft = false;
            this.barDocuments.CanDockRight = false;
            this.barDocuments.CanDockTop = false;
            this.barDocuments.CanReorderTabs = false;
            this.barDocuments.CanUndock = false;
            this.barDocuments.Controls.Add(this.tcDocuments);
            this.barDocuments.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            resources.ApplyResources(this.barDocuments, "barDocuments");
            this.barDocuments.Name = "barDocuments";
            this.barDocuments.Stretch = true;
            this.barDocuments.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barDocuments.TabNavigation = true;
            this.barDocuments.TabStop = false;
            // 
            // tcDocuments
            // 
            this.tcDocuments.BackColor = System.Drawing.Color.Transparent;
            this.tcDocuments.CanReorderTabs = true;
            this.tcDocuments.Controls.Add(this.tcpNewDocument);
            resources.ApplyResources(this.tcDocuments, "tcDocuments");
            this.tcDocuments.Name = "tcDocuments";
            this.tcDocuments.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tcDocuments.SelectedTabIndex = 0;
            this.tcDocuments.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tcDocuments.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
            this.tcDocuments.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tcDocuments.Tabs.Add(this.tiNewDocumentTab);
            this.tcDocuments.SelectedTabChanging += new DevComponents.DotNetBar.TabStrip.SelectedTabChangingEventHandler(this.onTabControlDocumentsSelectedTabChanging);
            // 
            // tcpNewDocument
            // 
            this.tcpNewDocument.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            resources.ApplyResources(this.tcpNewDocument, "tcpNewDocument");
            this.tcpNewDocument.Name = "tcpNewDocument";
            this.tcpNewDocument.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tcpNewDocument.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tcpNewDocument.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tcpNewDocument.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tcpNewDocument.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Top)));
            this.tcpNewDocument.Style.GradientAngle = -90;
            this.tcpNewDocument.TabItem = this.tiNewDocumentTab;
            // 
            // tiNewDocumentTab
            // 
            this.tiNewDocumentTab.AttachedControl = this.tcpNewDocument;
            this.tiNewDocumentTab.Name = "tiNewDocumentTab";
            resources.ApplyResources(this.tiNewDocumentTab, "tiNewDocumentTab");
            this.tiNewDocumentTab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onNewDocumentTabMouseDown);
            // 
            // dockSiteLeft
            // 
            this.dockSiteLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSiteLeft.Controls.Add(this.barStencil);
            this.dockSiteLeft.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.barStencil, 92, 517)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            resources.ApplyResources(this.dockSiteLeft, "dockSiteLeft");
            this.dockSiteLeft.MinimumSize = new System.Drawing.Size(95, 0);
            this.dockSiteLeft.Name = "dockSiteLeft";
            this.dockSiteLeft.TabStop = false;
            this.dockSiteLeft.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.onDockSiteLeftControlAdded);
            this.dockSiteLeft.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.onDockSiteLeftControlRemoved);
            // 
            // barStencil
            // 
            this.barStencil.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barStencil.CanCustomize = false;
            this.barStencil.CanDockBottom = false;
            this.barStencil.CanDockTop = false;
            this.barStencil.Controls.Add(this.panStencil);
            this.barStencil.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.barStencil.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dciStencil});
            this.barStencil.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            resources.ApplyResources(this.barStencil, "barStencil");
            this.barStencil.MinimumSize = new System.Drawing.Size(92, 0);
            this.barStencil.Name = "barStencil";
            this.barStencil.Stretch = true;
            this.barStencil.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barStencil.TabStop = false;
            // 
            // panStencil
            // 
            this.panStencil.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panStencil.Controls.Add(this.bpmnStencil);
            resources.ApplyResources(this.panStencil, "panStencil");
            this.panStencil.Name = "panStencil";
            this.panStencil.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panStencil.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DockSiteBackgroundColor;
            this.panStencil.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.DockSiteBackgroundColor2;
            this.panStencil.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panStencil.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panStencil.Style.GradientAngle = 90;
            // 
            // bpmnStencil
            // 
            resources.ApplyResources(this.bpmnStencil, "bpmnStencil");
            this.bpmnStencil.MinimumSize = new System.Drawing.Size(80, 0);
            this.bpmnStencil.Name = "bpmnStencil";
            this.bpmnStencil.ItemMouseDown += new System.EventHandler<PrireNor.PM.UI.Controls.Stencil.StencilItemEventArgs>(this.onStencilItemMouseDown);
            // 
            // dciStencil
            // 
            this.dciStencil.Control = this.panStencil;
            this.dciStencil.Name = "dciStencil";
            resources.ApplyResources(this.dciStencil, "dciStencil");
            // 
            // dockSiteRight
            // 
            this.dockSiteRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSiteRight, "dockSiteRight");
            this.dockSiteRight.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSiteRight.Name = "dockSiteRight";
            this.dockSiteRight.TabStop = false;
            this.dockSiteRight.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.onDockSiteRightControlAdded);
            this.dockSiteRight.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.onDockSiteRightControlRemoved);
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite8, "dockSite8");
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite5, "dockSite5");
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite6, "dockSite6");
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite7, "dockSite7");
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite3, "dockSite3");
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.TabStop = false;
            // 
            // barStatus
            // 
            this.barStatus.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.barStatus.Controls.Add(this.slider);
            resources.ApplyResources(this.barStatus, "barStatus");
            this.barStatus.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ContainerHandle;
            this.barStatus.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnBack,
            this.controlContainerItem3,
            this.itemContainer25});
            this.barStatus.Name = "barStatus";
            this.barStatus.ShowToolTips = false;
            this.barStatus.Stretch = true;
            this.barStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barStatus.TabStop = false;
            // 
            // slider
            // 
            resources.ApplyResources(this.slider, "slider");
            this.slider.BackColor = System.Drawing.Color.Transparent;
            this.slider.Maximum = 400;
            this.slider.Name = "slider";
            this.slider.Value = 0;
            this.slider.ValueChanged += new System.EventHandler(this.onToolbarElementClick);
            // 
            // btnBack
            // 
            this.btnBack.Image = ((System.Drawing.Image)(resources.GetObject("btnBack.Image")));
            this.btnBack.Name = "btnBack";
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Visible = false;
            // 
            // controlContainerItem3
            // 
            this.controlContainerItem3.AllowItemResize = false;
            this.controlContainerItem3.Control = this.slider;
            this.controlContainerItem3.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.controlContainerItem3.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem3.Name = "controlContainerItem3";
            // 
            // itemContainer25
            // 
            this.itemContainer25.CanCustomize = false;
            this.itemContainer25.Name = "itemContainer25";
            this.itemContainer25.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnFit2,
            this.btnPan2,
            this.btnPresentation});
            // 
            // btnFit2
            // 
            this.btnFit2.BeginGroup = true;
            this.btnFit2.Image = ((System.Drawing.Image)(resources.GetObject("btnFit2.Image")));
            this.btnFit2.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.btnFit2.KeyTips = "FG";
            this.btnFit2.Name = "btnFit2";
            this.btnFit2.Click += new System.EventHandler(this.onToolbarElementClick);
            resources.ApplyResources(this.btnFit2, "btnFit2");
            // 
            // btnPan2
            // 
            this.btnPan2.BeginGroup = true;
            this.btnPan2.Image = ((System.Drawing.Image)(resources.GetObject("btnPan2.Image")));
            this.btnPan2.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.btnPan2.KeyTips = "FK";
            this.btnPan2.Name = "btnPan2";
            this.btnPan2.Click += new System.EventHandler(this.onToolbarElementClick);
            resources.ApplyResources(this.btnPan2, "btnPan2");
            // 
            // btnPresentation
            // 
            this.btnPresentation.BeginGroup = true;
            this.btnPresentation.Image = ((System.Drawing.Image)(resources.GetObject("btnPresentation.Image")));
            this.btnPresentation.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Center;
            this.btnPresentation.Name = "btnPresentation";
            this.btnPresentation.Click += new System.EventHandler(this.onToolbarElementClick);
            resources.ApplyResources(this.btnPresentation, "btnPresentation");
            // 
            // tooltipHelp
            // 
            this.tooltipHelp.DefaultFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tooltipHelp.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.tooltipHelp.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(this.tooltipHelp_BeforeTooltipDisplay);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = true;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = true;
            this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            // 
            // comboItem9
            // 
            resources.ApplyResources(this.comboItem9, "comboItem9");
            // 
            // comboItem10
            // 
            resources.ApplyResources(this.comboItem10, "comboItem10");
            // 
            // comboItem11
            // 
            resources.ApplyResources(this.comboItem11, "comboItem11");
            // 
            // comboItem12
            // 
            resources.ApplyResources(this.comboItem12, "comboItem12");
            // 
            // comboItem13
            // 
            resources.ApplyResources(this.comboItem13, "comboItem13");
            // 
            // comboItem14
            // 
            resources.ApplyResources(this.comboItem14, "comboItem14");
            // 
            // comboItem15
            // 
            resources.ApplyResources(this.comboItem15, "comboItem15");
            // 
            // comboItem16
            // 
            resources.ApplyResources(this.comboItem16, "comboItem16");
            // 
            // comboItem17
            // 
            resources.ApplyResources(this.comboItem17, "comboItem17");
            // 
            // comboItem18
            // 
            resources.ApplyResources(this.comboItem18, "comboItem18");
            // 
            // comboItem19
            // 
            resources.ApplyResources(this.comboItem19, "comboItem19");
            // 
            // comboItem20
            // 
            resources.ApplyResources(this.comboItem20, "comboItem20");
            // 
            // comboItem21
            // 
            resources.ApplyResources(this.comboItem21, "comboItem21");
            // 
            // comboItem22
            // 
            resources.ApplyResources(this.comboItem22, "comboItem22");
            // 
            // comboItem23
            // 
            resources.ApplyResources(this.comboItem23, "comboItem23");
            // 
            // comboItem24
            // 
            resources.ApplyResources(this.comboItem24, "comboItem24");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dockSiteDocuments);
            this.Controls.Add(this.dockSiteRight);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSiteBottom);
            this.Controls.Add(this.dockSiteLeft);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Controls.Add(this.mainRibbon);
            this.Controls.Add(this.barStatus);
            this.Name = "FrmModelerBase";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmModelerBase_KeyUp);
            panHome.ResumeLayout(false);
            panFormat.ResumeLayout(false);
            panView.ResumeLayout(false);
            panExportImport.ResumeLayout(false);
            panTools.ResumeLayout(false);
            panSupport.ResumeLayout(false);
            this.mainRibbon.ResumeLayout(false);
            this.mainRibbon.PerformLayout();
            this.dockSiteBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barValidations)).EndInit();
            this.barValidations.ResumeLayout(false);
            this.pdcValidations.ResumeLayout(false);
            this.dockSiteDocuments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barDocuments)).EndInit();
            this.barDocuments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcDocuments)).EndInit();
            this.tcDocuments.ResumeLayout(false);
            this.dockSiteLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barStencil)).EndInit();
            this.barStencil.ResumeLayout(false);
            this.panStencil.ResumeLayout(false);
            this.panStencil.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barStatus)).EndInit();
            this.barStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
