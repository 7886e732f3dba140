/*
 * Turns ribbon, quick-access and backstage command names into calls to the form's On* handlers,
 * and handles the dock bar and tab events that keep the diagram views and stencil in step.
 * executeToolBarCommand is one large string switch. Buttons that share a name stem (suffix "2",
 * "Start" or "SC") lead to the same action. Each mirrored checkbox pair copies the new state onto
 * its twin after applying it. After the switch ends, whichever command ran, the overview window is
 * pointed at the current activeDiagram. The dock handlers reorient the stencil, report diagrams
 * shown or closed, and widen or reset the side dock sites.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Crainiate.ERM4;
using Infragistics.Win.UltraWinToolbars;
using PrireNor.PM.UI;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.UI.Preferences;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Stencil;
using PrireNor.PM.UI.Controls.Overview;
using PrireNor.PM.UI.Controls.Validation;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.Util;
using PrireNor.PM.Persistence;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.Resources;
using DevComponents.DotNetBar;
using System.Runtime.CompilerServices;
using PrireNor.PM.CustomProperties;

namespace PrireNor.PM.UI
{
    public partial class FrmModelerBase : Office2007RibbonForm
    {
        #region Methods


        #region Event Handlering

        #region ExecuteToolBarCommand
        /// <summary>
        /// Matches sCommand exactly and case-sensitively against button names. A name with no case
        /// does nothing inside the switch but still reaches the overview update at the end. Several
        /// cases change state on other controls before or after calling a handler, so the order of
        /// those lines inside a case matters.
        /// </summary>
        private void executeToolBarCommand(string sCommand, object sender)
        {
            // button is null whenever sender is not a ButtonItem. Only the mode and language cases
            // read it, through button.Checked.
            ButtonItem button = sender as ButtonItem;
            switch (sCommand)
            {
                // Start
                case "btnSaveAsStart":
                    OnSaveProjectAs();
                    break;
                case "btnPrintStart":
                case "btnPrintStart2":
                    OnPrint();
                    break;
                case "btnPrintPreviewStart":
                    OnPrintPreview();
                    break;
                case "btnPageSetupStart":
                    OnPageSetup();
                    break;
                case "btnSendbyMailStart":
                case "btnSendbyMailStart2":
                    OnSendByMail(SendOptions.Diagram);
                    break;
                case "btnSendImagesStart":
                    OnSendByMail(SendOptions.Image);
                    break;
                case "btnSendXPDLStart":
                    OnSendByMail(SendOptions.Xpdl);
                    break;
                case "btnRegisterStart":
                    OnRegister();
                    break;
                case "btnCheckForUpdatesStart":
                    OnCheckForUpdates();
                    break;
                case "btnWelcomeScreen":
                    OnShowWelcomeScreen();
                    break;
                case "btnExitStart":
                    this.Close();
                    break;
                case "btnRecentProject1":
                case "btnRecentProject2":
                case "btnRecentProject3":
                case "btnRecentProject4":
                case "btnRecentProject5":
                case "btnRecentProject6":
                case "btnRecentProject7":
                case "btnRecentProject8":
                case "btnRecentProject9":
                case "btnRecentProject10":
                    // The command name itself is the key into icRecentDocuments.SubItems, so the
                    // recent-project buttons must be named btnRecentProject1 to btnRecentProject10
                    // to be found here. The item's Tag carries the value handed to
                    // OnOpenRecentProject.
                    BaseItem projectButton = icRecentDocuments.SubItems[sCommand];
                    // The project is opened only when Tag holds a string. A Tag of any other type,
                    // or null, skips the open.
                    if (projectButton.Tag is string)
                    {
                        OnOpenRecentProject(projectButton.Tag as string);
                    }

                    // The switch to CoreModeler happens even when no project was opened above, the
                    // same as after New and Open further down.
                    OnChangeMode(Modes.CoreModeler, FormPreferences.ShowModeAuto);
                    break;

                // Home


                case "btnPaste":
                    // Clipboard, selection and delete actions are all sent through OnDoCommand as
                    // plain text verbs. A verb here has to match exactly what OnDoCommand expects.
                    OnDoCommand("paste");
                    break;
                case "btnCopy":
                    OnDoCommand("copy");
                    break;
                case "btnCut":
                    OnDoCommand("cut");
                    break;
                case "btnValidateDiagram":
                    OnValidateDiagram();
                    break;
                case "btnValidateAll":
                    OnValidateAll();
                    break;
                case "btnParticipants":
                    OnEditParticipants();
                    break;
                case "btnExecute":
                    OnExecuteProcess();
                    break;
                case "btnFind":
                case "btnFind2":
                    OnFind(true);
                    break;
                case "btnReplace":
                    OnFind(false);
                    break;
                case "btnSelectAll":
                    OnDoCommand("select all");
                    break;
                case "btnSelectAllButSwimlanes":
                    OnDoCommand("select all but swimlanes");
                    break;
                case "btnInvertSelection":
                    OnDoCommand("invert selection");
                    break;
                case "btnInvertSelectionButSwimlanes":
                    OnDoCommand("invert selection but swimlanes");
                    break;
                case "btnDelete":
                    OnDoCommand("delete");
                    break;
                case "btnPrireNorSuite":
                    OnPrireNorSuite();
                    break;
                case "btnLock":

                    // The lock toggles on the button's current Checked value, and this case sets
                    // Checked itself afterwards. Example: unchecked on entry, so the new-document
                    // tab is hidden, every diagram goes to Presentation mode, and the button ends
                    // up checked. The next press runs the else branch.
                    if (btnLock.Checked == false)
                    {
                        // The new-document tab is hidden while locked, so a new diagram cannot be
                        // added in the locked state. The else branch shows it again.
                        tiNewDocumentTab.Visible = false;
                        //Bloquear todos los diagramas.
                        OnChangeModeAllDiagrams(Modes.Presentation, FormPreferences.ShowModeAuto);
                        btnLock.Checked = true;
                    }
                    else
                    {
                        // Unlocking reverses each step of the lock branch. The tab is shown again,
                        // every diagram returns to CoreModeler mode, and the button is unchecked.
                        tiNewDocumentTab.Visible = true;
                        OnChangeModeAllDiagrams(Modes.CoreModeler, FormPreferences.ShowModeAuto);
                        btnLock.Checked = false;
                        //Habilitar todos los diagramas

                    }

                    break;


                // Presentation mode is handled on its own by PresentationMode, separately from the
                // lock above, which applies a mode to all diagrams at once.
                case "btnPresentation":
                    PresentationMode();
                    break;

                // View
                case "btnZoomIn":
                    // true zooms in and false zooms out. The other zoom cases pass a string
                    // instead, either a percentage or "Fit".
                    OnZoom(true);
                    break;
                case "btnZoomOut":
                    OnZoom(false);
                    break;
                case "cbZoomTo":
                    // Nothing happens when the combo text is null or empty. Otherwise the text is
                    // sent to OnZoom as typed or selected, for example "150%". The one exception
                    // is index 7, which this code sends as "Fit".
                    if (cbZoomTo.ControlText != null && cbZoomTo.ControlText != string.Empty)
                    {
                        if (cbZoomTo.SelectedIndex == 7)
                            OnZoom("Fit");
                        else
                            OnZoom(cbZoomTo.ControlText);
                    }
                    break;
                case "btnZoom11":
                    OnZoom("100%");
                    break;
                case "slider":
                    // nSteps becomes true only when the slider value is 200 or more. Example: 250
                    // gives true and 150 gives false. The flag and the raw value go to
                    // ChangeDisplayValue, and its result is turned into a string for OnZoom.
                    var nSteps = false;
                    if (slider.Value >= 200)
                    {
                        nSteps = true;
                    }
                    var dValorEscala = slider.ChangeDisplayValue(slider.Value, nSteps);
                    OnZoom(dValorEscala.ToString());
                    break;
                case "btnFit":
                case "btnFit2":
                    OnZoom("Fit");
                    break;
                case "btnPan":
                case "btnPan2":
                    // Both pan buttons open the overview window. Its Diagram is reset at the end
                    // of this method.
                    OnShowOverview();
                    break;
                case "chkAlignToGrid":
                    // Each checkbox in a mirrored pair first applies its own state, then copies it
                    // onto its twin. The grid, smart-align and black-and-white toggles use this
                    // same pattern so that both copies show the same value.
                    OnAlignToGridChange(chkAlignToGrid.Checked);
                    chkAlignToGrid2.Checked = chkAlignToGrid.Checked;
                    break;
                case "chkAlignToGrid2":
                    OnAlignToGridChange(chkAlignToGrid2.Checked);
                    chkAlignToGrid.Checked = chkAlignToGrid2.Checked;
                    break;
                case "chkSmartAlign":
                    // Same mirrored-pair pattern as the grid alignment above: apply the clicked
                    // checkbox's state, then copy it to the twin.
                    OnSmartAlignChange(chkSmartAlign.Checked);
                    chkSmartAlign2.Checked = chkSmartAlign.Checked;
                    break;
                case "chkSmartAlign2":
                    OnSmartAlignChange(chkSmartAlign2.Checked);
                    chkSmartAlign.Checked = chkSmartAlign2.Checked;
                    break;
                case "chkShowGrid":
                    // The show-grid pair applies the state first and then copies it to the twin,
                    // so the ribbon and its twin never show different values.
                    OnShowGridChange(chkShowGrid.Checked);
                    chkShowGrid2.Checked = chkShowGrid.Checked;
                    break;
                case "chkShowGrid2":
                    OnShowGridChange(chkShowGrid2.Checked);
                    chkShowGrid.Checked = chkShowGrid2.Checked;
                    break;
                case "chkBlackWhite":
                    // The black-and-white pair follows the same order: apply the colour mode, then
                    // copy the checkbox state to the twin.
                    OnChangeColorBlackWhite(chkBlackWhite.Checked);
                    chkBlackWhite2.Checked = chkBlackWhite.Checked;
                    break;
                case "chkBlackWhite2":
                    OnChangeColorBlackWhite(chkBlackWhite2.Checked);
                    chkBlackWhite.Checked = chkBlackWhite2.Checked;
                    break;
                case "btnAlignHorizontal":
                    // Every alignment button differs only in the EAlignType passed. The shapes
                    // that get aligned are chosen inside OnAlignShapes.
                    OnAlignShapes(EAlignType.Horizontal);
                    break;
                case "btnAlignVertical":
                    OnAlignShapes(EAlignType.Vertical);
                    break;
                case "btnAlignTop":
                    OnAlignShapes(EAlignType.Top);
                    break;
                case "btnAlignBottom":
                    OnAlignShapes(EAlignType.Bottom);
                    break;
                case "btnAlignLeft":
                    OnAlignShapes(EAlignType.Left);
                    break;
                case "btnAlignRight":
                    OnAlignShapes(EAlignType.Right);
                    break;

                // Format
                case "cbFont":
                case "cbFont2":
                    // Font name and size changes send the full formatting from getFormatting,
                    // along with a FormattingAttribute that names which property the user changed.
                    OnChangeFont(getFormatting(), FormattingAttribute.FontName);
                    break;
                case "cbFontSize":
                case "cbFontSize2":
                    OnChangeFont(getFormatting(), FormattingAttribute.FontSize);
                    break;
                case "btnBold":
                    // For bold, italic, underline and strikethrough, the clicked button's Checked
                    // is flipped before getFormatting is called, and only the clicked button is
                    // flipped.
                    btnBold.Checked = !btnBold.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Bold);
                    break;
                case "btnBold2":
                    btnBold2.Checked = !btnBold2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Bold);
                    break;
                case "btnItalic":
                    btnItalic.Checked = !btnItalic.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Italic);
                    break;
                case "btnItalic2":
                    btnItalic2.Checked = !btnItalic2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Italic);
                    break;
                case "btnUnderline":
                    btnUnderline.Checked = !btnUnderline.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Underline);
                    break;
                case "btnUnderline2":
                    btnUnderline2.Checked = !btnUnderline2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Underline);
                    break;
                case "btnStrikethrough":
                    btnStrikethrough.Checked = !btnStrikethrough.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Strikeout);
                    break;
                case "btnStrikethrough2":
                    btnStrikethrough2.Checked = !btnStrikethrough2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Strikeout);
                    break;
                case "cpddFontColor":
                case "cpddFontColor2":
                    // Font colour uses the same call as name and size. Only the
                    // FormattingAttribute tag differs.
                    OnChangeFont(getFormatting(), FormattingAttribute.FontColor);
                    break;
                case "btnTextAlignmentLeft":
                    // The clicked alignment button is toggled first, and the other two are set to
                    // the opposite of its new state. Example: Left unchecked on entry becomes
                    // checked, and Right and Center are cleared, so only Left is marked.
                    btnTextAlignmentLeft.Checked = !btnTextAlignmentLeft.Checked;
                    btnTextAlignmentRight.Checked = !btnTextAlignmentLeft.Checked;
                    btnTextAlignmentCenter.Checked = !btnTextAlignmentLeft.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Alignment);
                    break;
                case "btnTextAlignmentLeft2":
                    btnTextAlignmentLeft2.Checked = !btnTextAlignmentLeft2.Checked;
                    btnTextAlignmentRight2.Checked = !btnTextAlignmentLeft2.Checked;
                    btnTextAlignmentCenter2.Checked = !btnTextAlignmentLeft2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Alignment);
                    break;
                case "btnTextAlignmentCenter":
                    // Center follows the same order: toggle it, then set Left and Right to the
                    // opposite of its new value.
                    btnTextAlignmentCenter.Checked = !btnTextAlignmentCenter.Checked;
                    btnTextAlignmentLeft.Checked = !btnTextAlignmentCenter.Checked;
                    btnTextAlignmentRight.Checked = !btnTextAlignmentCenter.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Alignment);
                    break;
                case "btnTextAlignmentCenter2":
                    btnTextAlignmentCenter2.Checked = !btnTextAlignmentCenter2.Checked;
                    btnTextAlignmentLeft2.Checked = !btnTextAlignmentCenter2.Checked;
                    btnTextAlignmentRight2.Checked = !btnTextAlignmentCenter2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Alignment);
                    break;
                case "btnTextAlignmentRight":
                    // Right does the same again: toggle it, then set Left and Center to the
                    // opposite of its new value.
                    btnTextAlignmentRight.Checked = !btnTextAlignmentRight.Checked;
                    btnTextAlignmentLeft.Checked = !btnTextAlignmentRight.Checked;
                    btnTextAlignmentCenter.Checked = !btnTextAlignmentRight.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Alignment);
                    break;
                case "btnTextAlignmentRight2":
                    btnTextAlignmentRight2.Checked = !btnTextAlignmentRight2.Checked;
                    btnTextAlignmentLeft2.Checked = !btnTextAlignmentRight2.Checked;
                    btnTextAlignmentCenter2.Checked = !btnTextAlignmentRight2.Checked;
                    OnChangeFont(getFormatting(), FormattingAttribute.Alignment);
                    break;
                case "btnIncreaseFontSize":
                case "btnIncreaseFontSize2":
                    var formattingIncrease = getFormatting();
                    // The size grows by 2 only while it is below 28. Example: 26 becomes 28, and
                    // 28 stays 28 with no call to OnChangeFont. The change is made on the object
                    // returned by getFormatting, which is then passed on.
                    if (formattingIncrease.SizeFont < 28)
                    {
                        formattingIncrease.SizeFont = formattingIncrease.SizeFont + 2;
                        OnChangeFont(formattingIncrease, FormattingAttribute.FontSize);
                    }
                    break;
                case "btnDecreaseFontSize2":
                case "btnDecreaseFontSize":
                    var formattingDecrease = getFormatting();
                    // The size shrinks by 2 only while it is above 8. Example: 10 becomes 8, and 8
                    // stays 8 with no call made. A size of 9 becomes 7, because only the starting
                    // value is checked.
                    if (formattingDecrease.SizeFont > 8)
                    {
                        formattingDecrease.SizeFont = formattingDecrease.SizeFont - 2;
                        OnChangeFont(formattingDecrease, FormattingAttribute.FontSize);
                    }
                    break;
                case "btnRestoreColor":
                case "btnRestoreColor2":
                    OnRestoreColor();
                    break;
                case "cpddColor":
                case "cpddColor2":
                    // The chosen colour is read from the sender, so this case relies on the click
                    // coming from the ColorPickerDropDown itself.
                    ColorPickerDropDown submi = sender as ColorPickerDropDown;
                    OnChangeColor(submi.SelectedColor);
                    break;
                case "btnClearFormatting":
                case "btnClearFormatting2":
                case "btnClearFormatting3":
                    // Three buttons share clear formatting, all with the same effect.
                    OnClearFormatting();
                    break;

                    // Documentation
                case "btnExportImageStart":
                case "btnExportImage":
                    // In the documentation group, each export and import pair, one ending in
                    // "Start" and one without, runs the same handler. This way the backstage and
                    // ribbon entries behave the same.
                    OnExportToImage();
                    break;
                case "btnExportWordStart":
                case "btnExportWord":
                    // Single, full and quick documentation each come in Word and PDF forms. The
                    // output format is chosen only by the DocumentationGenerationType passed.
                    OnGenerateDocumentation(DocumentationGenerationType.Word);
                    break;
                case "btnAllDocWord":
                    OnGenerateAllDocumentation(DocumentationGenerationType.Word);
                    break;
                case "btnAllDocPdf":
                    OnGenerateAllDocumentation(DocumentationGenerationType.Pdf);
                    break;
                case "btnQuickDocWord":
                    OnGenerateQuickDocumentation(DocumentationGenerationType.Word);
                    break;
                case "btnQuickDocPdf":
                    OnGenerateQuickDocumentation(DocumentationGenerationType.Pdf);
                    break;
                case "btnExportPDFStart":
                case "btnExportPDF":
                    OnGenerateDocumentation(DocumentationGenerationType.Pdf);
                    break;
                case "btnExportVisioStart":
                case "btnExportVisio":
                    OnExportToVisio();
                    break;
                case "btnExportXPDLStart":
                case "btnExportXPDL":
                    OnExportToXpdl();
                    break;
                case "btnExportAttributesStart":
                case "btnExportAttributes":
                    OnExportCustomProperties();
                    break;
                case "btnImportVisioStart":
                case "btnImportVisio":
                    OnImportFromVisio();
                    break;
                case "btnImportXPDLStart":
                case "btnImportXPDL":
                    OnImportFromXpdl();
                    break;
                case "btnImportAttributesStart":
                case "btnImportAttributes":
                    OnImportCustomProperties();
                    break;
                case "btnExportHTMLStart":
                case "btnExportHTML":
                    OnExportToHtml();
                    break;
                case "btnExportSharepointStart":
                case "btnExportSharepoint":
                    OnExportToSharepoint();
                    break;
                case "btnExportWikiStart":
                case "btnExportWiki":
                    OnExportToWiki();
                    break;
                case "btnAttachments":
                    OnShowAttachmentsReport();
                    break;
                case "btnElementCount":
                    OnShowCountingElementsReport();
                    break;

                // Settings

                case "btnBlueStyle":
                    // Each style is passed with a Color. The custom style instead takes its colour
                    // from the picker, in onCustomStyleSelectedColorChanged.
                    OnSetStyle(ESupportedStyles.Blue, Color.Blue);
                    break;
                case "btnDarkStyle":
                    OnSetStyle(ESupportedStyles.Dark, Color.Black);
                    break;
                case "btnSilverStyle":
                    OnSetStyle(ESupportedStyles.Silver, Color.Silver);
                    break;
                case "btnVistaGlassStyleSC":
                    OnSetStyle(ESupportedStyles.VistaGlass, Color.Red);
                    break;
                case "btnCoreMode":
                    // The mode is set only when the clicked button is not already checked, so
                    // picking the current mode does nothing. The language cases use the same
                    // guard.
                    if (!button.Checked)
                        OnSetMode(ESupportedModes.Basic);
                    break;
                case "btnExtendedMode":
                    if (!button.Checked)
                        OnSetMode(ESupportedModes.Advanced);
                    break;
                case "btnEnglishLanguage":
                    // Each language button passes a culture name such as "en" or "es" to
                    // OnSetLanguage.
                    if (!button.Checked)
                        OnSetLanguage("en");
                    break;
                case "btnSpanishLanguage":
                    if (!button.Checked)
                        OnSetLanguage("es");
                    break;
                case "btnDeutschLanguage":
                    if (!button.Checked)
                        OnSetLanguage("de");
                    break;
                case "btnFrancaisLanguage":
                    if (!button.Checked)
                        OnSetLanguage("fr");
                    break;
                case "btnPortugueseLanguage":
                    if (!button.Checked)
                        OnSetLanguage("pt");
                    break;

                // Help
                case "btnRegister":
                    // btnRegister and btnRegisterStart both call OnRegister. Check for updates
                    // likewise has a backstage and a Help entry.
                    OnRegister();
                    break;
                case "btnSupport":
                case "btnHelpSC":
                    OnSupport();
                    break;
                case "btnFeedback":
                    OnFeedback();
                    break;
                case "btnTellFriend":
                    OnTellAFriend();
                    break;
                case "btnDemo":
                    OnSeeADemo();
                    break;
                case "btnEasyBPMN":
                    OnEasyBPMN();
                    break;
                case "btnProcessCentral":
                    OnTemplates();
                    break;
                case "btnExamples":
                    break;
                case "btnCheckForUpdates":
                    OnCheckForUpdates();
                    break;
                case "btnReleaseNotes":
                    OnReleaseNotes();
                    break;
                case "btnOnlineLearning":
                    OnOnlineLearning();
                    break;
                case "btnAbout":
                    OnShowAboutForm();
                    break;

                // Special Actions
                case "btnNewStart":
                case "btnNew":
                    // After New or Open, the form switches to CoreModeler mode as for recent
                    // projects, whatever the handler did.
                    OnCreateProject();
                    OnChangeMode(Modes.CoreModeler, FormPreferences.ShowModeAuto);
                    break;
                case "btnOpenStart":
                case "btnOpen":
                    OnOpenProject();
                    OnChangeMode(Modes.CoreModeler, FormPreferences.ShowModeAuto);
                    break;
                case "btnSaveStart":
                case "btnSave":
                    // Save is reached from both the backstage and the quick access buttons. Save
                    // As is handled above, under btnSaveAsStart.
                    OnSaveProject();
                    break;
                case "btnQuickPrintStart":
                case "btnQuickPrint":
                    OnQuickPrint();
                    break;
                case "btnUndo":
                    // Undo and redo have one button each and no twins.
                    OnUndo();
                    break;
                case "btnRedo":
                    OnRedo();
                    break;
                case "btnBlueStyleSC":
                    // The "SC" style buttons repeat the Settings style cases with the same
                    // arguments.
                    OnSetStyle(ESupportedStyles.Blue, Color.Blue);
                    break;
                case "btnDarkStyleSC":
                    OnSetStyle(ESupportedStyles.Dark, Color.Black);
                    break;
                case "btnSilverStyleSC":
                    OnSetStyle(ESupportedStyles.Silver, Color.Silver);
                    break;
                case "btnCoreModeSC":
                    // The "SC" mode and language buttons use the same guard on button.Checked as
                    // the Settings ones.
                    if (!button.Checked)
                        OnSetMode(ESupportedModes.Basic);
                    break;
                case "btnExtendedModeSC":
                    if (!button.Checked)
                        OnSetMode(ESupportedModes.Advanced);
                    break;
                case "btnEnglishLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("en");
                    break;
                case "btnSpanishLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("es");
                    break;
                case "btnDeutschLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("de");
                    break;
                case "btnFrancaisLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("fr");
                    break;
                case "btnPortugueseLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("pt");
                    break;
                case "btnRussianLanguageSC":
                    // Russian, Chinese, Dutch, Italian and Japanese exist only as "SC" buttons.
                    // Chinese passes the region-specific name "zh-CN".
                    if (!button.Checked)
                        OnSetLanguage("ru");
                    break;
                case "btnChineseLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("zh-CN");
                    break;
                case "btnDutchLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("nl");
                    break;
                case "btnItalianoLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("it");
                    break;
                case "btnJapaneseLanguageSC":
                    if (!button.Checked)
                        OnSetLanguage("ja");
                    break;

            }

            // This runs after every command, so the overview follows any diagram that was opened,
            // created or switched to. The explicit cast raises InvalidCastException if
            // activeDiagram is not a Crainiate.ERM4.Diagram. A null value passes through.
            FrmOverview.Instance.Diagram = (Crainiate.ERM4.Diagram)activeDiagram;
        }
        #endregion

        #region OnBarManagerBarDock
        /// <summary>
        /// Reacts only when the stencil bar is docked. Other bars are ignored.
        /// </summary>
        private void onBarManagerBarDock(object sender, EventArgs e)
        {
            var bar = sender as Bar;
            if (bar == barStencil)
            {
                var stencil = (BpmnStencil)bar.Controls[0].Controls[0];
                // Reorients the stencil to match the side the bar now sits on.
                bpmnStencil.OrientateByDock(bar.DockSide);

            }
        }
        #endregion

        #region OnBarManagerDockTabChange
        /// <summary>
        /// Handles the change on the selected document tab
        /// </summary>
        private void onBarManagerDockTabChange(object sender, DockTabChangeEventArgs e)
        {
            //If user close all the tabs, an error is thrown when users drag and drop a task
            //from other tab. This fix avoid the error.

            if (e.NewTab != null && e.NewTab is DockContainerItem)
            {
                // The new tab is reported only when it is a DockContainerItem. Other tab types are
                // ignored.
                var container = (e.NewTab as DockContainerItem);
                if (container.Control is DiagramFlowChart)
                {
                    // OnDiagramShown receives the DiagramFlowChart hosted in the tab. Tabs holding
                    // other controls are ignored.
                    OnDiagramShown((DiagramFlowChart)container.Control);

                }
            }
        }
        #endregion

        #region OnBarManagerDockTabClosing
        /// <summary>
        /// Closing a tab reports its diagram to OnDiagramClosed. Tabs without a DiagramFlowChart
        /// control are ignored.
        /// </summary>
        private void onBarManagerDockTabClosing(object sender, DockTabClosingEventArgs e)
        {
            if (e.DockContainerItem != null && e.DockContainerItem.Control is DiagramFlowChart)
            {
                DiagramFlowChart diagram = (e.DockContainerItem.Control as DiagramFlowChart);
                OnDiagramClosed(diagram);
            }
        }
        #endregion

        #region onCustomStyleSelectedColorChanged
        /// <summary>
        /// Applies the Custom style with the colour chosen in the picker. A sender that is not a
        /// ColorPickerDropDown is ignored.
        /// </summary>
        void onCustomStyleSelectedColorChanged(object sender, EventArgs e)
        {
            var submi = sender as ColorPickerDropDown;
            if (submi != null)
            {
                OnSetStyle(ESupportedStyles.Custom, submi.SelectedColor);
            }
        }
        #endregion
    

        #region onDiagramValidatorMessageDoubleClick
        /// <summary>
        /// Double-clicking a validator message passes that message to OnShowValidationMessage.
        /// </summary>
        private void onDiagramValidatorMessageDoubleClick(object sender, MessageEventArgs e)
        {
            OnShowValidationMessage(e.Message);
        }
        #endregion

        #region OnDockSiteLeftControlAdded
        private void onDockSiteLeftControlAdded(object sender, ControlEventArgs e)
        {
            // While a control is docked on the left, the site keeps a width of at least 95 pixels
            // with no height limit.
            dockSiteLeft.MinimumSize = new Size(95, 0);
        }
        #endregion

        #region OnDockSiteLeftControlRemoved
        private void onDockSiteLeftControlRemoved(object sender, ControlEventArgs e)
        {
            // Removing any control sets the left minimum back to 0, whatever remains docked.
            dockSiteLeft.MinimumSize = new Size(0, 0);
        }
        #endregion

        #region onDockSiteRightControlAdded
        void onDockSiteRightControlAdded(object sender, ControlEventArgs e)
        {
            // The right dock site uses the same 95-pixel minimum width as the left.
            dockSiteRight.MinimumSize = new Size(95, 0);
        }

        #endregion

        #region onDockSiteRightControlRemoved
        void onDockSiteRightControlRemoved(object sender, ControlEventArgs e)
        {
            // The right site's minimum returns to 0 on any removal, matching the left side.
            dockSiteRight.MinimumSize = new Size(0, 0);
        }
        #endregion

        #region onHistoryManagerBack
        private void onHistoryManagerBack(object sender, BaseElementEventArgs e)
        {
            // Going back in the history sends the event's element to OnGoToProcess.
            OnGoToProcess(e);
        }
        #endregion
        #endregion
        #endregion
    }
}
