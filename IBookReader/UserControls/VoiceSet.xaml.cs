/*
 * Text-to-speech settings panel. On load it fills the voice list from SpeechHelper.GetVoices and
 * copies the saved voice, rate and volume from FenleFen.MainWindow.sett into the controls. Each
 * later change to the combo or sliders writes straight back to that shared settings object. The
 * test button pushes those settings onto the shared SpeechHelper.synth, speaks a fixed sample
 * sentence and reports failure in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IBookReader.Helpers;

namespace IBookReader.UserControls
{  
    /// <summary>
    /// VoiceSet.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceSet : UserControl
    {
        /// <summary>
        /// The application's main window cast to NewsInfo when the control is constructed; the cast
        /// throws if the main window is another type.
        /// </summary>
        private NewsInfo f = (NewsInfo)Application.Current.MainWindow;
        public VoiceSet()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(VoiceSet_Loaded);         

        }

        void VoiceSet_Loaded(object sender, RoutedEventArgs e)
        {
            comb_voice.ItemsSource = SpeechHelper.GetVoices();
                // Setting the selection raises comb_voice_SelectionChanged, which writes the same
                // name back into sett.
                if (FenleFen.MainWindow.sett.Voice != "")
                comb_voice.SelectedItem = FenleFen.MainWindow.sett.Voice;
            // Assigning the sliders raises their ValueChanged handlers, which store the values
            // back into sett as truncated integers.
            slider_rate.Value = FenleFen.MainWindow.sett.Rate;
            slider_volum.Value = FenleFen.MainWindow.sett.Volume;
        }

        private void comb_voice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comb_voice.SelectedItem != null)
                FenleFen.MainWindow.sett.Voice =comb_voice.SelectedItem.ToString();
        }

        private void xt_mailto_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("mailto:author@bookreader.example");
                
           }
            catch
            {
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Speaking is skipped entirely when the stored voice equals this fixed string.
                if (FenleFen.MainWindow.sett.Voice != "B01F9850")
                {

                    // Volume, rate and voice are applied before speaking; SelectVoice throws for a
                    // name the synthesizer does not know, and that lands in the catch below.
                    SpeechHelper.synth.Volume =FenleFen.MainWindow.sett.Volume;
                    SpeechHelper.synth.Rate = FenleFen.MainWindow.sett.Rate;
                    SpeechHelper.synth.SelectVoice(FenleFen.MainWindow.sett.Voice);
                    // Detaches the main window's SpeakCompleted handler so the sample's completion
                    // does not reach it; removing a handler that is not attached does nothing.
                    SpeechHelper.synth.SpeakCompleted -= new EventHandler<System.Speech.Synthesis.SpeakCompletedEventArgs>(f.synth_SpeakCompleted);
                    // A false return from PlayAudio is reported much like an exception, only
                    // without the error text.
                    if (!SpeechHelper.PlayAudio("本软件文本数据源都来自互联网,如有侵权,请与作者联系处理,本软件免费无弹窗供学习交流,请合理使用本软件"))
                   MessageBox.Show("当前设备无法进行语音朗读");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("当前设备无法进行语音朗读:" + ex.Message);
            }
        }

        private void slider_volum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            
                // The cast truncates toward zero, so a slider value of 3.7 is stored as 3.
                FenleFen.MainWindow.sett.Volume = (int)e.NewValue;
        }

        private void slider_rate_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
           
                // Same truncation as volume; the synthesizer picks up the stored integer at the
                // next test.
                FenleFen.MainWindow.sett.Rate = (int)e.NewValue;
        }
    }
}
