/*
 * Checks that a fresh main window builds its tabs in order, the seven-column download table, the
 * Download button, a filled baud-rate list and a serial port.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ImageTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHoldsItsFiveTabsAndTheJobsControls()
        {
            using (var w = new Window())
            {
                string[] tabs = w.On(x => x.Get<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
                // The tab texts are compared as an ordered sequence, so reordering the tabs fails
                // this test.
                Assert.Equal(new[] { "Download", "eFuse", "Encrypt", "Generate", "Security" }, tabs);
                Assert.Equal(7, w.On(x => x.Get<DataGridView>("dataGridView1").Columns.Count));
                Assert.Equal("Download", w.Text("button_Download"));
                Assert.NotEmpty(w.On(x => x.Get<ComboBox>("comboBox_Baudrate").Items.Cast<object>().ToArray()));
                Assert.NotNull(w.Get<System.IO.Ports.SerialPort>("serialPort1"));
            }
        }
    }
}
