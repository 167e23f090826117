/*
 * Opens one 640 by 400 window filled by a single RichCodeBox and runs it until closed.
 */
using System;
using System.Windows.Forms;
using SelnoNex.ExtendedControls;

namespace SelnoNex.Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var form = new Form { Text = "RichCodeBox", Width = 640, Height = 400 };
            form.Controls.Add(new RichCodeBox { Dock = DockStyle.Fill });
            Application.Run(form);
        }
    }
}
