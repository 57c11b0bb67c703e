/*
 * Tests Form1 end to end. Each test writes a settings file, edited from the example Sales.xml
 * beside the test binaries, and a data file of ChartDataSeries points into its own temp folder.
 * Show then opens Form1 with its private file fields set by reflection, and the test asserts on
 * the ZedGraph pane. A 50 ms timer records and closes any message box, so a modal box never blocks
 * a test. One test instead runs Chartz.exe under mono to check -del. Dispose disposes every opened
 * form and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using ZedGraph;

namespace Chartz.Tests
{
    /// <summary>
    /// Opens Form1 on settings and data files that each test writes, and reads the chart back from
    /// its ZedGraphControl. Message boxes are closed by the test, their text kept in messages.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// The test binaries' folder, which holds the example Sales.xml and SalesData.xml and, for
        /// the -del test, Chartz.exe.
        /// </summary>
        static readonly string outputFolder = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A fresh folder for each test instance. xUnit builds one instance per test, so tests
        /// never share files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "chartz-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The text of each message box closed by Show's timer, in the order shown. Tests assert on
        /// it by index.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// Every form Show opens is kept here so Dispose can dispose it.
        /// </summary>
        readonly List<Form1> forms = new List<Form1>();

        /// <summary>
        /// Both files share the folder. Form1 is handed the data file's path on its own, through
        /// lsDataSeriesFile in Show.
        /// </summary>
        string SettingsFile { get { return Path.Combine(folder, "Sales.xml"); } }
        string DataFile { get { return Path.Combine(folder, "SalesData.xml"); } }

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            forms.ForEach(form => form.Dispose());
            // The recursive delete also removes anything Form1 left in the folder.
            Directory.Delete(folder, true);
        }

        // The example's settings, each change "tag=value" setting a tag and a bare "tag" removing it.
        void WriteSettings(params string[] changes)
        {
            // Each call starts again from the example, so changes from an earlier call never carry
            // over. For example, WriteSettings("chart_type=1") also brings dataseriesno back to
            // its example value.
            XDocument settings = XDocument.Load(Path.Combine(outputFolder, "Sales.xml"));
            // "xaxistype=3" splits into two parts and "pcshowtotal" into one. Only change[1] is
            // used as the value, so a value must not contain '='.
            foreach (string[] change in changes.Select(change => change.Split('=')))
            {
                if (change.Length == 1)
                {
                    // Element returns null for an absent tag, so removing or setting a tag the
                    // example lacks throws.
                    settings.Root.Element(change[0]).Remove();
                }
                else
                {
                    settings.Root.Element(change[0]).Value = change[1];
                }
            }
            // Overwrites any settings file written earlier in the same test.
            settings.Save(SettingsFile);
        }

        // One ChartDataSeries element a point, each written "datavalue,dataseriesSeq,labeltext".
        void WriteData(params string[] points)
        {
            // Each point is split on ',' into value, series and label. Seqno counts from 1 by
            // position. An empty part, as in "7,,C", is written as an empty element.
            new XElement("ContactChart", points.Select(point => point.Split(',')).Select((point, i) =>
                new XElement("ChartDataSeries", new XElement("seqno", i + 1), new XElement("datavalue", point[0]),
                    new XElement("dataseriesSeq", point[1]), new XElement("labeltext", point[2])))).Save(DataFile);
        }

        static FieldInfo Member(string name)
        {
            // Returns null for an unknown name, and then GetValue or SetValue throws.
            return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        static object Field(Form1 form, string name)
        {
            return Member(name).GetValue(form);
        }

        static ZedGraphControl Chart(Form1 form)
        {
            return (ZedGraphControl)Field(form, "zg1");
        }

        // Form1 as Program starts it, with what its constructor reads from the command line set on
        // it: the test host's own command line names no files.
        Form1 Show(string settingsFile = null, bool delete = false, int formStatus = 0)
        {
            // Set between construction and Show, the fields replace whatever the constructor took
            // from the host's command line before the chart is built.
            Form1 form = new Form1();
            forms.Add(form);
            Member("lsDatabaseName").SetValue(form, settingsFile ?? SettingsFile);
            Member("lsDataSeriesFile").SetValue(form, DataFile);
            // deleteDBFile is an int flag: 1 asks for both files to be deleted.
            Member("deleteDBFile").SetValue(form, delete ? 1 : 0);
            // A nonzero formStatus gives "Invalid command line option.", as the early-stop test
            // shows.
            Member("formStatus").SetValue(form, formStatus);
            // Windows Forms timers tick on the UI thread, so this one keeps ticking inside the
            // modal loop of a message box that Form1 shows during form.Show.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
            closer.Tick += delegate
            {
                // A message box is recognised as a form whose type is nested in MessageBox. Its
                // text is read from a private field of that nested class.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.GetType().DeclaringType == typeof(MessageBox));
                if (box != null)
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    // Closing the box returns control to the Form1 code that showed it.
                    box.Close();
                }
            };
            closer.Start();
            form.Show();
            // The timer is needed only while Show runs. A box shown after this point would not be
            // caught.
            closer.Dispose();
            return form;
        }

        // What the chart shows over the given bar, through the handler that Form1 attached.
        static string PointValue(ZedGraphControl chart, int curve, int point)
        {
            // Reads the delegate stored for PointValueEvent, so the call runs the handler Form1
            // attached. It passes the pane, curve and point index that a hover would pass.
            ZedGraphControl.PointValueHandler pointValue = (ZedGraphControl.PointValueHandler)typeof(ZedGraphControl)
                .GetField("PointValueEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            return pointValue(chart, chart.GraphPane, chart.GraphPane.CurveList[curve], point);
        }

        static double[] Values(CurveItem curve, int count)
        {
            // The Y values of a curve's first count points.
            return Enumerable.Range(0, count).Select(i => curve.Points[i].Y).ToArray();
        }

        [Fact]
        public void TheExampleOpensPinnedOnTopWithItsBarsDrawnWhole()
        {
            File.Copy(Path.Combine(outputFolder, "SalesData.xml"), DataFile);
            WriteSettings();
            Form1 form = Show();
            GraphPane pane = Chart(form).GraphPane;

            // An empty list means the example raised no message box.
            Assert.Empty(messages);
            Assert.True(form.TopMost);
            Assert.Equal("Sales", pane.Title.Text);
            Assert.Equal("Month", pane.XAxis.Title.Text);
            Assert.Equal(AxisType.Text, pane.XAxis.Type);
            Assert.False(pane.XAxis.MajorGrid.IsVisible);
            Assert.True(pane.YAxis.MajorGrid.IsVisible);
            Assert.Equal(new[] { "Jan", "Feb", "Mar" }, pane.XAxis.Scale.TextLabels.Take(3));
            Assert.Equal(new[] { 120.0, 95, 140 }, Values(pane.CurveList.Single(), 3));
            // Categories stand at 1 to 3, so the last bar is whole only when the axis ends at 4.
            Assert.Equal(4, pane.XAxis.Scale.Max);
        }

        [Fact]
        public void StartedWithDelTheProgramDeletesBothFilesOnceTheWindowIsUp()
        {
            File.Copy(Path.Combine(outputFolder, "SalesData.xml"), DataFile);
            WriteSettings();
            // The settings file is named with -xml, yet the assertions expect the data file to be
            // deleted too.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(outputFolder, "Chartz.exe") + "\" -xml \"" + SettingsFile + "\" -del -seqno 2") { UseShellExecute = false };
            // MONO_IOMAP=all lets Mono match file paths regardless of case and separator.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process chartz = Process.Start(start))
            {
                try
                {
                    Stopwatch waited = Stopwatch.StartNew();
                    // Waits up to 60 seconds, stopping early once both files are gone or the
                    // process has exited.
                    while ((File.Exists(SettingsFile) || File.Exists(DataFile)) && waited.Elapsed.TotalSeconds < 60 && !chartz.HasExited)
                    {
                        Thread.Sleep(100);
                    }
                    // A process still running shows the files were deleted while the window was
                    // up, not at exit.
                    Assert.False(chartz.HasExited);
                    Assert.False(File.Exists(SettingsFile));
                    Assert.False(File.Exists(DataFile));
                }
                finally
                {
                    // Kill keeps the window from outliving the test, whether it passed or failed.
                    if (!chartz.HasExited)
                    {
                        chartz.Kill();
                    }
                }
            }
        }

        [Fact]
        public void XAxisTypeCodesZeroToSevenChooseTheAxisTypeAndOthersText()
        {
            WriteData("1,0,A", "2,0,B");
            // Indexed by code: 0 to 7 map in order, and 8, out of range, falls back to Text.
            AxisType[] types = { AxisType.Text, AxisType.Linear, AxisType.Log, AxisType.Date, AxisType.Ordinal,
                AxisType.DateAsOrdinal, AxisType.LinearAsOrdinal, AxisType.Exponent, AxisType.Text };
            for (int code = 0; code < types.Length; code++)
            {
                // The scale maximum of 5 must hold for every axis type.
                WriteSettings("xaxistype=" + code, "xaxisscalemax=5");
                GraphPane pane = Chart(Show()).GraphPane;
                Assert.Equal(types[code], pane.XAxis.Type);
                Assert.Equal(5, pane.XAxis.Scale.Max);
            }
        }

        [Fact]
        public void PieChartDrawsANamedSliceAPointWithItsLabelTypeDigitsAndTotal()
        {
            WriteData("10,0,North", "30,0,South", "60,0,West");
            // Indexed by code: codes 0, 4 and 7 all give Value.
            PieLabelType[] types = { PieLabelType.Value, PieLabelType.Name_Value, PieLabelType.Name_Percent, PieLabelType.Name_Value_Percent,
                PieLabelType.Value, PieLabelType.Percent, PieLabelType.Name, PieLabelType.Value };
            for (int code = 0; code < types.Length; code++)
            {
                WriteSettings("chart_type=2", "pilabeltype=" + code, "pivaluedecimaldigits=2", "pipercentdecimaldigits=3", "pcshowtotal=1");
                GraphPane pane = Chart(Show()).GraphPane;
                PieItem[] slices = pane.CurveList.Cast<PieItem>().ToArray();
                Assert.Equal(new[] { "North", "South", "West" }, slices.Select(slice => slice.Label.Text));
                Assert.Equal(new[] { 10.0, 30, 60 }, slices.Select(slice => slice.Value));
                Assert.All(slices, slice => Assert.Equal(types[code], slice.LabelType));
                Assert.All(slices, slice => Assert.Equal(2, slice.ValueDecimalDigits));
                Assert.All(slices, slice => Assert.Equal(3, slice.PercentDecimalDigits));
                Assert.Equal(LegendPos.Float, pane.Legend.Position);
                // With pcshowtotal=1 both text objects read "Total" and the sum 10 + 30 + 60 =
                // 100.
                Assert.Equal(2, pane.GraphObjList.Count);
                Assert.All(pane.GraphObjList, total => Assert.Equal("Total\n" + 100.0, ((TextObj)total).Text));
            }
            WriteSettings("chart_type=2", "pcshowtotal=0");
            // pcshowtotal=0 leaves no text objects.
            Assert.Empty(Chart(Show()).GraphPane.GraphObjList);
            Assert.Empty(messages);
        }

        [Fact]
        public void MultiSeriesChartShowsDataSeriesNoSeriesSharingLabelsByPosition()
        {
            // Three series, 0 to 2, of three points each, all labelled Jan, Feb, Mar.
            WriteData("1,0,Jan", "2,0,Feb", "3,0,Mar", "4,1,Jan", "5,1,Feb", "6,1,Mar", "7,2,Jan", "8,2,Feb", "9,2,Mar");
            // dataseriesno=2 draws only series 0 and 1, named by bar1label and bar2label.
            WriteSettings("chart_type=3", "dataseriesno=2", "bar1label=North", "bar2label=South");
            GraphPane pane = Chart(Show()).GraphPane;

            Assert.Equal(new[] { "North", "South" }, pane.CurveList.Select(curve => curve.Label.Text));
            // Each curve holds a fourth point of 0 past its three values, and the matching fourth
            // label is null.
            Assert.Equal(new[] { 1.0, 2, 3, 0 }, Values(pane.CurveList[0], 4));
            Assert.Equal(new[] { 4.0, 5, 6, 0 }, Values(pane.CurveList[1], 4));
            Assert.Equal(new[] { "Jan", "Feb", "Mar", null }, pane.XAxis.Scale.TextLabels.Take(4));
            Assert.Equal(10, pane.XAxis.Scale.Max);

            // Any other chart type keeps one label a point.
            WriteSettings("chart_type=1");
            pane = Chart(Show()).GraphPane;
            // With chart_type=1 the single curve holds all nine values in file order, and the
            // labels run on past Mar.
            Assert.Equal(new[] { "Jan", "Feb", "Mar", "Jan", "Feb" }, pane.XAxis.Scale.TextLabels.Take(5));
            Assert.Equal(Enumerable.Range(1, 9).Select(value => (double)value), Values(pane.CurveList.Single(), 9));

            // Five series, each with a fill of its own.
            WriteSettings("chart_type=3", "dataseriesno=5");
            // Five series of one point each, filled in series order with red, blue, green, purple
            // and cyan.
            WriteData("1,0,Jan", "2,1,Jan", "3,2,Jan", "4,3,Jan", "5,4,Jan");
            Assert.Equal(new[] { Color.Red, Color.Blue, Color.Green, Color.Purple, Color.Cyan },
                Chart(Show()).GraphPane.CurveList.Select(curve => ((BarItem)curve).Bar.Fill.Color));
        }

        [Fact]
        public void OnlySeriesZeroToNineFillTheirRowsABlankValueCountsAsZeroAndAThousandPointsAreRead()
        {
            // Series 9 is the last that fills a row and 10 fills none. "7,,C" has a blank series,
            // and ",0,D" has a blank value that reads as 0.
            WriteData("5,9,A", "6,10,B", "7,,C", ",0,D");
            WriteSettings();
            Form1 form = Show();
            chartData loaded = (chartData)Field(form, "chartData1");

            Assert.Empty(messages);
            Assert.Equal(4, loaded.yIndex);
            // The single curve keeps file order whatever each point's series is.
            Assert.Equal(new[] { 5.0, 6, 7, 0 }, Values(Chart(form).GraphPane.CurveList.Single(), 4));
            Assert.Equal(5, loaded.ym[9, 0]);
            // Rows 0 and 9 each hold one value.
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 1 }, loaded.ymIndex.Take(10));

            // 1001 points are written. Only the first 1000 are read, with no message, so
            // labels[999] is P1000.
            WriteData(Enumerable.Range(1, 1001).Select(point => point + ",0,P" + point).ToArray());
            loaded = (chartData)Field(Show(), "chartData1");
            Assert.Empty(messages);
            Assert.Equal(1000, loaded.yIndex);
            Assert.Equal("P1000", loaded.labels[999]);
        }

        [Fact]
        public void EachEarlyStopShowsItsMessageDrawsNothingAndKeepsBothFiles()
        {
            WriteData("1,0,A");
            WriteSettings();
            // Each call passes delete: true, and each stops before drawing.
            Assert.Empty(Chart(Show(formStatus: 1, delete: true)).GraphPane.CurveList);
            string missing = Path.Combine(folder, "Missing.xml");
            Assert.Empty(Chart(Show(missing, delete: true)).GraphPane.CurveList);
            WriteSettings("pcshowtotal");
            Assert.Empty(Chart(Show(delete: true)).GraphPane.CurveList);
            // A non-numeric chart_type fails the settings load, as does the non-numeric
            // barfilltype below.
            WriteSettings("chart_type=bar");
            Assert.Empty(Chart(Show(delete: true)).GraphPane.CurveList);
            WriteSettings("barfilltype=solid");
            Assert.Empty(Chart(Show(delete: true)).GraphPane.CurveList);

            Assert.Equal("Invalid command line option.", messages[0]);
            Assert.Equal("No database found: " + missing + Environment.NewLine + "Chart not completed", messages[1]);
            Assert.StartsWith("Load chart setting error message: ", messages[2]);
            Assert.StartsWith("Load chart setting error message: ", messages[3]);
            Assert.StartsWith("Load chart setting error message: ", messages[4]);
            Assert.Equal(5, messages.Count);
            // Both files survive every early stop despite delete: true.
            Assert.True(File.Exists(SettingsFile) && File.Exists(DataFile));
        }

        [Fact]
        public void ABadDataValueShowsItsMessageAndThePointsBeforeItAreDrawn()
        {
            // "many" fails to parse as a number. The load stops there with one message, so "5,0,D"
            // is not drawn.
            WriteData("3,0,A", "4,0,B", "many,0,C", "5,0,D");
            WriteSettings();
            GraphPane pane = Chart(Show()).GraphPane;

            Assert.StartsWith("Load chart data series error message: ", messages.Single());
            // The third point is 0 with a null label.
            Assert.Equal(new[] { 3.0, 4, 0 }, Values(pane.CurveList.Single(), 3));
            Assert.Equal(new[] { "A", "B", null }, pane.XAxis.Scale.TextLabels.Take(3));
        }

        [Fact]
        public void PointValueShowsTheBarsLabelAndValueWithItsSeries()
        {
            WriteData("3,0,Jan", "4,0,Feb", "5,1,Jan", "6,1,Feb");
            WriteSettings("chart_type=3", "dataseriesno=2", "bar1label=North", "bar2label=South");
            // With several series the text reads series name, category label, then value: curve 1
            // point 1 is South, Feb, 6.
            Assert.Equal("South, Feb: 6", PointValue(Chart(Show()), 1, 1));
            WriteSettings();
            // A single-series chart leaves out the series name.
            Assert.Equal("Feb: 4", PointValue(Chart(Show()), 0, 1));
        }

        [Fact]
        public void PinButtonTogglesStayOnTopAndSwapsItsImage()
        {
            WriteData("1,0,A");
            WriteSettings();
            Form1 form = Show();
            Button pin = (Button)Field(form, "btnStickpin");
            Image pinnedImage = pin.Image;

            // The first click unpins the window and changes the button's image. The second click
            // pins it again.
            pin.PerformClick();
            Assert.False(form.TopMost);
            Image unpinnedImage = pin.Image;
            // NotSame compares references only, not pixels.
            Assert.NotSame(pinnedImage, unpinnedImage);
            pin.PerformClick();
            Assert.True(form.TopMost);
            Assert.NotSame(unpinnedImage, pin.Image);
        }

        [Fact]
        public void ResizingKeepsTheChartTenPixelsInsideTheWindow()
        {
            WriteData("1,0,A");
            WriteSettings();
            Form1 form = Show();
            form.ClientSize = new Size(400, 300);
            // A 400 x 300 client area gives 10 + 380 + 10 across and 10 + 280 + 10 down.
            Assert.Equal(new Rectangle(10, 10, 380, 280), Chart(form).Bounds);
        }
    }
}
