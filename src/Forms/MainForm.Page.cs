using Pin;
using Pin.Forms;
using System.Media;
using System.Windows.Forms;


namespace Pin.Forms
{
    /// <summary>
    /// 启动主窗体
    /// </summary>
    public partial class MainForm : Pin.Base.NoBorderForm
    {
    }
}
