// Stand-in for the PerpetuumSoft instrumentation library's widget (see Model.cs): builds the
// element tree from InstrumentationStream, paints it scaled by ZoomScale, and finds elements by point.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;

namespace PerpetuumSoft.Instrumentation.Windows.Forms
{
    public class IndicatorWidget : UserControl
    {
        private string stream;
        private double zoomScale = 1.0;

        public IndicatorWidget()
        {
            DoubleBuffered = true;
        }

        public Element Instrument { get; private set; }

        public bool HideFocusRectangle { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public double ZoomScale
        {
            get { return zoomScale; }
            set { zoomScale = value; Invalidate(); }
        }

        public string InstrumentationStream
        {
            get { return stream; }
            set
            {
                stream = value;
                List<Element> parents = new List<Element>();
                foreach (string line in value.Split('\n'))
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    int depth = (line.Length - line.TrimStart().Length) / 2;
                    Element element = Element.create(line.Trim(), this);
                    parents.RemoveRange(depth, parents.Count - depth);
                    if (depth == 0)
                    {
                        Instrument = element;
                    }
                    else
                    {
                        parents[depth - 1].children.Add(element);
                    }
                    parents.Add(element);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// The topmost visible element under the point; the instrument itself where nothing else is.
        /// </summary>
        public Element GetElementAt(int x, int y)
        {
            return Instrument.elementAt(new PointF((float)(x / zoomScale), (float)(y / zoomScale))) ?? Instrument;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.ScaleTransform((float)zoomScale, (float)zoomScale);
            Instrument.paint(e.Graphics);
        }
    }
}
