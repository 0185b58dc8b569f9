using System;
using System.Reflection;
using System.Windows.Forms;

namespace Dravonix
{
    /// <summary>
    /// Names the program and its version; OK closes it.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            m_VersionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
