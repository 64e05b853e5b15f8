using System.IO;
using System.Linq;
using Xunit;

namespace ImageTool.Tests
{
    /// <summary>UART jobs against the board stand-in (stubs/board.py) as a UART NOR board on /dev/ttyUSB41</summary>
    public class UartTests
    {
        const string Port = "/dev/ttyUSB41";

        static void WaitDownload(Window w) =>
            Ui.WaitFor(() => w.Text("button_Download") == "Download", "the download to end");

        [Fact]
        public void DownloadWritesTheEnabledImagesAndNotADisabledRow()
        {
            using (var board = new Board(Port))
            using (var w = new Window())
            {
                w.OpenProfile(Files.Profile("AmebaZ_NOR.rdev"));
                w.SelectPort(Port);
                string boot = Files.Random(5000, 1), system = Files.Random(100, 2), app = Files.Random(20000, 3);
                w.SetRow(0, true, boot);
                w.SetRow(1, false, system);
                w.SetRow(2, true, app);

                w.Click("button_Start_Click");
                WaitDownload(w);

                Assert.Contains("All images download done", w.Log);
                Assert.Equal(File.ReadAllBytes(boot), board.Flash(0, 5000));
                Assert.Equal(File.ReadAllBytes(app), board.Flash(0xB000, 20000));
                Assert.True(board.Flash(0x9000, 100).All(b => b == 0xFF));
            }
        }
    }
}
