// Stand-in for the commercial PerpetuumSoft instrumentation library (a gauge renderer), which no
// registry here serves: only the members that ChronometerForm uses. An instrument is read from a
// plain text stream, one element a line, indented two spaces under its parent:
//   Kind Name X Y Width Height AARRGGBB [Text]
// Kind is Group (a filled ellipse), Digits or Label (text), or Slider (Text holds its maximum).
// Later lines are drawn over earlier ones.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using PerpetuumSoft.Instrumentation.Model.Specialized;
using PerpetuumSoft.Instrumentation.Windows.Forms;

namespace PerpetuumSoft.Instrumentation.Model
{
    public class Element
    {
        internal readonly List<Element> children = new List<Element>();
        internal IndicatorWidget widget;
        internal RectangleF bounds;
        internal Color color;
        protected string text = string.Empty;
        private bool visible = true;

        public string Name { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Recalculate(); }
        }

        internal static Element create(string line, IndicatorWidget widget)
        {
            string[] f = line.Split(new[] { ' ' }, 8);
            Element element;
            switch (f[0])
            {
                case "Digits": element = new Digits(); break;
                case "Label": element = new Label(); break;
                case "Slider": element = new Slider(); break;
                default: element = new Group(); break;
            }
            element.Name = f[1];
            element.bounds = new RectangleF(float.Parse(f[2], CultureInfo.InvariantCulture), float.Parse(f[3], CultureInfo.InvariantCulture),
                float.Parse(f[4], CultureInfo.InvariantCulture), float.Parse(f[5], CultureInfo.InvariantCulture));
            element.color = Color.FromArgb(int.Parse(f[6], NumberStyles.HexNumber));
            element.text = f.Length > 7 ? f[7] : string.Empty;
            element.widget = widget;
            return element;
        }

        public Element GetObject(string name)
        {
            foreach (Element child in children)
            {
                Element found = child.Name == name ? child : child.GetObject(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void Recalculate()
        {
            if (widget != null)
            {
                widget.Invalidate();
            }
        }

        internal Element elementAt(PointF point)
        {
            if (!visible)
            {
                return null;
            }
            for (int i = children.Count - 1; i >= 0; i--)
            {
                Element found = children[i].elementAt(point);
                if (found != null)
                {
                    return found;
                }
            }
            return bounds.Contains(point) ? this : null;
        }

        internal void paint(Graphics g)
        {
            if (visible)
            {
                draw(g);
                foreach (Element child in children)
                {
                    child.paint(g);
                }
            }
        }

        protected virtual void draw(Graphics g)
        {
            using (Font font = new Font(FontFamily.GenericMonospace, bounds.Height * 0.8f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(color))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(text, font, brush, bounds, format);
            }
        }
    }

    public class Group : Element
    {
        protected override void draw(Graphics g)
        {
            using (Brush brush = new SolidBrush(color))
            {
                g.FillEllipse(brush, bounds);
            }
        }
    }

    public class Label : Element
    {
    }

    public class Slider : Element
    {
        private double value;

        public double Value
        {
            get { return value; }
            set { this.value = value; Recalculate(); }
        }

        protected override void draw(Graphics g)
        {
            float middle = bounds.Y + bounds.Height / 2;
            float x = bounds.X + bounds.Width * (float)(value / double.Parse(text, CultureInfo.InvariantCulture));
            using (Pen pen = new Pen(color))
            using (Brush brush = new SolidBrush(color))
            {
                g.DrawLine(pen, bounds.X, middle, bounds.Right, middle);
                g.FillEllipse(brush, x - bounds.Height / 2, bounds.Y, bounds.Height, bounds.Height);
            }
        }
    }
}

namespace PerpetuumSoft.Instrumentation.Model.Specialized
{
    public class Digits : Element
    {
        public string Text
        {
            get { return text; }
            set { text = value; Recalculate(); }
        }
    }
}
