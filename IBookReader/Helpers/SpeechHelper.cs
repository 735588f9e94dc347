using System.Collections.Generic;
using System.Linq;
using System.Speech.Synthesis;

namespace IBookReader.Helpers
{
    /// <summary>
    /// The one synthesizer that reads books aloud and speaks VoiceSet's test sentence.
    /// </summary>
    public static class SpeechHelper
    {
        public static SpeechSynthesizer synth = new SpeechSynthesizer();

        /// <summary>
        /// The names of the installed voices.
        /// </summary>
        public static List<string> GetVoices()
        {
            return synth.GetInstalledVoices().Where(v => v.Enabled).Select(v => v.VoiceInfo.Name).ToList();
        }

        /// <summary>
        /// Speaks without waiting; false where it can't speak.
        /// </summary>
        public static bool PlayAudio(string text)
        {
            try
            {
                synth.SetOutputToDefaultAudioDevice();
                synth.SpeakAsync(text);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
