// Stand-in for System.Windows.Forms.DataVisualization: Mono's build throws
// NotImplementedException. Only the members the program uses. It draws one chart area: axes from
// Minimum/Maximum/Interval, X labels with LabelStyle.Format (DateTime X values are stored as OLE
// dates), axis titles, the dotted grid and each line series with markers, skipping empty points.
// With CursorX.IsUserSelectionEnabled a drag zooms the X axis; ScaleView.ZoomReset shows all.
// Like the real chart it repaints itself when its points, series, areas, axes or view change.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Chart elements report changes through their Changed delegate, which each owner replaces so
    /// the call climbs from point, axis or series up through area and collection to the chart's
    /// OnElementChanged. That sets mRepaintPending and invalidates once, and OnPaint clears the
    /// flag, so any number of changes before a paint cost one repaint. OnPaint maps values into the
    /// plot rectangle inside fixed pixel margins, and the mouse handlers turn a drag in that
    /// rectangle into a zoom of the X ScaleView.
    /// </summary>
    public enum ChartColorPalette { None, SemiTransparent }
    public enum ChartDashStyle { NotSet, Dot, Solid }
    public enum DateTimeIntervalType { Auto, Seconds, Minutes }
    public enum MarkerStyle { None, Circle }
    public enum ScrollBarButtonStyles { None, SmallScroll }
    public enum SeriesChartType { Point, Line }

    /// <summary>
    /// A part of the chart; Changed asks the chart that owns it to repaint.
    /// </summary>
    public class ChartElement
    {
        internal Action Changed = delegate { };

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Changed();
        }
    }

    public class ChartNamedElement : ChartElement
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Adding or clearing items asks the chart that owns the collection to repaint.
    /// </summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Action Changed = delegate { };

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }
    }

    public class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement, new()
    {
        public T Add(string name)
        {
            T item = new T();
            item.Name = name;
            Add(item);
            return item;
        }

        /// <summary>
        /// Unlike the real collection, which throws ArgumentException when a name is already taken,
        /// this stub adds a second element with the same name, and the name indexer then returns
        /// the first one.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            item.Changed = () => Changed();
            base.InsertItem(index, item);
        }

        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                throw new ArgumentException("No element named " + name);
            }
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
    }

    public class ElementPosition
    {
        public bool Auto { get; set; }
    }

    public class LabelStyle : ChartElement
    {
        private string mFormat;

        public string Format { get { return mFormat; } set { Set(ref mFormat, value); } }
    }

    public class Grid
    {
        public Grid()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class TickMark
    {
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class AxisScrollBar
    {
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public ScrollBarButtonStyles ButtonStyle { get; set; }
        public bool IsPositionedInside { get; set; }
        public Color LineColor { get; set; }
        public double Size { get; set; }
    }

    /// <summary>
    /// The zoomed part of an axis; NaN bounds show all.
    /// </summary>
    public class AxisScaleView : ChartElement
    {
        internal double ViewMinimum = double.NaN;
        internal double ViewMaximum = double.NaN;

        public DateTimeIntervalType SmallScrollSizeType { get; set; }
        public double SmallScrollSize { get; set; }

        public bool IsZoomed
        {
            get { return !double.IsNaN(ViewMinimum); }
        }

        public void Zoom(double viewStart, double viewEnd)
        {
            ViewMinimum = Math.Min(viewStart, viewEnd);
            ViewMaximum = Math.Max(viewStart, viewEnd);
            Changed();
        }

        /// <summary>
        /// numberOfViews is ignored and no zoom history is kept, so this stub always returns to the
        /// full range, whereas the real method undoes that many saved zoom steps.
        /// </summary>
        public void ZoomReset(int numberOfViews)
        {
            ViewMinimum = double.NaN;
            ViewMaximum = double.NaN;
            Changed();
        }
    }

    public class Axis : ChartElement
    {
        private double mMinimum;
        private double mMaximum;
        private double mInterval;
        private string mTitle;

        public Axis()
        {
            Minimum = double.NaN;
            Maximum = double.NaN;
            Interval = double.NaN;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            MajorTickMark = new TickMark();
            ScrollBar = new AxisScrollBar();
            ScaleView = new AxisScaleView();
            LabelStyle.Changed = () => Changed();
            ScaleView.Changed = () => Changed();
        }

        public double Minimum { get { return mMinimum; } set { Set(ref mMinimum, value); } }
        public double Maximum { get { return mMaximum; } set { Set(ref mMaximum, value); } }
        public double Interval { get { return mInterval; } set { Set(ref mInterval, value); } }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public bool IsStartedFromZero { get; set; }
        public string Title { get { return mTitle; } set { Set(ref mTitle, value); } }
        public LabelStyle LabelStyle { get; set; }
        public Grid MajorGrid { get; set; }
        public TickMark MajorTickMark { get; set; }
        public AxisScrollBar ScrollBar { get; set; }
        public AxisScaleView ScaleView { get; set; }
    }

    public class Cursor
    {
        public DateTimeIntervalType IntervalType { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisX2 = new Axis();
            AxisY2 = new Axis();
            CursorX = new Cursor();
            InnerPlotPosition = new ElementPosition();
            AxisX.Changed = () => Changed();
            AxisY.Changed = () => Changed();
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public ElementPosition InnerPlotPosition { get; private set; }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        /// <summary>
        /// DateTime X values are stored as OLE Automation dates.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            double x = (xValue is DateTime) ? ((DateTime)xValue).ToOADate() : Convert.ToDouble(xValue);
            // Only the first Y value is kept, whereas the real AddXY stores each Y value given.
            Add(new DataPoint(x, Convert.ToDouble(yValue[0])));
            return Count - 1;
        }
    }

    public class Series : ChartNamedElement
    {
        public Series()
        {
            Points = new DataPointCollection();
            Points.Changed = () => Changed();
            Color = Color.Empty;
        }

        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public Color Color { get; set; }
        public DataPointCollection Points { get; private set; }
    }

    public class HitTestResult
    {
        /// <summary>
        /// The chart area under the point, or null outside every plot area.
        /// </summary>
        public object Object { get; internal set; }
    }

    public class Chart : Control, ISupportInitialize
    {
        private const int MARGIN_LEFT = 70;
        private const int MARGIN_RIGHT = 20;
        private const int MARGIN_TOP = 10;
        private const int MARGIN_BOTTOM = 50;

        /// <summary>
        /// Pixel X where a drag selection started, or -1.
        /// </summary>
        private int mSelectStart = -1;
        private int mSelectEnd = -1;

        /// <summary>
        /// A repaint has been asked for and not yet done.
        /// </summary>
        private bool mRepaintPending;

        public Chart()
        {
            ChartAreas = new ChartAreaCollection();
            Series = new SeriesCollection();
            ChartAreas.Changed = OnElementChanged;
            Series.Changed = OnElementChanged;
            BackColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        public ChartColorPalette Palette { get; set; }

        /// <summary>
        /// What the chart draws has changed: one repaint serves every change before it.
        /// </summary>
        private void OnElementChanged()
        {
            if (!mRepaintPending)
            {
                mRepaintPending = true;
                Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        public HitTestResult HitTest(int x, int y)
        {
            HitTestResult result = new HitTestResult();
            if (ChartAreas.Count > 0 && PlotRectangle.Contains(x, y))
            {
                result.Object = ChartAreas[0];
            }
            return result;
        }

        private Rectangle PlotRectangle
        {
            get
            {
                return new Rectangle(MARGIN_LEFT, MARGIN_TOP, Math.Max(1, Width - MARGIN_LEFT - MARGIN_RIGHT), Math.Max(1, Height - MARGIN_TOP - MARGIN_BOTTOM));
            }
        }

        /// <summary>
        /// The extent of one value over every non-empty point; 0 to 1 when there is none.
        /// </summary>
        private void GetDataRange(Func<DataPoint, double> value, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (Series series in Series)
            {
                foreach (DataPoint point in series.Points)
                {
                    if (!point.IsEmpty)
                    {
                        min = Math.Min(min, value(point));
                        max = Math.Max(max, value(point));
                    }
                }
            }
            if (min > max)
            {
                min = 0;
                max = 1;
            }
        }

        /// <summary>
        /// The X range shown: the zoomed view, else every non-empty point.
        /// </summary>
        private void GetXRange(ChartArea area, out double min, out double max)
        {
            // AxisX.Minimum, Maximum and Interval are never read for the X range or its divisions,
            // unlike the real chart, which honours them.
            if (area.AxisX.ScaleView.IsZoomed)
            {
                min = area.AxisX.ScaleView.ViewMinimum;
                max = area.AxisX.ScaleView.ViewMaximum;
                return;
            }
            GetDataRange(point => point.XValue, out min, out max);
            if (min == max)
            {
                max = min + 1;
            }
        }

        /// <summary>
        /// The Y range: Minimum and Maximum where set, else the data's.
        /// </summary>
        private void GetYRange(ChartArea area, out double min, out double max)
        {
            // IsStartedFromZero is ignored, so automatic Y bounds are the data's own; the real
            // chart, where that property defaults to true, widens the range to include zero.
            min = area.AxisY.Minimum;
            max = area.AxisY.Maximum;
            if (double.IsNaN(min) || double.IsNaN(max))
            {
                double dataMin, dataMax;
                GetDataRange(point => point.YValues[0], out dataMin, out dataMax);
                if (double.IsNaN(min)) min = dataMin;
                if (double.IsNaN(max)) max = dataMax;
            }
            if (min >= max)
            {
                max = min + 1;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            mRepaintPending = false;
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            if (ChartAreas.Count == 0)
            {
                return;
            }
            ChartArea area = ChartAreas[0];
            Rectangle plot = PlotRectangle;
            double xMin, xMax, yMin, yMax;
            GetXRange(area, out xMin, out xMax);
            GetYRange(area, out yMin, out yMax);
            Func<double, float> toX = x => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> toY = y => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);

            using (Pen gridPen = new Pen(Color.Gray))
            using (StringFormat centered = new StringFormat())
            {
                centered.Alignment = StringAlignment.Center;
                // Y: grid lines and labels every Interval from Minimum
                double yInterval = area.AxisY.Interval;
                if (double.IsNaN(yInterval) || yInterval <= 0 || (yMax - yMin) / yInterval > 100)
                {
                    yInterval = (yMax - yMin) / 5;
                }
                gridPen.DashStyle = (area.AxisY.MajorGrid.LineDashStyle == ChartDashStyle.Dot) ? DashStyle.Dot : DashStyle.Solid;
                for (double y = yMin; y <= yMax + yInterval * 1e-6; y += yInterval)
                {
                    float py = toY(y);
                    if (area.AxisY.MajorGrid.Enabled)
                    {
                        g.DrawLine(gridPen, plot.Left, py, plot.Right, py);
                    }
                    string label = Math.Round(y, 6).ToString(area.AxisY.LabelStyle.Format ?? "");
                    SizeF size = g.MeasureString(label, Font);
                    g.DrawString(label, Font, Brushes.Black, plot.Left - size.Width - 2, py - size.Height / 2);
                }
                // X: five divisions of the shown range, labelled as dates with LabelStyle.Format
                gridPen.DashStyle = (area.AxisX.MajorGrid.LineDashStyle == ChartDashStyle.Dot) ? DashStyle.Dot : DashStyle.Solid;
                for (int i = 0; i <= 5; i++)
                {
                    double x = xMin + (xMax - xMin) * i / 5;
                    float px = toX(x);
                    if (area.AxisX.MajorGrid.Enabled)
                    {
                        g.DrawLine(gridPen, px, plot.Top, px, plot.Bottom);
                    }
                    string label = String.IsNullOrEmpty(area.AxisX.LabelStyle.Format) ? x.ToString() : DateTime.FromOADate(x).ToString(area.AxisX.LabelStyle.Format);
                    g.DrawString(label, Font, Brushes.Black, px, plot.Bottom + 4, centered);
                }
                g.DrawRectangle(Pens.Black, plot);

                // axis titles
                if (!String.IsNullOrEmpty(area.AxisX.Title))
                {
                    g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + plot.Width / 2, Height - Font.Height - 4, centered);
                }
                if (!String.IsNullOrEmpty(area.AxisY.Title))
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(4, plot.Top + plot.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(area.AxisY.Title, Font, Brushes.Black, 0, 0, centered);
                    g.Restore(state);
                }
            }

            // series: a line through consecutive points, broken at empty points, with markers
            GraphicsState clip = g.Save();
            g.SetClip(plot);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Series series in Series)
            {
                if (!String.IsNullOrEmpty(series.ChartArea) && series.ChartArea != area.Name)
                {
                    continue;
                }
                // Palette is never read here, so a series with no Color set is drawn blue whatever
                // palette is chosen.
                Color color = series.Color.IsEmpty ? Color.Blue : series.Color;
                using (Pen linePen = new Pen(color))
                using (Brush markerBrush = new SolidBrush(color))
                {
                    PointF? previous = null;
                    foreach (DataPoint point in series.Points)
                    {
                        if (point.IsEmpty)
                        {
                            previous = null;
                            continue;
                        }
                        PointF current = new PointF(toX(point.XValue), toY(point.YValues[0]));
                        if (series.ChartType == SeriesChartType.Line && previous.HasValue)
                        {
                            g.DrawLine(linePen, previous.Value, current);
                        }
                        if (series.MarkerStyle == MarkerStyle.Circle)
                        {
                            g.FillEllipse(markerBrush, current.X - 2.5f, current.Y - 2.5f, 5, 5);
                        }
                        previous = current;
                    }
                }
            }
            g.Restore(clip);

            // the band being selected
            if (mSelectStart >= 0 && mSelectEnd >= 0)
            {
                using (Brush band = new SolidBrush(Color.FromArgb(64, Color.Gray)))
                {
                    g.FillRectangle(band, Math.Min(mSelectStart, mSelectEnd), plot.Top, Math.Abs(mSelectEnd - mSelectStart), plot.Height);
                }
            }
        }

        private bool SelectionEnabled
        {
            get { return ChartAreas.Count > 0 && ChartAreas[0].CursorX.IsUserSelectionEnabled; }
        }

        /// <summary>
        /// A pixel X kept inside the plot area.
        /// </summary>
        private int ClampToPlot(int x)
        {
            Rectangle plot = PlotRectangle;
            return Math.Max(plot.Left, Math.Min(plot.Right, x));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && SelectionEnabled && PlotRectangle.Contains(e.X, e.Y))
            {
                mSelectStart = e.X;
                mSelectEnd = e.X;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mSelectStart >= 0)
            {
                mSelectEnd = ClampToPlot(e.X);
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Releasing a drag of more than two pixels zooms the X axis to the selected range.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (mSelectStart >= 0)
            {
                Rectangle plot = PlotRectangle;
                int end = ClampToPlot(e.X);
                if (Math.Abs(end - mSelectStart) > 2)
                {
                    ChartArea area = ChartAreas[0];
                    double xMin, xMax;
                    GetXRange(area, out xMin, out xMax);
                    Func<int, double> toValue = px => xMin + (px - plot.Left) * (xMax - xMin) / plot.Width;
                    area.AxisX.ScaleView.Zoom(toValue(mSelectStart), toValue(end));
                }
                mSelectStart = -1;
                mSelectEnd = -1;
                Invalidate();
            }
            base.OnMouseUp(e);
        }
    }
}
