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
        static readonly string outputFolder = AppDomain.CurrentDomain.BaseDirectory;
        readonly string folder = Path.Combine(Path.GetTempPath(), "chartz-" + Guid.NewGuid().ToString("N"));
        readonly List<string> messages = new List<string>();
        readonly List<Form1> forms = new List<Form1>();

        string SettingsFile { get { return Path.Combine(folder, "Sales.xml"); } }
        string DataFile { get { return Path.Combine(folder, "SalesData.xml"); } }

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            forms.ForEach(form => form.Dispose());
            Directory.Delete(folder, true);
        }

        // The example's settings, each change "tag=value" setting a tag and a bare "tag" removing it.
        void WriteSettings(params string[] changes)
        {
            XDocument settings = XDocument.Load(Path.Combine(outputFolder, "Sales.xml"));
            foreach (string[] change in changes.Select(change => change.Split('=')))
            {
                if (change.Length == 1)
                {
                    settings.Root.Element(change[0]).Remove();
                }
                else
                {
                    settings.Root.Element(change[0]).Value = change[1];
                }
            }
            settings.Save(SettingsFile);
        }

        // One ChartDataSeries element a point, each written "datavalue,dataseriesSeq,labeltext".
        void WriteData(params string[] points)
        {
            new XElement("ContactChart", points.Select(point => point.Split(',')).Select((point, i) =>
                new XElement("ChartDataSeries", new XElement("seqno", i + 1), new XElement("datavalue", point[0]),
                    new XElement("dataseriesSeq", point[1]), new XElement("labeltext", point[2])))).Save(DataFile);
        }

        static FieldInfo Member(string name)
        {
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
            Form1 form = new Form1();
            forms.Add(form);
            Member("lsDatabaseName").SetValue(form, settingsFile ?? SettingsFile);
            Member("lsDataSeriesFile").SetValue(form, DataFile);
            Member("deleteDBFile").SetValue(form, delete ? 1 : 0);
            Member("formStatus").SetValue(form, formStatus);
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
            closer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.GetType().DeclaringType == typeof(MessageBox));
                if (box != null)
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            closer.Start();
            form.Show();
            closer.Dispose();
            return form;
        }

        // What the chart shows over the given bar, through the handler that Form1 attached.
        static string PointValue(ZedGraphControl chart, int curve, int point)
        {
            ZedGraphControl.PointValueHandler pointValue = (ZedGraphControl.PointValueHandler)typeof(ZedGraphControl)
                .GetField("PointValueEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            return pointValue(chart, chart.GraphPane, chart.GraphPane.CurveList[curve], point);
        }

        static double[] Values(CurveItem curve, int count)
        {
            return Enumerable.Range(0, count).Select(i => curve.Points[i].Y).ToArray();
        }

        [Fact]
        public void TheExampleOpensPinnedOnTopWithItsBarsDrawn()
        {
            File.Copy(Path.Combine(outputFolder, "SalesData.xml"), DataFile);
            WriteSettings();
            Form1 form = Show();
            GraphPane pane = Chart(form).GraphPane;

            Assert.Empty(messages);
            Assert.True(form.TopMost);
            Assert.Equal("Sales", pane.Title.Text);
            Assert.Equal("Month", pane.XAxis.Title.Text);
            Assert.Equal(AxisType.Text, pane.XAxis.Type);
            Assert.False(pane.XAxis.MajorGrid.IsVisible);
            Assert.True(pane.YAxis.MajorGrid.IsVisible);
            Assert.Equal(new[] { "Jan", "Feb", "Mar" }, pane.XAxis.Scale.TextLabels.Take(3));
            Assert.Equal(new[] { 120.0, 95, 140 }, Values(pane.CurveList.Single(), 3));
        }
    }
}
