// Stand-in for the old ScottPlot user control (ScottPlotUC with a public "fig") that no registry
// serves. It keeps only the members that FormSTM calls and draws through the served ScottPlot 5.
using System.IO;
using System.Windows.Forms;

namespace ScottPlot
{
    public class Axis
    {
        public double min;
        public double max;
        public double pixelsPerTick;
    }

    public class Figure
    {
        public string labelTitle;
        public string labelX;
        public string labelY;
        public Axis xAxis = new Axis();
        public Axis yAxis = new Axis();

        /// <summary>Divides each axis span by its factor, keeping the span's centre.</summary>
        public void Zoom(double xFrac, double yFrac)
        {
            ZoomAxis(xAxis, xFrac);
            ZoomAxis(yAxis, yFrac);
        }

        private static void ZoomAxis(Axis axis, double frac)
        {
            double centre = (axis.min + axis.max) / 2;
            double half = (axis.max - axis.min) / 2 / frac;
            axis.min = centre - half;
            axis.max = centre + half;
        }

        public void AxisSet(double x1, double x2, double y1, double y2)
        {
            xAxis.min = x1;
            xAxis.max = x2;
            yAxis.min = y1;
            yAxis.max = y2;
        }
    }

    public class ScottPlotUC : UserControl
    {
        public Figure fig = new Figure();

        /// <summary>Draws the figure at the control's size as its background image.</summary>
        public void SizeUpdate()
        {
            Plot plot = new Plot();
            plot.Title(fig.labelTitle);
            plot.XLabel(fig.labelX);
            plot.YLabel(fig.labelY);
            plot.Axes.SetLimits(fig.xAxis.min, fig.xAxis.max, fig.yAxis.min, fig.yAxis.max);
            plot.Axes.Bottom.TickGenerator = new TickGenerators.NumericAutomatic { MinimumTickSpacing = (float)fig.xAxis.pixelsPerTick };
            plot.Axes.Left.TickGenerator = new TickGenerators.NumericAutomatic { MinimumTickSpacing = (float)fig.yAxis.pixelsPerTick };
            byte[] png = plot.GetImageBytes(Width, Height, ImageFormat.Png);
            BackgroundImage = System.Drawing.Image.FromStream(new MemoryStream(png));
        }
    }
}
