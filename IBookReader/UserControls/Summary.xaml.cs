/*
 * Fills two text blocks, when constructed, with the name and version of the assembly running this
 * code, with a label before the version.
 */
using System.Reflection;
using System.Windows.Controls;

namespace IBookReader.UserControls
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class Summary : UserControl
    {
        public Summary()
        {
            InitializeComponent();
            AssemblyName program = Assembly.GetExecutingAssembly().GetName();
            text_name.Text = program.Name;
            text_version.Text = "版本 " + program.Version;
        }
    }
}
