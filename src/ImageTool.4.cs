using System.Windows.Forms;

namespace ImageTool
{
    public partial class ImageTool : Form, DownloadInterface, RtkUtils.AlarmInterface
    {

    }
}
