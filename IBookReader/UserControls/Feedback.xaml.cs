using System;
using System.Windows;
using System.Windows.Controls;

namespace IBookReader.UserControls
{
    /// <summary>
    /// Sends the text through the mail program, as VoiceSet's mail link opens it.
    /// </summary>
    public partial class Feedback : UserControl
    {
        public Feedback()
        {
            InitializeComponent();
        }

        private void btn_send_Click(object sender, RoutedEventArgs e)
        {
            if (text_feedback.Text.Trim() == "")
                return;
            try
            {
                System.Diagnostics.Process.Start("mailto:author@bookreader.example?subject=" + Uri.EscapeDataString("意见反馈")
                    + "&body=" + Uri.EscapeDataString(text_feedback.Text));
            }
            catch
            {
            }
        }
    }
}
