/*
 * Entry point that runs the main form as the message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Pin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Forms.MainForm());
        }
    }
}
