/*
 * Wraps a BPMN graphical element in a diagram shape. It copies the element's position, colours,
 * size and text formatting onto the shape and gives the shape four ports, one per side. The
 * element and descriptor constructors run OnConfigureElement, then UpdatePath, then SetUpMarkers,
 * so subclasses build their outline and markers after the element's properties are in place. Text
 * lives in the built-in Label or, when that label is hidden, in outLabel. DisplayTextOutside draws
 * outLabel below the shape, and a hidden child shape mirrors it for editing. Connector queries
 * scan every line of the containing diagram and match on which end docks to this shape.
 */
using System;
using System.Collections.Generic;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrireNor.PM.Routing;
using PrireNor.PM.UI.Shapes.Markers;
using PrireNor.PM.BusinessLogic;


namespace PrireNor.PM.UI.Shapes
{
    [Serializable()]
    public abstract class BaseShape : ComplexShape, ISerializable
    {
        /// <summary>
        /// Key of the hidden child shape whose label mirrors the outside text for editing.
        /// OnConfigureElement adds it, and TextLabel and onLabelInvalid look it up.
        /// </summary>
        private const string TEXT_SHAPE_KEY = "TextShape";

        /// <summary>
        /// Serialization keys. GetObjectData writes them and the deserialization constructor reads
        /// them, so both must stay in step.
        /// </summary>
        private static readonly string OutLabelKey = "OutLabel";
        private static readonly string BpmnElementTypeKey = "BpmnElementType";
        /// <summary>
        /// Fallback descriptor. The getter overwrites it from BpmnElement whenever one is set, so
        /// it only decides the result while BpmnElement is null.
        /// </summary>
        private GraphicalElementDescriptor bpmnElementType;

        //Texto del elemento que se ubicará por fuera de la forma en caso de que la configuración diga que el texto 
        //se verá fuera del elemento.
        private TextLabel outLabel = null;
        /// <summary>
        /// Subclasses fill this in SetUpMarkers. Render draws the visible markers after the shape
        /// body.
        /// </summary>
        private List<BaseMarker> markers = new List<BaseMarker>();

        //Guarda el alto en pixeles que el texto por fuera es capaz de ocupar
        private int outTextHeight = 0;

        /// <summary>
        /// Inicializa un BaseShape con un elemento BPMN especifico.
        /// </summary>
        /// <param name="bpmnElement"></param>
        public BaseShape(GraphicalElement bpmnElement)
            : base()
        {
            BpmnElement = bpmnElement;
            // The descriptor is derived from the element, then passes through the setter's
            // validation, which throws ArgumentException if this subclass rejects it.
            BpmnElementType = ElementFactory.GetElementFactory().GetElementType(bpmnElement);
            // BpmnElement must be set before this call, because OnConfigureElement reads its
            // graphical properties outside any try block. Path and markers depend on the size it
            // assigns, so they are built afterwards.
            OnConfigureElement();
            UpdatePath();
            SetUpMarkers();
        }

        /// <summary>
        /// Inicializa un BaseShape a partir de un descriptor de tipo de dato BPMN.
        /// </summary>
        /// <param name="bpnmElementType"></param>
        public BaseShape(GraphicalElementDescriptor bpnmElementType)
            : base()
        {
            this.BpmnElementType = bpnmElementType;
            // The descriptor has already been validated by the setter before the factory creates a
            // matching element. A rejected descriptor therefore throws before any element exists.
            this.BpmnElement = ElementFactory.GetElementFactory().Create(bpnmElementType);
            OnConfigureElement();
            UpdatePath();
            SetUpMarkers();
        }

        public BaseShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Only these two values are read here, under the same keys GetObjectData writes, and
            // OnConfigureElement does not run. The type goes through the validating setter, so a
            // stored descriptor this subclass rejects throws during deserialization.
            this.outLabel = (TextLabel)info.GetValue(OutLabelKey, typeof(TextLabel));
            this.BpmnElementType = (GraphicalElementDescriptor)info.GetValue(BpmnElementTypeKey, typeof(GraphicalElementDescriptor));
        }

        /// <summary>
        /// Constructor for copy.
        /// </summary>
        /// <param name="prototype"></param>
        public BaseShape(BaseShape prototype)
            : base(prototype)
        {
            // Unlike the element and descriptor constructors, this one runs none of
            // OnConfigureElement, UpdatePath or SetUpMarkers. The type is written straight to the
            // field, skipping ValidateBpmnElementType.
            this.BpmnElement = prototype.BpmnElement;
            this.bpmnElementType = prototype.BpmnElementType;

            if (prototype.outLabel != null)
            {
                // The outside label is rebuilt through TextLabel's copy constructor. When the
                // prototype has no outside label, outLabel stays null.
                this.outLabel = new TextLabel(prototype.outLabel);
            }
        }

        /// <summary>
        /// Raised by OnTextChanged, which onLabelInvalid calls after each label edit.
        /// </summary>
        public event EventHandler TextChanged;

        #region Public Properties
        /// <summary>
        /// Each subclass keeps its own typed element, and its setter decides which element types
        /// are accepted.
        /// </summary>
        public abstract GraphicalElement BpmnElement { get; set; }

        public GraphicalElementDescriptor BpmnElementType
        {
            get
            {
                // The descriptor is recomputed from the element on every read, so it follows
                // changes to the element; the cached field is refreshed as a side effect.
                if (BpmnElement != null)
                {
                    bpmnElementType = ElementFactory.GetElementFactory().GetElementType(BpmnElement);
                }

                return bpmnElementType;
            }
            set
            {
                // The subclass decides through ValidateBpmnElementType. A rejected value leaves
                // the previous descriptor in place and throws.
                if (ValidateBpmnElementType(value))
                {
                    bpmnElementType = value;
                }
                else
                {
                    throw new ArgumentException("The given value is invalid for this shape type.", "BpmnElementType");
                }
            }
        }

        public virtual GraphicalProperties GraphicalProperties
        {
            get
            {
                // Builds a new snapshot on every read. Changing the returned object does not move,
                // resize or recolour the shape.
                return new GraphicalProperties
                {
                    Width = this.Width,
                    Height = this.Height,
                    X = this.X,
                    Y = this.Y,
                    BorderColor = this.BorderColor,
                    BackgroundColor = this.BackColor
                };
            }
        }

        public List<BaseMarker> Markers
        {
            get
            {
                return markers;
            }
        }

        /// <summary>
        /// Lists lines whose end is docked to this shape, either directly or through a port whose
        /// parent is this shape. Returns an empty list when the shape has no container, and every
        /// call scans all lines.
        /// </summary>
        public List<ConnectingShape> InConnectors
        {
            get
            {
                var connectors = new List<ConnectingShape>();

                if (this.Container != null)
                {
                    foreach (Line line in this.Container.Lines.Values)
                    {
                        var con = line as ConnectingShape;
                        if (con != null && (con.End.Shape == this || (con.End.Port != null && con.End.Port.Parent == this)))
                        {
                            connectors.Add(con);
                        }
                    }
                }

                return connectors;
            }
        }

        public List<ConnectingShape> OutConnectors
        {
            get
            {
                var connectors = new List<ConnectingShape>();

                if (this.Container != null)
                {
                    foreach (Line line in this.Container.Lines.Values)
                    {
                        var con = line as ConnectingShape;
                        // Matches on the start's DockedElement only, unlike InConnectors, which
                        // checks the end's shape and the parent of the end's port.
                        if (con != null && con.Start.DockedElement == this)
                        {
                            connectors.Add(con);
                        }
                    }
                }

                return connectors;
            }
        }

        public virtual TextLabel TextLabel
        {
            get
            {
                if (this.Label.Visible)
                {
                    // Detaching before attaching keeps exactly one subscription however often this
                    // getter runs, so each label change raises TextChanged once.
                    this.Label.LabelInvalid -= onLabelInvalid;
                    this.Label.LabelInvalid += onLabelInvalid;

                    return this.Label;
                }
                else
                {
                    // When the built-in label is hidden, the editable label is the one on the
                    // hidden child shape, which is sized and placed to cover the outside text.
                    if (this.Children.Contains(TEXT_SHAPE_KEY))
                    {
                        Shape s = (Shape)Children[TEXT_SHAPE_KEY];
                        // The handler is detached while Text is copied in, so that assignment
                        // cannot reach onLabelInvalid and write back into Text.
                        s.Label.LabelInvalid -= onLabelInvalid;
                        s.Label.Text = this.Text;
                        s.Label.LabelInvalid += onLabelInvalid;

                        // The height is five font lines or the height DisplayTextOutside last
                        // measured, whichever is larger.
                        float h = outLabel.Font.Height * 5;
                        if (h < this.outTextHeight)
                        {
                            h = this.outTextHeight;
                        }

                        // Example: a shape at (100, 200) sized 40 by 50, with a 12-pixel font and
                        // a shorter measured text, gives h = 60 and a child of 86 by 66. The child
                        // is placed at (77, 252): centred under the shape and 2 pixels below it.
                        s.Size = new SizeF(this.Width * 2 + 6, h + 6);
                        s.Location = new PointF(this.X + this.Width / 2 - s.Size.Width / 2, this.Y + this.Height + 2);

                        return s.Label;
                    }
                    else
                    {
                        // Returns null when the built-in label is hidden and no editing child
                        // exists.
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Texto que se mostrara por fuera del elemento
        /// </summary>
        public virtual TextLabel OutLabel { get { return this.outLabel; } }

        #endregion

        /// <summary>
        /// Texto interno del BaseShape (real y no graficado)
        /// </summary>
        public virtual string Text
        {
            get
            {
                // The visible built-in label wins, then outLabel; with neither, the text is empty.
                if (this.Label != null && this.Label.Visible)
                {
                    return Label.Text;
                }
                else if (this.outLabel != null)
                {
                    return outLabel.Text;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Makes the same choice as the getter. With neither label available, the value is
                // discarded.
                if (this.Label != null && this.Label.Visible)
                {
                    this.Label.Text = value;
                }
                else if (this.outLabel != null)
                {
                    outLabel.Text = value;
                }
            }
        }

        /// <summary>
        /// Chooses, among the ports facing the given side, the one that the fewest outgoing
        /// connectors start from. Incoming connectors are not counted.
        /// </summary>
        public Port GetFreePort(PortOrientation orientation)
        {
            var connectors = this.OutConnectors;
            List<Port> orientationPorts = new List<Port>();
            Port definitive = null;
            int lowerCount = 0;
            int count;

            //Obtenemos la lista de puertos con la orientacion adecuada.
            foreach (Port p in this.Ports.Values)
            {
                if (p.Orientation == orientation)
                {
                    orientationPorts.Add(p);
                }
            }

            // Sorting by Percent ascending fixes the order in which equal counts are resolved
            // below.
            orientationPorts.Sort(new PortComparer());

            //Analizamos esta lista con la intencion de encontrar los puertos libres 
            //y de ser posible el mas cercano al centro.
            foreach (Port port in orientationPorts)
            {
                //Contamos la cantidad de conectores que estan usando este puerto.

                count = 0;

                foreach (ConnectingShape connector in connectors)
                {
                    if (connector.Start.Port == port)
                    {
                        count++;
                    }
                }

                // The first port seeds the choice, and later ports replace it only with a strictly
                // lower count, so ties stay with the lower Percent. Example: ports at 25, 50 and
                // 75 used by 1, 0 and 0 connectors yield the port at 50.
                if (definitive == null)
                {
                    definitive = port;
                    lowerCount = count;
                }
                else if (count < lowerCount)
                {
                    definitive = port;
                    lowerCount = count;
                }
            }

            // Null when no port faces the requested side.
            return definitive;
        }

        /// <summary>
        /// Retorna los conectores entrantes que coinciden con un tipo en especifico.
        /// </summary>
        /// <param name="connectorType">Tipo de conectores</param>
        /// <returns></returns>
        public List<ConnectingShape> GetInConnectors(ConnectingObjectType connectorType)
        {
            var connectors = new List<ConnectingShape>();

            if (this.Container != null)
            {
                foreach (Line line in this.Container.Lines.Values)
                {
                    var con = line as ConnectingShape;
                    // Unlike InConnectors, the end is matched through DockedElement, and the
                    // connector's BPMN type must equal the requested one.
                    if (con != null && con.End.DockedElement == this && con.BpmnConnectingObjectType == connectorType)
                    {
                        connectors.Add(con);
                    }
                }
            }

            return connectors;
        }

        /// <summary>
        /// Retorna los conectores salientes que coinciden con un tipo en especifico.
        /// </summary>
        /// <param name="connectorType">Tipo de conectores</param>
        /// <returns></returns>
        public List<ConnectingShape> GetOutConnectors(ConnectingObjectType connectorType)
        {
            var connectors = new List<ConnectingShape>();

            if (this.Container != null)
            {
                foreach (Line line in this.Container.Lines.Values)
                {
                    var con = line as ConnectingShape;
                    // The same scan as OutConnectors, further filtered by connector type.
                    if (con != null && con.Start.DockedElement == this && con.BpmnConnectingObjectType == connectorType)
                    {
                        connectors.Add(con);
                    }
                }
            }

            return connectors;
        }

        #region Protected Methods
        /// <summary>
        /// Subclasses build the outline here from the current Width and Height. It runs after
        /// configuration and again on every resize.
        /// </summary>
        protected abstract void UpdatePath();
        /// <summary>
        /// Decides which descriptors this shape accepts. The BpmnElementType setter throws when it
        /// returns false.
        /// </summary>
        protected abstract bool ValidateBpmnElementType(GraphicalElementDescriptor bpmnElementType);

        /// <summary>
        /// Empty by default. It runs after UpdatePath in the element and descriptor constructors
        /// and on every resize, and subclasses fill Markers here.
        /// </summary>
        public virtual void SetUpMarkers()
        {
        }

        protected virtual void DisplayTextOutside(Graphics graphics, IRender render)
        {
            // Draws only when the built-in label is hidden and outLabel exists and holds text.
            if (this.Label != null && !this.Label.Visible && this.outLabel != null)
            {
                if (string.IsNullOrEmpty(outLabel.Text))
                {
                    return;
                }

                string str = outLabel.Text;
                int length = str.Length;
                int fontHeight = outLabel.Font.Height;
                float boxWidth = this.Width * 2;

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                // The box is twice the shape's width, starting half a width left of the shape's
                // origin so it is centred on the shape. It sits 5 pixels below the bottom edge and
                // starts one font line tall.
                RectangleF rect = new RectangleF(-(this.Width / 2), this.Height + 5, boxWidth, fontHeight);

                int charactersFitted;
                int linesFilled;

                // Grows the box one font line at a time until MeasureString reports that every
                // character fits. For example, text needing three lines at a 12-pixel font ends at
                // a height of 36.
                do
                {
                    graphics.MeasureString(str, outLabel.Font, rect.Size, format, out charactersFitted, out linesFilled);
                    if (charactersFitted < length)
                    {
                        rect.Height += fontHeight;
                    }
                }
                while (charactersFitted < length);

                // Stored so the TextLabel getter can size the editing child to the same height.
                outTextHeight = (int)rect.Height;
                outLabel.Render(graphics, new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, outTextHeight), render);
            }
        }

        /// <summary>
        /// Creates a fresh, empty outLabel and the hidden editing child. It then copies position,
        /// colours and size from the element's graphical properties and adds four ports keyed "1"
        /// to "4", one per side. BpmnElement must already be set, since these reads sit outside any
        /// try block.
        /// </summary>
        protected virtual void OnConfigureElement()
        {
            outLabel = new TextLabel(string.Empty);

            // An existing label is kept, so a subclass can prepare Label before calling the base,
            // as DataObjectShape does.
            if (this.Label == null)
            {
                Label = new TextLabel(string.Empty);
            }

            Shape textContainer = new Shape();
            textContainer.Label = new TextLabel(string.Empty);
            textContainer.Visible = false;
            this.Children.Add(TEXT_SHAPE_KEY, textContainer);
            this.X = BpmnElement.GraphicalProperties.X;
            this.Y = BpmnElement.GraphicalProperties.Y;
            this.BorderColor = BpmnElement.GraphicalProperties.BorderColor;
            this.BackColor = BpmnElement.GraphicalProperties.BackgroundColor;
            this.Size = BpmnElement.GraphicalProperties.Size;
            // Opacity and clipping are set after the element's values, so every shape starts with
            // the same settings regardless of the element.
            this.Opacity = 150;
            this.Clip = false;

            this.Ports.Add("1", new Port(PortOrientation.Top));
            this.Ports.Add("2", new Port(PortOrientation.Right));
            this.Ports.Add("3", new Port(PortOrientation.Left));
            this.Ports.Add("4", new Port(PortOrientation.Bottom));

            //Texto del shape
            try
            {
                // The same formatting is applied to three labels in turn: the built-in label, the
                // child's label and outLabel. Each label has its own try block, so a failure on
                // one leaves the others untouched, and settings made before the failure stay.
                Label.Alignment = BpmnElement.GraphicalProperties.Formatting.Alignment;
                Label.Color = BpmnElement.GraphicalProperties.Formatting.ColorFont;
                Label.FontSize = BpmnElement.GraphicalProperties.Formatting.SizeFont;
                bool italic = false;
                bool bold = false;
                bool strikeout = false;
                bool underline = false;



                // The FontFamily constructor throws ArgumentException for a family name that is
                // not installed. The empty catch then skips the style flags and font name for this
                // label, while alignment, colour and size keep their new values.
                FontFamily fontFamily = new FontFamily(BpmnElement.GraphicalProperties.Formatting.FontName);


                // If the family has a regular face, the element's bold, italic, strikeout and
                // underline flags are used as given. Otherwise each style the family offers is
                // forced on, and only the unavailable ones fall back to the element's flag. For
                // example, a family that offers only bold ends up bold whatever the flag says.
                if (fontFamily.IsStyleAvailable(FontStyle.Regular))
                {
                    Label.Bold = BpmnElement.GraphicalProperties.Formatting.Bold;
                    Label.Italic = BpmnElement.GraphicalProperties.Formatting.Italic;
                    Label.Strikeout = BpmnElement.GraphicalProperties.Formatting.Strikeout;
                    Label.Underline = BpmnElement.GraphicalProperties.Formatting.Underline;
                }
                else
                {
                    bold = fontFamily.IsStyleAvailable(FontStyle.Bold);
                    italic = fontFamily.IsStyleAvailable(FontStyle.Italic);
                    strikeout = fontFamily.IsStyleAvailable(FontStyle.Strikeout);
                    underline = fontFamily.IsStyleAvailable(FontStyle.Underline);

                    if (bold)
                    {
                        Label.Bold = true;
                    }
                    else
                    {
                        Label.Bold = BpmnElement.GraphicalProperties.Formatting.Bold;
                    }

                    if (italic)
                    {
                        Label.Italic = true;
                    }
                    else
                    {
                        Label.Italic = BpmnElement.GraphicalProperties.Formatting.Italic;
                    }

                    if (strikeout)
                    {
                        Label.Strikeout = true;
                    }
                    else
                    {
                        Label.Strikeout = BpmnElement.GraphicalProperties.Formatting.Strikeout;

                    }

                    if (underline)
                    {
                        Label.Underline = true;
                    }
                    else
                    {
                        Label.Underline = BpmnElement.GraphicalProperties.Formatting.Underline;
                    }
                }

                // The font name is applied after the style flags.
                Label.FontName = BpmnElement.GraphicalProperties.Formatting.FontName;

            }
            catch
            {
            }

            try
            {
                // Applies the same steps to the hidden editing child's label, so text being edited
                // there looks like the outside text.
                Shape s = (Shape)Children[TEXT_SHAPE_KEY];
                s.Label.Alignment = BpmnElement.GraphicalProperties.Formatting.Alignment;
                s.Label.Color = BpmnElement.GraphicalProperties.Formatting.ColorFont;
                s.Label.FontSize = BpmnElement.GraphicalProperties.Formatting.SizeFont;

                bool italic = false;
                bool bold = false;
                bool strikeout = false;
                bool underline = false;
                FontFamily fontFamily = new FontFamily(BpmnElement.GraphicalProperties.Formatting.FontName);

                if (fontFamily.IsStyleAvailable(FontStyle.Regular))
                {
                    s.Label.Bold = BpmnElement.GraphicalProperties.Formatting.Bold;
                    s.Label.Italic = BpmnElement.GraphicalProperties.Formatting.Italic;
                    s.Label.Strikeout = BpmnElement.GraphicalProperties.Formatting.Strikeout;
                    s.Label.Underline = BpmnElement.GraphicalProperties.Formatting.Underline;
                }
                else
                {
                    bold = fontFamily.IsStyleAvailable(FontStyle.Bold);
                    italic = fontFamily.IsStyleAvailable(FontStyle.Italic);
                    strikeout = fontFamily.IsStyleAvailable(FontStyle.Strikeout);
                    underline = fontFamily.IsStyleAvailable(FontStyle.Underline);

                    if (bold)
                    {
                        s.Label.Bold = true;
                    }
                    else
                    {
                        s.Label.Bold = BpmnElement.GraphicalProperties.Formatting.Bold;
                    }

                    if (italic)
                    {
                        s.Label.Italic = true;
                    }
                    else
                    {
                        s.Label.Italic = BpmnElement.GraphicalProperties.Formatting.Italic;
                    }

                    if (strikeout)
                    {
                        s.Label.Strikeout = true;
                    }
                    else
                    {
                        s.Label.Strikeout = BpmnElement.GraphicalProperties.Formatting.Strikeout;
                    }

                    if (underline)
                    {
                        s.Label.Underline = true;
                    }
                    else
                    {
                        s.Label.Underline = BpmnElement.GraphicalProperties.Formatting.Underline;
                    }
                }

                s.Label.FontName = BpmnElement.GraphicalProperties.Formatting.FontName;

            }
            catch
            {
            }

            try
            {
                // Applies the same steps to outLabel, which DisplayTextOutside draws.
                outLabel.Alignment = BpmnElement.GraphicalProperties.Formatting.Alignment;
                outLabel.Color = BpmnElement.GraphicalProperties.Formatting.ColorFont;
                outLabel.FontSize = BpmnElement.GraphicalProperties.Formatting.SizeFont;

                bool italic = false;
                bool bold = false;
                bool strikeout = false;
                bool underline = false;
                FontFamily fontFamily = new FontFamily(BpmnElement.GraphicalProperties.Formatting.FontName);

                if (fontFamily.IsStyleAvailable(FontStyle.Regular))
                {
                    this.outLabel.Bold = BpmnElement.GraphicalProperties.Formatting.Bold;
                    this.outLabel.Italic = BpmnElement.GraphicalProperties.Formatting.Italic;
                    this.outLabel.Strikeout = BpmnElement.GraphicalProperties.Formatting.Strikeout;
                    this.outLabel.Underline = BpmnElement.GraphicalProperties.Formatting.Underline;
                }
                else
                {
                    bold = fontFamily.IsStyleAvailable(FontStyle.Bold);
                    italic = fontFamily.IsStyleAvailable(FontStyle.Italic);
                    strikeout = fontFamily.IsStyleAvailable(FontStyle.Strikeout);
                    underline = fontFamily.IsStyleAvailable(FontStyle.Underline);

                    if (bold)
                    {
                        this.outLabel.Bold = true;
                    }
                    else
                    {
                        this.outLabel.Bold = BpmnElement.GraphicalProperties.Formatting.Bold;
                    }

                    if (italic)
                    {
                        this.outLabel.Italic = true;
                    }
                    else
                    {
                        this.outLabel.Italic = BpmnElement.GraphicalProperties.Formatting.Italic;
                    }

                    if (strikeout)
                    {
                        this.outLabel.Strikeout = true;
                    }
                    else
                    {
                        this.outLabel.Strikeout = BpmnElement.GraphicalProperties.Formatting.Strikeout;
                    }

                    if (underline)
                    {
                        this.outLabel.Underline = true;
                    }
                    else
                    {
                        this.outLabel.Underline = BpmnElement.GraphicalProperties.Formatting.Underline;
                    }
                }

                this.outLabel.FontName = BpmnElement.GraphicalProperties.Formatting.FontName;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Usado cuando cambia el texto del elemento.
        /// </summary>
        protected virtual void OnTextChanged()
        {
            // Skips the call when there are no subscribers.
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Private methods
        private void onLabelInvalid(object sender, EventArgs e)
        {
            // When the built-in label is hidden, the edit happened on the child's label. Copying
            // its text into Text stores it in outLabel, because the Text setter writes there while
            // Label is hidden. TextChanged is raised in both cases.
            if (!this.Label.Visible && this.Children.Contains(TEXT_SHAPE_KEY))
            {
                Shape s = (Shape)Children[TEXT_SHAPE_KEY];
                this.Text = s.Label.Text;
            }

            OnTextChanged();
        }
        #endregion


        #region Overriden methods
        protected override void OnSizeChanged(RectangleF rect)
        {
            base.OnSizeChanged(rect);
            // The outline and markers are rebuilt after the base handles the new size, so they
            // match the new Width and Height.
            UpdatePath();
            SetUpMarkers();
        }

        protected override void Render(Graphics graphics, IRender render)
        {
            // Drawing order is the body first, then the visible markers over it, then the outside
            // text below the shape.
            base.Render(graphics, render);

            if (markers != null)
            {
                foreach (BaseMarker m in markers)
                {
                    if (m.Visible)
                    {
                        m.Render(graphics);
                    }
                }
            }

            DisplayTextOutside(graphics, render);
        }
        #endregion

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Uses the same keys the deserialization constructor reads. Base data is written after
            // these two values.
            info.AddValue(OutLabelKey, this.outLabel);
            info.AddValue(BpmnElementTypeKey, this.BpmnElementType);
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
