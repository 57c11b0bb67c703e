/*
 * Draws one chart from two XML files named on the command line, in a window that can be kept above
 * other windows. The constructor reads the arguments and derives the data file name. On Load, the
 * settings file is read into chartData1 and then the data file. chart_type then picks the pie,
 * single-bar or multi-bar setup, which builds the ZedGraph pane from that shared state. Settings
 * must be read before data, because the data reader places labels by a rule that depends on
 * chart_type; when del is given, both files are deleted after drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using CommandLine;
using CommandLine.Utility ;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO ;
using Chartz.Properties;

namespace Chartz
{
  public partial class Form1 : Form
  {
        /// <summary>
        /// Capacity of every per-point array: y, labels, the columns of ym, and ymIndex. The data
        /// reader stops after this many points, and the multi-series chart copies this many values
        /// from each series row into the bar curves it adds.
        /// </summary>
        public const int maxDataSeriesElement = 1000 ;
        
        public Form1()
        {
            // Must run first, because the constructor later sets btnStickpin.Image and btnStickpin
            // is only created here.
            InitializeComponent();

            // GetCommandLineArgs puts the program path at element 0, so a length above 1 means at
            // least one real argument was given.
            string[] args = Environment.GetCommandLineArgs();
            Arguments CommandLine = new Arguments(args);
            if (args.Length > 1)
            {
                // Whether this names a real file is checked only later, by File.Exists in
                // Form1_Load.
                lsDatabaseName = CommandLine["xml"];

            }
            else
            {
                // Any nonzero formStatus makes Form1_Load show an error and draw nothing.
                formStatus = 1; // No arguments
            }
 		
            // The data file sits in the same folder as the settings file, with the name stripped
            // of its extension plus Data.xml. For example, C:\charts\sales.xml gives
            // C:\charts\salesData.xml, and sales.xml with no folder gives salesData.xml in the
            // working directory.
            if (Path.GetDirectoryName(lsDatabaseName) != "")
            {
               lsDataSeriesFile = Path.GetDirectoryName(lsDatabaseName) + @"\" + Path.GetFileNameWithoutExtension(lsDatabaseName) + "Data.xml";
            }
            else
            {
               lsDataSeriesFile = Path.GetFileNameWithoutExtension(lsDatabaseName) + "Data.xml";
            }
            // Only the presence of del is tested; its value is not read.
            if(CommandLine["del"] != null)
            {
                deleteDBFile = 1 ; // Delete DB file after created chart
                
            }
            string seqnoArgument = CommandLine["seqno"] ; 
            if(seqnoArgument != null) 
            {
               // Text that Convert.ToInt32 cannot parse throws FormatException here in the
               // constructor, outside any try block.
               chartSeqno = Convert.ToInt32 (seqnoArgument.Trim() ); // Seqno of charts inside same database
            }
            else
            {
                chartSeqno = 1 ;
            }
            // The window starts on top, so the pin image is switched to PINDWN16, replacing the
            // PINTOP16 set in InitializeComponent; btnStickpin_Click keeps the flag and the image
            // in step.
            TopMost = true;
            btnStickpin.Image = Resources.PINDWN16;
        }

        /// <summary>
        /// Path of the settings XML from the xml argument; it is also one of the two files deleted
        /// when del is given.
        /// </summary>
        private string lsDatabaseName;
        /// <summary>
        /// Path of the data points XML, derived from lsDatabaseName in the constructor.
        /// </summary>
        private string lsDataSeriesFile;
        /// <summary>
        /// 0 when arguments were given, 1 when none were; Form1_Load continues only on 0.
        /// </summary>
        private int formStatus;
        /// <summary>
        /// Set from the del argument; Form1_Load deletes both XML files after drawing when it is 1.
        /// </summary>
        private int deleteDBFile; // 1:Yes
        /// <summary>
        /// Chart sequence number from the seqno argument, 1 by default; it is passed to both
        /// loaders.
        /// </summary>
        private int chartSeqno = 1;

        /// <summary>
        /// Shared state: LoadChartSetting fills its settings, LoadChartDataSeries its point arrays,
        /// and the chart setup methods and MyPointValueHandler read both.
        /// </summary>
        chartData chartData1;

    /// <summary>
    /// Copies chart settings from the settings XML into chartData1, returning 0 on success or 1
    /// after showing an error message.
    /// </summary>
    private int LoadChartSetting(string pXMLFile, int pChartNo)
    {
            // Create the XmlDocument.
            try
            {
                    XmlDocument xmlDoc  = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    xmlDoc.XmlResolver = null;

                    // Load throws for a missing or malformed file; the catch below reports it.
                    xmlDoc.Load(pXMLFile);
                    // Get list of nodes where tag is "charttitle".
                    XmlNodeList chartTitleList = xmlDoc.GetElementsByTagName("charttitle");
                    // GetElementsByTagName searches the whole document, and each value below is
                    // taken from index 0, the first element with that name anywhere in the file.
                    XmlNodeList idList = xmlDoc.GetElementsByTagName("id");
                    XmlNodeList seqnoList = xmlDoc.GetElementsByTagName("seqno");
                    XmlNodeList chartTypeList = xmlDoc.GetElementsByTagName("chart_type");
                    XmlNodeList dataSeriesNoList = xmlDoc.GetElementsByTagName("dataseriesno");
                    XmlNodeList xAxisTitleList = xmlDoc.GetElementsByTagName("xaxistitle");
                    XmlNodeList yAxisTitleList = xmlDoc.GetElementsByTagName("yaxistitle");
                    XmlNodeList xAxisScaleMinList = xmlDoc.GetElementsByTagName("xaxisscalemin");
                    XmlNodeList xAxisScaleMaxList = xmlDoc.GetElementsByTagName("xaxisscalemax");
                    XmlNodeList xAxisScaleBaseTicList = xmlDoc.GetElementsByTagName("xaxisscalebasetic");
                    XmlNodeList xAxisTypeList = xmlDoc.GetElementsByTagName("xaxistype");
                    XmlNodeList xAxisMajorGridIsVisibleList = xmlDoc.GetElementsByTagName("xaxismajorgridisvisible");
                    XmlNodeList yAxisMajorGridIsVisibleList = xmlDoc.GetElementsByTagName("yaxismajorgridisvisible");
                    XmlNodeList barFillColor1List = xmlDoc.GetElementsByTagName("barfillcolor1");
                    XmlNodeList barFillColor2List = xmlDoc.GetElementsByTagName("barfillcolor2");
                    XmlNodeList barFillColor3List = xmlDoc.GetElementsByTagName("barfillcolor3");
                    XmlNodeList barFillTypeList = xmlDoc.GetElementsByTagName("barfilltype");
                    XmlNodeList bar1LabelList = xmlDoc.GetElementsByTagName("bar1label");

                    XmlNodeList bar2LabelList = xmlDoc.GetElementsByTagName("bar2label");
                    XmlNodeList bar3LabelList = xmlDoc.GetElementsByTagName("bar3label");
                    XmlNodeList bar4LabelList = xmlDoc.GetElementsByTagName("bar4label");
                    XmlNodeList bar5LabelList = xmlDoc.GetElementsByTagName("bar5label");
                    XmlNodeList bar6LabelList = xmlDoc.GetElementsByTagName("bar6label");

                    XmlNodeList windowWidthList = xmlDoc.GetElementsByTagName("windowwidth");
                    XmlNodeList windowHeightList = xmlDoc.GetElementsByTagName("windowheight");
                    XmlNodeList pcShowTotalList = xmlDoc.GetElementsByTagName("pcshowtotal");
                    XmlNodeList piBorderColorList = xmlDoc.GetElementsByTagName("pibordercolor");
                    XmlNodeList piBorderWidthList = xmlDoc.GetElementsByTagName("piborderwidth");
                    XmlNodeList piDisplacementList = xmlDoc.GetElementsByTagName("pidisplacement");
                    XmlNodeList piFillBrushList = xmlDoc.GetElementsByTagName("pifillbrush");
                    XmlNodeList piFillColorList = xmlDoc.GetElementsByTagName("pifillcolor");
                    XmlNodeList piFillTypeList = xmlDoc.GetElementsByTagName("pifilltype");
                    XmlNodeList piFontSizeList = xmlDoc.GetElementsByTagName("pifontsize");
                    XmlNodeList piIsBorderVisibleList = xmlDoc.GetElementsByTagName("piisbordervisible");
                    XmlNodeList piIsVisibleList = xmlDoc.GetElementsByTagName("piisvisible");
                    XmlNodeList piLabelTypeList = xmlDoc.GetElementsByTagName("pilabeltype");
                    XmlNodeList piPercentDecimalDigitsList = xmlDoc.GetElementsByTagName("pipercentdecimaldigits");
                    XmlNodeList piValueDecimalDigitsList = xmlDoc.GetElementsByTagName("pivaluedecimaldigits");

                    // A missing tag makes index 0 return null, so reading InnerText throws; text
                    // that is not an integer makes Convert.ToInt32 throw. Either way the catch
                    // reports it and returns 1, leaving chartData1 only partly filled.
                    chartData1.title = chartTitleList[0].InnerText;
                    chartData1.chart_type = Convert.ToInt32(chartTypeList[0].InnerText.Trim());
                    chartData1.DataSeriesNo = Convert.ToInt32(dataSeriesNoList[0].InnerText.Trim());

                    chartData1.XAxisTitle = xAxisTitleList[0].InnerText;
                    chartData1.YAxisTitle = yAxisTitleList[0].InnerText;

                    // A scale maximum of 0 or less is later treated as automatic by both bar chart
                    // setups.
                    chartData1.XAxisScaleMin = Convert.ToInt32(xAxisScaleMinList[0].InnerText.Trim());
                    chartData1.XAxisScaleMax = Convert.ToInt32(xAxisScaleMaxList[0].InnerText.Trim());
                    chartData1.XAxisScaleBaseTic = Convert.ToInt32(xAxisScaleBaseTicList[0].InnerText.Trim());
                    chartData1.XAxisType = Convert.ToInt32(xAxisTypeList[0].InnerText.Trim());
                    // These grid flags become booleans through Convert.ToBoolean in the bar
                    // setups, so any nonzero value shows the grid.
                    chartData1.XAxisMajorGridIsVisible = Convert.ToInt32(xAxisMajorGridIsVisibleList[0].InnerText.Trim());
                    chartData1.YAxisMajorGridIsVisible = Convert.ToInt32(yAxisMajorGridIsVisibleList[0].InnerText.Trim());

                    chartData1.BarFillColor1 = Convert.ToInt32(barFillColor1List[0].InnerText.Trim());
                    chartData1.BarFillColor2 = Convert.ToInt32(barFillColor2List[0].InnerText.Trim());
                    chartData1.BarFillColor3 = Convert.ToInt32(barFillColor3List[0].InnerText.Trim());
                    chartData1.BarFillType = Convert.ToInt32(barFillTypeList[0].InnerText.Trim());
                    chartData1.Bar1Label = bar1LabelList[0].InnerText.Trim();

                    chartData1.Bar2Label = bar2LabelList[0].InnerText.Trim();
                    chartData1.Bar3Label = bar3LabelList[0].InnerText.Trim();
                    chartData1.Bar4Label = bar4LabelList[0].InnerText.Trim();
                    chartData1.Bar5Label = bar5LabelList[0].InnerText.Trim();
                    chartData1.Bar6Label = bar6LabelList[0].InnerText.Trim();

                    // A value of exactly 1 adds a total label to the pie chart; any other value
                    // leaves it out.
                    chartData1.PCShowTotal = Convert.ToInt32(pcShowTotalList[0].InnerText.Trim());
                    chartData1.PIBorderColor = Convert.ToInt32(piBorderColorList[0].InnerText.Trim());
                    chartData1.PIBorderWidth = Convert.ToInt32(piBorderWidthList[0].InnerText.Trim());
                    chartData1.PIDisplacement = Convert.ToInt32(piDisplacementList[0].InnerText.Trim());
                    chartData1.PIFillBrush = Convert.ToInt32(piFillBrushList[0].InnerText.Trim());
                    chartData1.PIFillColor = Convert.ToInt32(piFillColorList[0].InnerText.Trim());
                    chartData1.PIFillType = Convert.ToInt32(piFillTypeList[0].InnerText.Trim());
                    chartData1.PIFontSize = Convert.ToInt32(piFontSizeList[0].InnerText.Trim());
                    chartData1.PIIsBorderVisible = Convert.ToInt32(piIsBorderVisibleList[0].InnerText.Trim());
                    chartData1.PIIsVisible = Convert.ToInt32(piIsVisibleList[0].InnerText.Trim());
                    // Mapped to a pie label style in SetPieChartProperties.
                    chartData1.PILabelType = Convert.ToInt32(piLabelTypeList[0].InnerText.Trim());
                    chartData1.PIPercentDecimalDigits = Convert.ToInt32(piPercentDecimalDigitsList[0].InnerText.Trim());
                    chartData1.PIValueDecimalDigits = Convert.ToInt32(piValueDecimalDigitsList[0].InnerText.Trim());
  
                }

                catch (Exception ex)
                {
                    MessageBox.Show("Load chart setting error message: " + ex.Message);
                    // Returning 1 makes Form1_Load stop before drawing, so the files are kept even
                    // when del is given.
                    return 1;
                }
                return 0;

            }
       
    /// <summary>
    /// Reads the data points into chartData1: y and labels in file order, plus one ym row per
    /// series number holding that series' values, with ymIndex counting the entries in each row. It
    /// must run after LoadChartSetting, because label placement depends on chart_type.
    /// </summary>
    private void LoadChartDataSeries(string pDataSeriesFile, int pChartNo)
    {
            int i = 0 ;
            // Upper bound on series numbers: only 0 to maxDataSeries - 1 are stored in ym.
            int maxDataSeries = 10;
            int pointSeriesNo = 0 ;
            // Starts at -1 because previousSeriesNo starts at 0. The first point of series 0 then
            // counts as a continuation and lands on position 0.
            int seriesPosition = -1 ;
            int previousSeriesNo = 0 ;
            string strLabelText = "";

            // Arrays are allocated fresh on each call, so every slot not written stays 0 or null.
            chartData1.y  = new double [maxDataSeriesElement];
            chartData1.labels = new string [maxDataSeriesElement];          
            // Ten rows, one per series number 0 to 9.
            chartData1.ym = new double [maxDataSeries,maxDataSeriesElement];            
            // Indexed by series number, so only the first maxDataSeries entries are used; each
            // holds the next free column in that series' row of ym.
            chartData1.ymIndex = new int [maxDataSeriesElement];

            
            try
            {
                XmlDocument xmlDocData  = new XmlDocument();
                xmlDocData.XmlResolver = null;
                xmlDocData.Load(pDataSeriesFile);
                // Selects, in document order, the ChartDataSeries children of ContactChart
                // elements anywhere in the file.
                XmlNodeList dataPointNodes=xmlDocData.SelectNodes("//ContactChart/ChartDataSeries");

                // Each ChartDataSeries element is one data point. pointSeriesNo and strLabelText
                // are not reset between elements, so a point missing those children inherits the
                // previous point's values. A missing datavalue leaves y[i] at 0 from the freshly
                // allocated array.
                foreach (XmlNode dataPointNode in dataPointNodes)
                {
                    foreach (XmlNode dataNode in dataPointNode.ChildNodes)
                    {
                        switch (dataNode.Name)
                        {
                            case "seqno" :
                                break;

                            case "datavalue" :
                                // An empty datavalue gives 0. Text that is not a number throws and
                                // ends the whole read in the catch below.
                                if (dataNode.InnerText.Trim()  != "" )
                                {
                                    chartData1.y[i] = Convert.ToDouble(dataNode.InnerText.Trim());
                                }
                                else
                                {
                                    chartData1.y[i] = 0.0 ;
                                }
                                break;

                            case "dataseriesSeq" :
                                if (dataNode.InnerText.Trim()  != "" )
                                {
                                    pointSeriesNo = Convert.ToInt32(dataNode.InnerText.Trim());
                                    
                                }
                                else
                                {
                                    // An empty dataseriesSeq gives -1, which keeps the point out
                                    // of ym but still in y and labels.
                                    pointSeriesNo  = -1 ;
                                }
                                break;

                            case "labeltext" :
                               // Label text is kept untrimmed.
                               strLabelText = dataNode.InnerText ;
                               break;
                        }   
                    }
                    
                    // Series numbers outside 0 to 9 are left out of ym. Example: points with
                    // series 0, 0, 1 fill ym[0,0], ym[0,1] and ym[1,0], leaving ymIndex[0] at 2
                    // and ymIndex[1] at 1.
                    if (pointSeriesNo >= 0  & pointSeriesNo < maxDataSeries  ) 
                    {
                          chartData1.ym[pointSeriesNo, chartData1.ymIndex[pointSeriesNo ]] = chartData1.y[i];
                          chartData1.ymIndex[pointSeriesNo] = chartData1.ymIndex[pointSeriesNo] + 1;  
                    }

                    i = i + 1 ;

                    // yIndex is the number of points read. The pie chart draws this many slices,
                    // and the bar charts end the x axis one past it when no maximum is set.
                    chartData1.yIndex = i ;

                    // seriesPosition is the point's place within the current run of equal series
                    // numbers in file order, and a change of series restarts it at 0. Series 0, 1,
                    // 0 therefore gives positions 0, 0, 0.
                    if (previousSeriesNo != pointSeriesNo )
                    {
                        seriesPosition = 0;
                    }
                    else
                    {
                        seriesPosition = seriesPosition + 1 ;
                    }
                    // For the multi-series chart, labels are stored by position within the run, so
                    // one label names the same slot in every series and each run overwrites the
                    // one before. Series 0 with Jan, Feb followed by series 1 with Q1, Q2 leaves
                    // Q1 and Q2 in labels[0] and labels[1]. Other chart types keep one label per
                    // point in file order.
                    if (chartData1.chart_type == 3 )
                    {
                        chartData1.labels[seriesPosition] = strLabelText;
                    }
                    else
                    {
                        chartData1.labels[i - 1] = strLabelText;
                    }
                    previousSeriesNo = pointSeriesNo ;

                    // The arrays are full: the points after this one are not read.
                    if (i >= maxDataSeriesElement )
                    {
                        break ;
                    }

                }
                
                dataPointNodes = null ;
            }
            catch (Exception ex)
            {
                // Errors are only reported. Points read before the failure stay in chartData1, and
                // Form1_Load still draws the chart with them.
                MessageBox.Show("Load chart data series error message: " + ex.Message);
            }
        }
    /// <summary>
    /// Checks the arguments and settings file, loads settings and then data, builds the pane by
    /// chart_type, then lays out and repaints the control.
    /// </summary>
    private void Form1_Load(object sender, EventArgs e)
    {
            if(formStatus != 0)
            {
                MessageBox.Show("Invalid command line option.");
                return;
            }
            // Only the settings file is checked here. A missing data file is reported by
            // LoadChartDataSeries, and the chart is still set up.
            if(!File.Exists(lsDatabaseName))
            {
                try
                {
                    MessageBox.Show("No database found: " + lsDatabaseName + Environment.NewLine + "Chart not completed" );
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Create database error: " + ex.Message + Environment.NewLine + "Chart not completed");
                }
                return;
            }
            else
            {
                // Load Chart Settings and Data
                if (LoadChartSetting(lsDatabaseName, chartSeqno) > 0)
                {
                    return;
                }
            }

            

            // Create a reference to the GraphPane (ZedGraph control)
            GraphPane myPane = zg1.GraphPane;

            // Set the Titles
            myPane.Title.Text = chartData1.title.Trim();
            // The titles were stored untrimmed by LoadChartSetting and are trimmed here.
            myPane.XAxis.Title.Text = chartData1.XAxisTitle.Trim() ;
            myPane.YAxis.Title.Text = chartData1.YAxisTitle.Trim() ;
            LoadChartDataSeries(lsDataSeriesFile, chartSeqno); 
            // 1 is a single bar curve, 2 a pie, and 3 up to five bar series; any other value falls
            // back to the single bar chart.
            switch (chartData1.chart_type)
            {
                case 1:
                    SetBarChartProperties(myPane);
                    break;
                case 2:
                    SetPieChartProperties(myPane);
                    break;
                case 3:
                    SetBarChartMultiProperties(myPane);
                    break;
                default:
                    SetBarChartProperties(myPane);
                        break ; 
            }

            // Scale the axes
            SetSize();
            // AxisChange recalculates the axis scales from the curves just added, after SetSize
            // has given the control its size; Invalidate then repaints it.
            zg1.AxisChange();

            // Cause the Graph to refresh
            zg1.Invalidate();

            // Deletion happens only after a chart was set up; the early returns above keep the
            // files. File.Delete raises no error for a file that does not exist.
            if (deleteDBFile == 1)
            {
               File.Delete(lsDatabaseName); // Delete database file
               File.Delete(lsDataSeriesFile); // Delete data series file
            }
    }
        /// <summary>
        /// Builds a pie with one slice per point read (yIndex slices), each named by its label,
        /// plus an optional total label.
        /// </summary>
        private void SetPieChartProperties(GraphPane pPane)
        { 
            
            // Set the colors of the pane and chart areas
            pPane.Fill = new Fill(Color.White, Color.Goldenrod, 45F);
            pPane.Chart.Fill.Type = FillType.None;

            // Move the legend location
            pPane.Legend.Position = LegendPos.Float;
            // The legend floats near the top right, at 95% across and 15% down the pane, anchored
            // by its own top right corner.
            pPane.Legend.Location = new Location(.95f, .15f, CoordType.PaneFraction,
                        AlignH.Right, AlignV.Top);

            // Adjust the legend font size a bit
            pPane.Legend.FontSpec.Size = 10.0f;
            pPane.Legend.IsHStack = false;

            // Use a ColorSymbolRotator to cycle through colors
            ColorSymbolRotator rotator = new ColorSymbolRotator();
            // Slices take y and labels in file order, so the series number of a point plays no
            // part in the pie.
            for (int i = 0; i < chartData1.yIndex; i++)
            {
                // The rotator gives each slice the next color in its cycle, graded toward white at
                // 45 degrees, with no displacement from the center.
                PieItem segment = pPane.AddPieSlice(chartData1.y[i], rotator.NextColor, Color.White, 45f, 0, chartData1.labels[i]);
                segment.ValueDecimalDigits = chartData1.PIValueDecimalDigits; 
                segment.PercentDecimalDigits = chartData1.PIPercentDecimalDigits;

                // PILabelType 1 shows name and value, 2 name and percent, 3 name, value and
                // percent, 5 percent, and 6 name; 0, 4 and any other number show the value alone.
                switch (chartData1.PILabelType)
                {
                    case 0:
                        segment.LabelType = PieLabelType.Value;
                        break;
                    case 1:
                        segment.LabelType = PieLabelType.Name_Value;
                        break;
                    case 2:
                        segment.LabelType = PieLabelType.Name_Percent;
                        break;
                    case 3:
                        segment.LabelType = PieLabelType.Name_Value_Percent;
                        break;
                    case 4:
                        segment.LabelType = PieLabelType.Value;
                        break;
                    case 5:
                        segment.LabelType = PieLabelType.Percent;
                        break;
                    case 6:
                        segment.LabelType = PieLabelType.Name;
                        break;
                    default:
                        segment.LabelType = PieLabelType.Value;
                        break;

               }
            }
            zg1.IsShowPointValues = true;
            // Sums the Value of every curve on the pane, which here are the pie slices just added,
            // and shows the sum as two lines of text left of center.
            if (chartData1.PCShowTotal == 1)
            {
                CurveList curveList = pPane.CurveList;
                double totalValue = 0.0;
                for (int i = 0; i < curveList.Count; i++)
                {
                    totalValue += ((PieItem)curveList[i]).Value;
                }

                string topLabel = "Total\n" + totalValue.ToString();
                TextObj text = new TextObj(topLabel, 0.18F, 0.4F, CoordType.PaneFraction);
                text.Location.AlignH = AlignH.Center;
                text.Location.AlignV = AlignV.Bottom;
                text.FontSpec.Border.IsVisible = false;
                text.FontSpec.Fill = new Fill(Color.White, Color.FromArgb(255, 100, 100), 45F);
                text.FontSpec.StringAlignment = StringAlignment.Center;
                pPane.GraphObjList.Add(text);
                // A black-filled copy, moved by 0.008 and 0.01 of the pane, serves as a shadow for
                // the total label.
                TextObj text2 = new TextObj(text);
                text2.FontSpec.Fill = new Fill(Color.Black);
                text2.Location.X += .008f;
                text2.Location.Y += .01f;
                pPane.GraphObjList.Add(text2);
            }   
           
        }
        
        /// <summary>
        /// Builds a bar chart with one bar curve per series, for as many of series 0 to 4 as
        /// DataSeriesNo asks, taking values from the per-series rows of ym.
        /// </summary>
        private void SetBarChartMultiProperties(GraphPane pPane)
        {
            int i = 0;
            
            pPane.XAxis.MajorGrid.IsVisible = Convert.ToBoolean(chartData1.XAxisMajorGridIsVisible) ;
            pPane.YAxis.MajorGrid.IsVisible = Convert.ToBoolean(chartData1.YAxisMajorGridIsVisible);

            pPane.XAxis.MajorTic.IsBetweenLabels = true;

            // Set the Chart fill color
            pPane.Chart.Fill = new Fill(Color.White, Color.FromArgb(255, 255, 166), 90F);

            pPane.Fill = new Fill(Color.FromArgb(250, 250, 255));
            
            pPane.XAxis.Scale.Min = chartData1.XAxisScaleMin;
            
            // A maximum of 0 or less means automatic: the axis ends one past the point count, so
            // 12 points give Max 13 and the last bar is drawn whole.
            if (chartData1.XAxisScaleMax <= 0 )
            {
                // yIndex counts the points of all series together, so two series of six points
                // give Max 13, not 7.
                pPane.XAxis.Scale.Max = chartData1.yIndex + 1;
            }
            else
            {
                pPane.XAxis.Scale.Max = chartData1.XAxisScaleMax;
            }
            pPane.XAxis.Scale.BaseTic = chartData1.XAxisScaleBaseTic;

            // Numbers 0 to 7 pick a ZedGraph axis type in the order listed; unknown numbers use
            // Text, the same as 0.
            switch (chartData1.XAxisType)
            {
                case 0:
                    pPane.XAxis.Type = AxisType.Text;
                    break;
                case 1:
                    pPane.XAxis.Type = AxisType.Linear;
                        break ;
                case 2:
                    pPane.XAxis.Type = AxisType.Log;
                    break;
                case 3:
                    pPane.XAxis.Type = AxisType.Date;
                    break;
                case 4:
                    pPane.XAxis.Type = AxisType.Ordinal;
                    break;
                case 5:
                    pPane.XAxis.Type = AxisType.DateAsOrdinal;
                    break;
                case 6:
                    pPane.XAxis.Type = AxisType.LinearAsOrdinal;
                    break;
                case 7:
                    pPane.XAxis.Type = AxisType.Exponent;
                    break;
                default:
                    pPane.XAxis.Type = AxisType.Text;
                    break;
             }        


            // The labels follow the position-based layout stored for chart_type 3, so each label
            // names the same slot in every series.
            pPane.XAxis.Scale.TextLabels = chartData1.labels;

            // The shared y buffer is refilled from one ym row before each AddBar, so after this
            // method y holds the last series added rather than the file-order values.
            for ( i = 0;i < maxDataSeriesElement ;i++)
            {
                chartData1.y[i] = chartData1.ym[0,i] ;
            }
            // Series 0 is always added, named Bar1Label and filled with a red-white-red gradient.
            BarItem MyCurve = pPane.AddBar(chartData1.Bar1Label, null, chartData1.y, Color.Red);


            MyCurve.Bar.Fill = new Fill(Color.Red, Color.White, Color.Red);

            // DataSeriesNo 2 adds series 1 in blue, 3 adds series 2 in green, 4 adds series 3 in
            // purple, and 5 or more adds series 4 in cyan.
            if (chartData1.DataSeriesNo >= 2 )
            {
                for ( i = 0;i < maxDataSeriesElement ;i++)
                {
                    chartData1.y[i] = chartData1.ym[1,i] ;
                }
                BarItem MyCurve2 = pPane.AddBar(chartData1.Bar2Label, null, chartData1.y, Color.Red);

                MyCurve2.Bar.Fill = new Fill(Color.Blue, Color.White, Color.Blue);

            }

            if (chartData1.DataSeriesNo >= 3 )
            {
                for ( i = 0;i < maxDataSeriesElement ;i++)
                {
                    chartData1.y[i] = chartData1.ym[2,i] ;
                }
                BarItem MyCurve3 = pPane.AddBar(chartData1.Bar3Label, null, chartData1.y, Color.Red);

                MyCurve3.Bar.Fill = new Fill(Color.Green, Color.White, Color.Green);
            }

            if (chartData1.DataSeriesNo >= 4)
            {
                for (i = 0; i < maxDataSeriesElement; i++)
                {
                    chartData1.y[i] = chartData1.ym[3, i];
                }
                BarItem MyCurve4 = pPane.AddBar(chartData1.Bar4Label, null, chartData1.y, Color.Red);

                MyCurve4.Bar.Fill = new Fill(Color.Purple, Color.White, Color.Purple);
            }

            if (chartData1.DataSeriesNo >= 5)
            {
                for (i = 0; i < maxDataSeriesElement; i++)
                {
                    chartData1.y[i] = chartData1.ym[4, i];
                }
                BarItem MyCurve5 = pPane.AddBar(chartData1.Bar5Label, null, chartData1.y, Color.Red);

                MyCurve5.Bar.Fill = new Fill(Color.Cyan, Color.White, Color.Cyan);
            }
            // With IsShowPointValues on, ZedGraph shows the text returned by MyPointValueHandler
            // for the bar under the mouse.
            zg1.IsShowPointValues = true;
            zg1.PointValueEvent += new ZedGraphControl.PointValueHandler(MyPointValueHandler);
            zg1.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            zg1.ZoomEvent += new ZedGraphControl.ZoomEventHandler(MyZoomEvent);

        }

        /// <summary>
        /// Builds a single bar curve from y, taking all points in file order whatever their series
        /// number, with the same grid, fill, scale and axis type rules as the multi-series chart.
        /// </summary>
        private void SetBarChartProperties(GraphPane pPane)
        { 
            pPane.XAxis.MajorGrid.IsVisible = Convert.ToBoolean(chartData1.XAxisMajorGridIsVisible);
            pPane.YAxis.MajorGrid.IsVisible = Convert.ToBoolean(chartData1.YAxisMajorGridIsVisible);

            pPane.XAxis.MajorTic.IsBetweenLabels = true;

            // Set the Chart fill color
            pPane.Chart.Fill = new Fill(Color.White, Color.FromArgb(255,255,166), 90F);
            pPane.XAxis.Scale.Min = chartData1.XAxisScaleMin;

            pPane.Fill = new Fill(Color.FromArgb(250, 250, 255));

            // Same rule as the multi-series chart: 0 or less uses one past the point count as the
            // axis maximum.
            if (chartData1.XAxisScaleMax <= 0)
            {
                pPane.XAxis.Scale.Max = chartData1.yIndex + 1;
            }
            else
            {
                pPane.XAxis.Scale.Max = chartData1.XAxisScaleMax;
            }
            pPane.XAxis.Scale.BaseTic = chartData1.XAxisScaleBaseTic;

            // Same mapping as in SetBarChartMultiProperties.
            switch (chartData1.XAxisType)
            {
                case 0:
                    pPane.XAxis.Type = AxisType.Text;
                    break;
                case 1:
                    pPane.XAxis.Type = AxisType.Linear;
                        break ;
                case 2:
                    pPane.XAxis.Type = AxisType.Log;
                    break;
                case 3:
                    pPane.XAxis.Type = AxisType.Date;
                    break;
                case 4:
                    pPane.XAxis.Type = AxisType.Ordinal;
                    break;
                case 5:
                    pPane.XAxis.Type = AxisType.DateAsOrdinal;
                    break;
                case 6:
                    pPane.XAxis.Type = AxisType.LinearAsOrdinal;
                    break;
                case 7:
                    pPane.XAxis.Type = AxisType.Exponent;
                    break;
                default:
                    pPane.XAxis.Type = AxisType.Text;
                    break;
             }        


            pPane.XAxis.Scale.TextLabels = chartData1.labels;


            // The empty curve label makes MyPointValueHandler show only the category label and the
            // value.
            BarItem MyCurve = pPane.AddBar("", null, chartData1.y, Color.Red);


            MyCurve.Bar.Fill = new Fill(Color.Red, Color.White, Color.Red);

            zg1.IsShowPointValues = true;
            zg1.PointValueEvent += new ZedGraphControl.PointValueHandler(MyPointValueHandler);
            zg1.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            zg1.ZoomEvent += new ZedGraphControl.ZoomEventHandler(MyZoomEvent);
     
        }

        /// <summary>
        /// Keeps the chart filling the client area as the window changes size.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            SetSize();
        }

        /// <summary>
        /// Places the chart at 10,10 and sizes it to the client area less 20 each way, leaving a 10
        /// pixel margin on every side; the 647 by 443 client gives a 637 by 423 chart.
        /// </summary>
        private void SetSize()
        {
            zg1.Location = new Point(10, 10);

            // Leave a small margin around the outside of the control
            zg1.Size = new Size(this.ClientRectangle.Width - 20,
                    this.ClientRectangle.Height - 20);


        }

        /// <summary>
        /// The text shown over a bar: its category label and value, led by the series label where
        /// the bar has one.
        /// </summary>
        private string MyPointValueHandler(ZedGraphControl control, GraphPane pane, CurveItem curve, int iPt)
        {
            // iPt indexes labels directly. Example: labels[2] of Mar, a value of 5 and a curve
            // label of Sales give Sales, Mar: 5; a null label slot leaves only the colon and the
            // value after any prefix.
            string pointText = chartData1.labels[iPt] + ": " + curve[iPt].Y.ToString();
            if (curve.Label.Text != "")
            {
                pointText = curve.Label.Text + ", " + pointText;
            }
            return pointText;
        }

        private void MyContextMenuBuilder( ZedGraphControl control,	ContextMenuStrip menuStrip , Point mousePt, ZedGraphControl.ContextMenuObjectState objState )
        {
        }

         private void MyZoomEvent(ZedGraphControl control, ZoomState oldState, ZoomState newState)
         {
            // Here we get notification everytime the user zooms or pans
         }

         /// <summary>
         /// Toggles whether the window stays above others, showing PINDWN16 while it does and
         /// PINTOP16 while it does not, which matches the state the constructor starts in.
         /// </summary>
         private void btnStickpin_Click(object sender, EventArgs e)
         {
             if (TopMost == false)
             {
                 TopMost = true;
                 btnStickpin.Image = Resources.PINDWN16;
             }
             else
             {
                 TopMost = false;
                 btnStickpin.Image = Resources.PINTOP16;
             }
         }
      }
}
