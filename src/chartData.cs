namespace Chartz
{
    /// <summary>
    /// One chart's settings, read by LoadChartSetting, and its points, read by LoadChartDataSeries.
    /// </summary>
    public struct chartData
    {
        public string title;
        public int chart_type;
        public int DataSeriesNo;

        public string XAxisTitle;
        public string YAxisTitle;
        public int XAxisScaleMin;
        public int XAxisScaleMax;
        public int XAxisScaleBaseTic;
        public int XAxisType;
        public int XAxisMajorGridIsVisible;
        public int YAxisMajorGridIsVisible;

        public int BarFillColor1;
        public int BarFillColor2;
        public int BarFillColor3;
        public int BarFillType;
        public string Bar1Label;
        public string Bar2Label;
        public string Bar3Label;
        public string Bar4Label;
        public string Bar5Label;
        public string Bar6Label;

        public int PCShowTotal;
        public int PIBorderColor;
        public int PIBorderWidth;
        public int PIDisplacement;
        public int PIFillBrush;
        public int PIFillColor;
        public int PIFillType;
        public int PIFontSize;
        public int PIIsBorderVisible;
        public int PIIsVisible;
        public int PILabelType;
        public int PIPercentDecimalDigits;
        public int PIValueDecimalDigits;

        // Point values in file order, their category labels, and the values of series n in row
        // n of ym, with ymIndex[n] counting them. yIndex is the number of points read.
        public double[] y;
        public string[] labels;
        public double[,] ym;
        public int[] ymIndex;
        public int yIndex;
    }
}
