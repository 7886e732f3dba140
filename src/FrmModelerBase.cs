/*
 * Main ribbon window for a diagram modeler, providing the shared UI that derived forms build on.
 * The constructor runs InitializeComponent first to create every ribbon, dock and tab control,
 * then InitializeApplication reads window preferences, builds the history manager and font size
 * lists, and sets tooltips and localized text on those controls. After that it wires the document
 * tab strip's mouse events and starts a repeating timer. Derived forms reach the shared state
 * through the protected properties: ActiveDiagram resolves the selected tab's diagram, CanUndo and
 * CanRedo keep the ribbon and quick access toolbar buttons in step, and FormPreferences builds its
 * manager on first use.
 */
namespace PrireNor.PM.UI
{
    using PrireNor.PM.ApplicationInfo;
    using PrireNor.PM.BPMN;
    using PrireNor.PM.BusinessEntities;
    using PrireNor.PM.BusinessEntities.EventArgs;
    using PrireNor.PM.BusinessLogic;
    using PrireNor.PM.UI.Controls;
    using PrireNor.PM.UI.Controls.Stencil;
    using PrireNor.PM.UI.Controls.Validation;
    using PrireNor.PM.UI.Logic;
    using PrireNor.PM.UI.Preferences;
    using PrireNor.PM.Util;
    using DevComponents.DotNetBar;
    using DevComponents.Editors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Timers;

    public partial class FrmModelerBase : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Atributtes

        private DiagramFlowChart activeDiagram;
        /// <summary>
        /// Stays null until the FormPreferences getter first runs; that getter creates the manager
        /// once and caches it here, so every later read gets the same instance bound to the same
        /// ribbon and stencil.
        /// </summary>
        private FormPreferencesManager formPreferences;
        private string defaultNameFont;
        /// <summary>
        /// Backing flag for the read-only FullScreenMode property; derived forms can read it but
        /// not set it through that property.
        /// </summary>
        private bool _bFullScreenMode;
        private FormWindowState winState;
        private FormBorderStyle brdStyle;
        private bool topMost;
        private Rectangle bounds;
        private string zoom;
        /// <summary>
        /// Assigned in InitializeForm and bound to btnBack; it is null before InitializeApplication
        /// runs, so nothing should read HistoryManager earlier in construction.
        /// </summary>
        private HistoryManager historyManager;
        /// <summary>
        /// Protected so derived forms can reach the ribbon; CanUndo and CanRedo look up this
        /// ribbon's quick access toolbar items by name to mirror enabled state onto them.
        /// </summary>
        protected RibbonControl mainRibbon;
        private RibbonTabItem rtiHome;
        protected DevComponents.DotNetBar.Office2007StartButton startButton;
        private DockSite dockSite3;
        private DockSite dockSite5;
        private DockSite dockSite6;
        private DockSite dockSite7;
        private DockSite dockSite8;
        private DotNetBarManager barManager;
        private Bar barDocuments;
        private Bar barStencil;
        private PanelDockContainer panStencil;
        private Bar barStatus;
        private DockContainerItem dciStencil;
        private BpmnStencil bpmnStencil;
        private DockSite dockSiteDocuments;
        private RibbonBar rbModel;
        private DockSite dockSiteLeft;
        private DockSite dockSiteBottom;
        private DockSite dockSiteRight;
        private RibbonTabItem rtiExportImport;
        private RibbonBar rbExport;
        private ButtonItem btnExportImage;
        private System.ComponentModel.IContainer components;
        private ItemContainer icStartContainer;
        private ItemContainer icStartMenuTop;
        private ItemContainer icStartButtons;
        private ButtonItem btnNewStart;
        private ButtonItem btnOpenStart;
        private ButtonItem btnSaveStart;
        private ButtonItem btnPrintStart;
        private ItemContainer icRecentDocuments;
        private LabelItem liRecentProjects;
        private ItemContainer icStartMenuBottom;
        private ButtonItem btnExitStart;
        private ButtonItem btnPrintPreviewStart;
        private ButtonItem btnSaveAsStart;
        private ButtonItem btnRecentProject1;
        private ButtonItem btnRecentProject2;
        private ButtonItem btnRecentProject3;
        private ButtonItem btnRecentProject4;
        private ButtonItem btnRecentProject5;
        private ButtonItem btnRecentProject6;
        private ButtonItem btnRecentProject7;
        private ButtonItem btnRecentProject8;
        private ButtonItem btnRecentProject9;
        private ButtonItem btnRecentProject10;
        private Bar barValidations;
        private PanelDockContainer pdcValidations;
        private DockContainerItem dciValidations;
        private DiagramValidator diagramValidator;
        private ButtonItem btnStyleSC;
        private ButtonItem btnBlueStyleSC;
        private ButtonItem btnDarkStyleSC;
        private ButtonItem btnSilverStyleSC;
        private ColorPickerDropDown cpdCustomStyleSC;
        private ComboItem comboItem1;
        private ComboItem comboItem2;
        private ComboItem comboItem3;
        private ComboItem comboItem4;
        private ComboItem comboItem5;
        private ComboItem comboItem6;
        /// <summary>
        /// Hosts one tab per open document; ActiveDiagram reads its selected tab, and the
        /// constructor attaches the double click and drag mouse handlers to its TabStrip.
        /// </summary>
        private DevComponents.DotNetBar.TabControl tcDocuments;
        private DevComponents.DotNetBar.TabControlPanel tcpNewDocument;
        private DevComponents.DotNetBar.TabItem tiNewDocumentTab;
        private SuperTooltip tooltipHelp;
        private RibbonTabItem rtiSupport;
        private RibbonBar rbSupport;
        private ButtonItem btnFeedback;
        private ButtonItem btnTellFriend;
        private ButtonItem btnLanguageSC;
        private ButtonItem btnEnglishLanguageSC;
        private ButtonItem btnSpanishLanguageSC;
        private ComboItem comboItem7;
        private RibbonBar rbClipboard;
        private ButtonItem btnPaste;
        private ButtonItem btnCopy;
        private ItemContainer itemContainer1;
        private ButtonItem btnCut;
        private ButtonItem btnSendbyMailStart;
        private ButtonItem btnSendXPDLStart;
        private ButtonItem btnSendImagesStart;
        private ControlContainerItem controlContainerItem1;
        private ControlContainerItem controlContainerItem2;
        private ButtonItem btnSupport;
        private ButtonItem btnDemo;
        private ButtonItem btnEasyBPMN;
        private ButtonItem btnAbout;
        private ButtonItem btnModeSC;
        private ButtonItem btnCoreModeSC;
        private ButtonItem btnExtendedModeSC;
        private ButtonItem btnReleaseNotes;
        private RibbonBar rbImport;
        private ButtonItem btnImportXPDL;
        private ButtonItem btnImportAttributes;
        private ButtonItem btnExportWord;
        private ButtonItem btnExportPDF;
        private ButtonItem btnExportXPDL;
        private ButtonItem btnExportAttributes;
        private ButtonItem btnExportVisio;
        private ButtonItem btnImportVisio;
        private ButtonItem btnRegisterStart;
        private ButtonItem btnRegister;
        private ButtonItem btnDeutschLanguageSC;
        private ButtonItem btnFrancaisLanguageSC;
        private ButtonItem btnValidateDiagram;
        private ButtonItem btnParticipants;
        private ButtonItem btnPortugueseLanguageSC;
        private ComboItem comboItem8;
        /// <summary>
        /// Protected so derived forms can handle these buttons; the CanUndo and CanRedo setters
        /// also enable or disable btnUndo and btnRedo together with any quick access toolbar
        /// copies.
        /// </summary>
        protected ButtonItem btnUndo;
        protected ButtonItem btnRedo;
        protected ButtonItem btnNew;
        protected ButtonItem btnSave;
        protected ButtonItem btnOpen;
        protected ButtonItem btnQuickPrint;
        private RibbonTabItem rtiTools;
        private RibbonBar rbTools;
        private RibbonBar rbZoom;
        private RibbonTabItem rtiView;
        private ButtonItem btnPan;
        private ButtonItem btnZoomOut;
        /// <summary>
        /// InitializeLocalizations rewrites only the eighth item of this list, and only when the
        /// list holds exactly eight items.
        /// </summary>
        private ComboBoxItem cbZoomTo;
        private ItemContainer icZoomTo;
        private ButtonItem btnZoomIn;
        private ItemContainer icZoomTo2;
        private ButtonItem btnFit;
        private ButtonItem btnZoom11;
        private ButtonItem btnAttachments;
        private ButtonItem btnElementCount;
        private RibbonBar rbShowHide;
        private ItemContainer icGrid;
        private CheckBoxItem chkAlignToGrid;
        private CheckBoxItem chkSmartAlign;
        private ItemContainer itemContainer3;
        private CheckBoxItem chkShowGrid;
        private CheckBoxItem chkBlackWhite;
        private ButtonItem btnPrintStart2;
        private ButtonItem btnQuickPrintStart;
        private ButtonItem btnImportStart;
        private ButtonItem btnExportStart;
        private ButtonItem btnImportVisioStart;
        private ButtonItem btnImportXPDLStart;
        private ButtonItem btnImportAttributesStart;
        private ButtonItem btnExportImageStart;
        private ButtonItem btnExportWordStart;
        private ButtonItem btnExportPDFStart;
        private ButtonItem btnExportVisioStart;
        private ButtonItem btnExportXPDLStart;
        private ButtonItem btnExportAttributesStart;
        private RibbonBar rbLayout;
        private ItemContainer itemContainer2;
        private ButtonItem btnAlignHorizontal;
        private ButtonItem btnAlignVertical;
        private ButtonItem btnAlign;
        private ButtonItem btnAlignTop;
        private ButtonItem btnAlignBottom;
        private ButtonItem btnAlignLeft;
        private ButtonItem btnAlignRight;
        private RibbonBar rbFormatting;
        private ButtonItem btnColor;
        private ButtonItem btnRestoreColor;
        private ColorPickerDropDown cpddColor;
        private RibbonTabItem rtiFormat;
        private ButtonItem btnSendbyMailStart2;
        private ItemContainer itemContainer4;
        private ComboBoxItem cbFont;
        /// <summary>
        /// Filled in InitializeForm with thirteen sizes, from 8 to 12 in steps of one and then from
        /// 14 to 28 in steps of two.
        /// </summary>
        private ComboBoxItem cbFontSize;
        private ButtonItem btnIncreaseFontSize;
        private ButtonItem btnDecreaseFontSize;
        private ItemContainer itemContainer5;
        private ButtonItem btnBold;
        private ButtonItem btnItalic;
        private ButtonItem btnUnderline;
        private ButtonItem btnStrikethrough;
        private ItemContainer itemContainer8;
        private ItemContainer itemContainer9;
        private ItemContainer itemContainer10;
        private ItemContainer itemContainer11;
        private ButtonItem btnTextAlignment;
        private ButtonItem btnClearFormatting;
        private ButtonItem btnTextAlignmentLeft;
        private ButtonItem btnTextAlignmentCenter;
        private ButtonItem btnTextAlignmentRight;
        private ItemContainer itemContainer6;
        private RibbonBar rbFormatting2;
        private ItemContainer itemContainer13;
        private ItemContainer itemContainer14;
        private ButtonItem btnBold2;
        private ButtonItem btnItalic2;
        private ButtonItem btnUnderline2;
        private ButtonItem btnStrikethrough2;
        private ItemContainer itemContainer15;
        private ItemContainer itemContainer16;
        private ButtonItem btnColor2;
        private ButtonItem btnRestoreColor2;
        private ColorPickerDropDown cpddColor2;
        private ItemContainer itemContainer17;
        private ButtonItem btnTextAlignment2;
        private ButtonItem btnTextAlignmentLeft2;
        private ButtonItem btnTextAlignmentCenter2;
        private ButtonItem btnTextAlignmentRight2;
        private ButtonItem btnClearFormatting2;
        private RibbonBar rbShowHide2;
        private ItemContainer itemContainer18;
        private CheckBoxItem chkAlignToGrid2;
        private CheckBoxItem chkSmartAlign2;
        private ItemContainer itemContainer19;
        private CheckBoxItem chkShowGrid2;
        private CheckBoxItem chkBlackWhite2;
        private ButtonItem btnHelpSC;
        private RibbonBar rbEditing;
        private ItemContainer itemContainer20;
        private ButtonItem btnFind;
        private ButtonItem btnSelect;
        private ButtonItem btnClear;
        private ButtonItem btnSelectAll;
        private ButtonItem btnFind2;
        private ButtonItem btnDelete;
        private ButtonItem btnClearFormatting3;
        private ButtonItem btnInvertSelection;
        private ButtonItem btnSelectAllButSwimlanes;
        private ButtonItem btnReplace;
        private ColorPickerDropDown cpddFontColor2;
        private ColorPickerDropDown cpddFontColor;
        private ItemContainer itemContainer21;
        private LabelItem lblImportTitleStart;
        private ComboItem comboItem9;
        private ComboItem comboItem10;
        private ComboItem comboItem11;
        private ComboItem comboItem12;
        private ComboItem comboItem13;
        private ComboItem comboItem14;
        private ComboItem comboItem15;
        private ComboItem comboItem16;
        private ComboItem comboItem17;
        private ComboItem comboItem18;
        private ComboItem comboItem19;
        private ComboItem comboItem20;
        private ComboItem comboItem21;
        private ComboItem comboItem22;
        private ComboItem comboItem23;
        private ComboItem comboItem24;
        private ItemContainer itemContainer7;
        private ComboBoxItem cbFont2;
        /// <summary>
        /// Gets the same thirteen sizes as cbFontSize in InitializeForm, so the two font size
        /// pickers offer identical choices.
        /// </summary>
        private ComboBoxItem cbFontSize2;
        private ItemContainer itemContainer12;
        private ButtonItem btnIncreaseFontSize2;
        private ButtonItem btnDecreaseFontSize2;
        private PrireNor.PM.UI.Controls.Property.Controls.SliderControl slider;
        private ItemContainer itemContainer22;
        private LabelItem lblPrintTitleStart;
        private LabelItem lblSendTitleStart;
        private LabelItem lblExportTitleStart;
        private ItemContainer itemContainer23;
        private ItemContainer itemContainer24;
        private ButtonItem btnVistaGlassStyleSC;
        private ButtonItem btnValidateAll;
        private QatCustomizeItem qatCustomizeItem1;
        private ButtonItem btnFit2;
        private ButtonItem btnPan2;
        private ControlContainerItem controlContainerItem3;
        private ButtonItem btnAllDocWord;
        private ButtonItem btnQuickDocWord;
        private ButtonItem btnAllDocPdf;
        private ButtonItem btnQuickDocPdf;
        private ItemContainer itemContainer25;
        private ButtonItem btnInvertSelectionButSwimlanes;
        private ButtonItem btnRussianLanguageSC;
        private ButtonItem btnChineseLanguageSC;
        private ButtonItem btnDutchLanguageSC;
        private ButtonItem btnItalianoLanguageSC;
        private ButtonItem btnJapaneseLanguageSC;
        /// <summary>
        /// Its tooltip is chosen in InitializeForm from the result of an install check, with a
        /// fallback text when that check throws.
        /// </summary>
        private ButtonItem btnExecute;
        private ButtonItem btnOnlineLearning;
        /// <summary>
        /// Set together with ckBrowse1 from the preferred automatic view mode, so both start
        /// checked only when that mode is Browse.
        /// </summary>
        private CheckBoxItem ckBrowse;
        private ButtonItem btnPresentation;
        private RibbonBar rbPublish;
        private ButtonItem btnExportHTML;
        private ButtonItem btnExportSharepoint;
        private ButtonItem btnExportWiki;
        private ButtonItem btnProcessCentral;
        private ButtonItem btnLock;
        private RibbonBar rbLock;
        private CheckBoxItem ckBrowse1;
        private RibbonBar rbPrireNorSuite;
        private ButtonItem btnPrireNorSuite;
        private ItemContainer itemContainer26;
        /// <summary>
        /// Passed to the HistoryManager constructor in InitializeForm, so the history manager is
        /// built around this button.
        /// </summary>
        private ButtonItem btnBack;
        private ButtonItem btnPublishStart;
        private ItemContainer itemContainer27;
        private LabelItem lblPublishTitleStart;
        private ButtonItem btnExportHTMLStart;
        private ButtonItem btnExportSharepointStart;
        private ButtonItem btnExportWikiStart;

        #endregion Atributtes

        #region Constructor and starting

        /// <summary>
        /// The order of calls matters: InitializeComponent must run first because
        /// InitializeApplication and the handler wiring below read controls it creates, such as
        /// tcDocuments, btnBack and the font combos.
        /// </summary>
        public FrmModelerBase()
        {
            // Creates and lays out all declared controls; after this call no control field used
            // below is null.
            this.InitializeComponent();
            this.InitializeApplication();

            // These handlers are attached only after InitializeApplication, so they do not run
            // during setup; DoubleClick, MouseDown, MouseMove and MouseUp together cover double
            // clicks and press, drag and release on the document tabs.
            this.tcDocuments.TabStrip.DoubleClick += this.onTabStripDocumentsDoubleClick;
            this.tcDocuments.TabStrip.MouseDown += this.onTabStripMouseDown;
            this.tcDocuments.TabStrip.MouseMove += this.onTabStripMouseMove;
            this.tcDocuments.TabStrip.MouseUp += this.onTabStripTabUp;

            // The handler is subscribed before the timer is enabled, so no tick is missed; once
            // Enabled is true, Elapsed is raised about every 250 milliseconds.
            aTimer.Elapsed += onTimedEvent;
            aTimer.Interval = 250;
            aTimer.Enabled = true;


            // Set the starting color
            this.cpddFontColor2.SelectedColor = Color.Black;
            // Both font colour pickers, the one on each ribbon tab, start at black so new text has
            // a known colour before the user picks one.
            this.cpddFontColor.SelectedColor = Color.Black;

            // Fix font size combo item height
            this.cbFontSize2.ItemHeight = 16;
            // Both font size combos get the same fixed item height of 16 so their drop-down rows
            // have a uniform size.
            this.cbFontSize.ItemHeight = 16;

            //Set up the key preview for event KeyBoardShortcut
            this.KeyPreview = true;
        }

        /// <summary>
        /// Initializes the application
        /// </summary>
        private void InitializeApplication()
        {
            // The splash screen is shown only when the form is not in design mode; everything
            // after it runs in both cases.
            if (!this.DesignMode)
                this.ShowSplash();

            // Start form
            this.InitializeForm();

            // Initialize global component tooltips
            this.InitializeTooltips();

            // Handle application localizations
            this.InitializeLocalizations();

            // Handle application demo examples
            this.InitializeExamples();
        }

        /// <summary>
        /// Inits the winform and position it
        /// on screen.
        /// </summary>
        private void InitializeForm()
        {
            // The window state comes from saved preferences, then the saved size and location are
            // applied in either case.
            if (PreferencesData.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
            this.Size = PreferencesData.WindowSize;
            this.Location = PreferencesData.WindowLocation;

            // Reading FormPreferences here is what first creates the preferences manager, binding
            // it to mainRibbon and bpmnStencil, which InitializeComponent has already created.
            // Both browse checkboxes take the same value so the two copies agree.
            this.ckBrowse.Checked = FormPreferences.ShowModeAuto == ViewMode.Browse;
            this.ckBrowse1.Checked = FormPreferences.ShowModeAuto == ViewMode.Browse;

            // Undo/redo history management
            this.historyManager = new HistoryManager(this.btnBack);
            // When the history manager raises Back, onHistoryManagerBack receives the
            // BaseElementEventArgs it carries.
            this.historyManager.Back += new EventHandler<BaseElementEventArgs>(this.onHistoryManagerBack);

            // Font staff
            this.cbFontSize.Items.Clear();
            // cbFontSize is cleared before the sizes are added, so calling this setup again would
            // not duplicate its entries; each size gets its own new ComboItem.
            ComboItem ci = new ComboItem();
            ci.Text = "8";
            this.cbFontSize.Items.Add(ci);

            // The ci variable is reassigned to a fresh ComboItem before every Add, so each list
            // entry is a separate item rather than one item added many times.
            ci = new ComboItem();
            ci.Text = "9";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "10";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "11";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "12";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "14";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "16";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "18";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "20";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "22";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "24";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "26";
            this.cbFontSize.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "28";
            this.cbFontSize.Items.Add(ci);

            // cbFontSize2 is not cleared first; the thirteen sizes, from 8 to 28, are appended to
            // whatever items it already holds.
            ci = new ComboItem();
            ci.Text = "8";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "9";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "10";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "11";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "12";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "14";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "16";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "18";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "20";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "22";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "24";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "26";
            this.cbFontSize2.Items.Add(ci);

            ci = new ComboItem();
            ci.Text = "28";
            this.cbFontSize2.Items.Add(ci);

            try
            {
                // The tooltip wording depends on the install check: the installed text when it
                // returns true and the standard text when it returns false.
                if (OS.IsPrireNorXpressInstalled())
                {
                    this.btnExecute.Tooltip = Resources.UI.Messages.btnExecuteTooltipInstalled;
                }
                else
                {
                    this.btnExecute.Tooltip = Resources.UI.Messages.btnExecuteTooltip;
                }
            }
            catch
            {
                // If the install check throws, the hint takes the not-installed wording, as a click
                // then takes the not-installed path.
                this.btnExecute.Tooltip = Resources.UI.Messages.btnExecuteTooltip;
            }
        }

        /// <summary>
        /// Initializes the application tooltips of
        /// some controls.
        /// </summary>
        private void InitializeTooltips()
        {
            // Ribbon n menu help
            this.setToolTipInfo(this.btnNew);
            // setToolTipInfo is applied one by one to the quick access buttons, the ribbon bars,
            // the start button, the caption buttons, the zoom buttons and the lock button.
            this.setToolTipInfo(this.btnOpen);
            this.setToolTipInfo(this.btnSave);
            this.setToolTipInfo(this.btnQuickPrint);
            this.setToolTipInfo(this.btnUndo);
            this.setToolTipInfo(this.btnRedo);

            // Tooltips are set on whole ribbon bars here, one call per bar, rather than on each
            // button inside them.
            this.setToolTipInfo(this.rbClipboard);
            this.setToolTipInfo(this.rbModel);
            this.setToolTipInfo(this.rbFormatting2);
            this.setToolTipInfo(this.rbShowHide2);
            this.setToolTipInfo(this.rbEditing);
            this.setToolTipInfo(this.rbPrireNorSuite);
            this.setToolTipInfo(this.rbZoom);
            this.setToolTipInfo(this.rbShowHide);
            this.setToolTipInfo(this.rbLayout);
            this.setToolTipInfo(this.rbFormatting);
            this.setToolTipInfo(this.rbExport);
            this.setToolTipInfo(this.rbImport);
            this.setToolTipInfo(this.rbPublish);
            this.setToolTipInfo(this.rbTools);
            this.setToolTipInfo(this.rbSupport);

            // The start button and the caption buttons for help, style, mode and language get
            // their tooltips through the same helper.
            this.setToolTipInfo(this.startButton);
            this.setToolTipInfo(this.btnHelpSC);
            this.setToolTipInfo(this.btnStyleSC);
            this.setToolTipInfo(this.btnModeSC);
            this.setToolTipInfo(this.btnLanguageSC);

            // Zoom
            this.setToolTipInfo(this.btnFit2);
            // Fit, pan, presentation and back come from the zoom and navigation area and share the
            // same tooltip setup.
            this.setToolTipInfo(this.btnPan2);
            this.setToolTipInfo(this.btnPresentation);
            this.setToolTipInfo(this.btnBack);

            // Lock
            this.setToolTipInfo(this.btnLock);
        }

        /// <summary>
        /// Replaces the fixed caption of the fit entry in the zoom list with the localized string
        /// from the resource class.
        /// </summary>
        private void InitializeLocalizations()
        {
            // The eight-item check guards the hard-coded index 7; with any other item count the
            // method changes nothing, so no other entry is overwritten by mistake.
            if (this.cbZoomTo.Items.Count == 8)
            {
                // Index 7 is the eighth and last entry, the one whose text becomes the localized
                // ToFit string.
                ComboItem itmZttf = (ComboItem)this.cbZoomTo.Items[7];
                itmZttf.Text = Resources.UI.MenuStrings.ToFit;
            }
        }

        private void InitializeExamples()
        {
        }

        #endregion Constructor and starting

        #region Protected members

        /// <summary>
        /// The document is resolved from the selected tab each time rather than from a stored
        /// field, so it always matches the tab on screen.
        /// </summary>
        protected DiagramFlowChart ActiveDiagram
        {
            get
            {
                // Returns null when no tab is selected. It also returns null through the as cast
                // when the selected tab's attached control is not a DiagramFlowChart, so callers
                // must check for null.
                if (this.TabControlDocuments.SelectedTab == null)
                    return null;

                else
                    return this.TabControlDocuments.SelectedTab.AttachedControl as DiagramFlowChart;
            }
        }

        /// <summary>
        /// Write-only; it keeps the ribbon redo button and its quick access toolbar copy, if the
        /// user added one, in the same enabled state.
        /// </summary>
        protected bool CanRedo
        {
            set
            {
                this.btnRedo.Enabled = value;

                // The toolbar copy is looked up by the name btnRedo only after Contains confirms
                // it exists, so nothing is touched when the user has not added redo to the quick
                // access toolbar.
                if (this.mainRibbon.QuickToolbarItems.Contains("btnRedo"))
                {
                    BaseItem qatbtnRedo = this.mainRibbon.QuickToolbarItems["btnRedo"];
                    qatbtnRedo.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Write-only; it keeps the ribbon undo button and any quick access toolbar copy of it in
        /// the same enabled state.
        /// </summary>
        protected bool CanUndo
        {
            set
            {
                this.btnUndo.Enabled = value;

                // Same rule as CanRedo: the btnUndo entry on the quick access toolbar is updated
                // only when Contains finds it by that name.
                if (this.mainRibbon.QuickToolbarItems.Contains("btnUndo"))
                {
                    BaseItem qatbtnUndo = this.mainRibbon.QuickToolbarItems["btnUndo"];
                    qatbtnUndo.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Gives derived forms the validator control placed in the validations dock panel.
        /// </summary>
        protected DiagramValidator DiagramValidator
        {
            get
            {
                return this.diagramValidator;
            }
        }

        /// <summary>
        /// Created lazily on first read and then cached. Because the Ribbon and BpmnStencil
        /// references are copied only at creation, the first read must come after
        /// InitializeComponent; otherwise the manager would keep null references for the whole
        /// lifetime of the form.
        /// </summary>
        protected FormPreferencesManager FormPreferences
        {
            get
            {
                if (this.formPreferences == null)
                {
                    this.formPreferences = new FormPreferencesManager();
                    this.formPreferences.Ribbon = this.mainRibbon;
                    this.formPreferences.BpmnStencil = this.bpmnStencil;
                }

                return this.formPreferences;
            }
        }

        /// <summary>
        /// Read-only view of _bFullScreenMode; this class exposes no setter for it.
        /// </summary>
        protected bool FullScreenMode
        {
            get
            {
                return this._bFullScreenMode;
            }
        }

        /// <summary>
        /// Browsable(false) keeps the property out of the designer's property grid. It returns null
        /// until InitializeForm has created the manager.
        /// </summary>
        [Browsable(false)]
        protected HistoryManager HistoryManager
        {
            get
            {
                return this.historyManager;
            }
        }

        /// <summary>
        /// Exposes tcDocuments to derived forms, and ActiveDiagram uses it to find the selected
        /// document tab.
        /// </summary>
        protected DevComponents.DotNetBar.TabControl TabControlDocuments
        {
            get
            {
                return this.tcDocuments;
            }
        }

        /// <summary>
        /// Gives derived forms the tab item named tiNewDocumentTab that is declared on the document
        /// tab control.
        /// </summary>
        protected DevComponents.DotNetBar.TabItem TabItemNewDocument
        {
            get
            {
                return this.tiNewDocumentTab;
            }
        }

        #endregion Protected members
    }
}
