using AppBasic.Controls;
using Pin.Base.Controls;

namespace Pin.Forms
{
    partial class MainForm
    {
        // 不重试关机
        public const uint SHUTDOWN_NORETRY = 1;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion Windows 窗体设计器生成的代码

        private System.Windows.Forms.Panel panel3;
        private Handler.WebHandler webHandler;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnOk;
    }
}
