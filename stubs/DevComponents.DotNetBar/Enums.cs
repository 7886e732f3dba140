// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Shortcuts

    /// <summary>Keyboard shortcuts an item answers to; each value is the key combination itself.</summary>
    public enum eShortcut
    {
        /// <summary>No shortcut.</summary>
        None = 0,
        /// <summary>Ctrl+A.</summary>
        CtrlA = Keys.Control | Keys.A,
        /// <summary>Ctrl+B.</summary>
        CtrlB = Keys.Control | Keys.B,
        /// <summary>Ctrl+C.</summary>
        CtrlC = Keys.Control | Keys.C,
        /// <summary>Ctrl+F.</summary>
        CtrlF = Keys.Control | Keys.F,
        /// <summary>Ctrl+H.</summary>
        CtrlH = Keys.Control | Keys.H,
        /// <summary>Ctrl+I.</summary>
        CtrlI = Keys.Control | Keys.I,
        /// <summary>Ctrl+N.</summary>
        CtrlN = Keys.Control | Keys.N,
        /// <summary>Ctrl+O.</summary>
        CtrlO = Keys.Control | Keys.O,
        /// <summary>Ctrl+S.</summary>
        CtrlS = Keys.Control | Keys.S,
        /// <summary>Ctrl+U.</summary>
        CtrlU = Keys.Control | Keys.U,
        /// <summary>Ctrl+V.</summary>
        CtrlV = Keys.Control | Keys.V,
        /// <summary>Ctrl+X.</summary>
        CtrlX = Keys.Control | Keys.X,
        /// <summary>Ctrl+Y.</summary>
        CtrlY = Keys.Control | Keys.Y,
        /// <summary>Ctrl+Z.</summary>
        CtrlZ = Keys.Control | Keys.Z,
        /// <summary>Delete.</summary>
        Del = Keys.Delete,
        /// <summary>Insert.</summary>
        Ins = Keys.Insert,
        /// <summary>F1.</summary>
        F1 = Keys.F1
    }

    #endregion

    #region Styles and layout

    /// <summary>Visual style of a control.</summary>
    public enum eDotNetBarStyle
    {
        /// <summary>Office 2007 look.</summary>
        Office2007
    }

    /// <summary>Colour schemes of the ribbon.</summary>
    public enum eOffice2007ColorScheme
    {
        /// <summary>Blue.</summary>
        Blue,
        /// <summary>Black.</summary>
        Black,
        /// <summary>Silver.</summary>
        Silver,
        /// <summary>Vista glass.</summary>
        VistaGlass
    }

    /// <summary>Where a button's image sits relative to its text.</summary>
    public enum eImagePosition
    {
        /// <summary>Left of the text.</summary>
        Left,
        /// <summary>Above the text (a large ribbon button).</summary>
        Top
    }

    /// <summary>What a button shows.</summary>
    public enum eButtonStyle
    {
        /// <summary>Image only where the host prefers it.</summary>
        Default,
        /// <summary>Image and text.</summary>
        ImageAndText
    }

    /// <summary>Direction in which a container lays out its items.</summary>
    public enum eOrientation
    {
        /// <summary>Side by side.</summary>
        Horizontal,
        /// <summary>One below the other.</summary>
        Vertical
    }

    /// <summary>Horizontal alignment of items in a container.</summary>
    public enum eHorizontalItemsAlignment
    {
        /// <summary>Left.</summary>
        Left,
        /// <summary>Centre.</summary>
        Center,
        /// <summary>Right.</summary>
        Right
    }

    /// <summary>Vertical alignment of items in a container.</summary>
    public enum eVerticalItemsAlignment
    {
        /// <summary>Top.</summary>
        Top,
        /// <summary>Middle.</summary>
        Middle
    }

    /// <summary>Alignment of an item in its bar.</summary>
    public enum eItemAlignment
    {
        /// <summary>Near.</summary>
        Near,
        /// <summary>Centre.</summary>
        Center
    }

    /// <summary>How the start button highlights under the mouse.</summary>
    public enum eHotTrackingStyle
    {
        /// <summary>Whole button.</summary>
        Default,
        /// <summary>The image only.</summary>
        Image
    }

    /// <summary>Sides of a border.</summary>
    [Flags]
    public enum eBorderSide
    {
        /// <summary>No side.</summary>
        None = 0,
        /// <summary>Left side.</summary>
        Left = 1,
        /// <summary>Right side.</summary>
        Right = 2,
        /// <summary>Top side.</summary>
        Top = 4,
        /// <summary>Bottom side.</summary>
        Bottom = 8
    }

    /// <summary>Kind of border line.</summary>
    public enum eBorderType
    {
        /// <summary>No border.</summary>
        None,
        /// <summary>A single line.</summary>
        SingleLine
    }

    /// <summary>When a container item shows in menus.</summary>
    public enum eMenuVisibility
    {
        /// <summary>Always visible.</summary>
        VisibleAlways
    }

    /// <summary>Grab handle of a bar.</summary>
    public enum eGrabHandleStyle
    {
        /// <summary>No handle.</summary>
        None,
        /// <summary>A resize handle.</summary>
        ResizeHandle,
        /// <summary>The handle of a container bar.</summary>
        ContainerHandle
    }

    /// <summary>How a bar lays out its items.</summary>
    public enum eLayoutType
    {
        /// <summary>A toolbar of items.</summary>
        Toolbar,
        /// <summary>A dock window showing the control of its DockContainerItem.</summary>
        DockContainer
    }

    /// <summary>Side a bar is docked to.</summary>
    public enum eDockSide
    {
        /// <summary>Not docked.</summary>
        None,
        /// <summary>Left.</summary>
        Left,
        /// <summary>Right.</summary>
        Right,
        /// <summary>Top.</summary>
        Top,
        /// <summary>Bottom.</summary>
        Bottom,
        /// <summary>The document (fill) area.</summary>
        Document
    }

    /// <summary>Parts of the colour scheme a style colour can be taken from.</summary>
    public enum eColorSchemePart
    {
        /// <summary>No part: the explicit colour is used.</summary>
        None,
        /// <summary>Dock site background, first gradient colour.</summary>
        DockSiteBackgroundColor,
        /// <summary>Dock site background, second gradient colour.</summary>
        DockSiteBackgroundColor2,
        /// <summary>Border of a docked bar.</summary>
        BarDockedBorder,
        /// <summary>Text of a panel.</summary>
        PanelText
    }

    /// <summary>Look of a tab strip.</summary>
    public enum eTabStripStyle
    {
        /// <summary>Office 2007 document tabs.</summary>
        Office2007Document
    }

    /// <summary>Side of the tab control the tabs sit on.</summary>
    public enum eTabStripAlignment
    {
        /// <summary>Top.</summary>
        Top,
        /// <summary>Bottom.</summary>
        Bottom
    }

    /// <summary>How tabs are sized.</summary>
    public enum eTabLayoutType
    {
        /// <summary>Fixed tabs with a navigation box to scroll them.</summary>
        FixedWithNavigationBox
    }

    /// <summary>Colour of a super tooltip.</summary>
    public enum eTooltipColor
    {
        /// <summary>The default colour.</summary>
        Default
    }

    /// <summary>Shape of a balloon (name as called).</summary>
    public enum eBallonStyle
    {
        /// <summary>A balloon with a tip.</summary>
        Balloon
    }

    /// <summary>How a balloon appears.</summary>
    public enum eAlertAnimation
    {
        /// <summary>No animation.</summary>
        None,
        /// <summary>Slides in from the bottom.</summary>
        BottomToTop
    }

    /// <summary>Side of the balloon its tip points from.</summary>
    public enum eTipPosition
    {
        /// <summary>Tip at the top.</summary>
        Top,
        /// <summary>Tip at the bottom.</summary>
        Bottom
    }

    #endregion
}
