/*
 * A NodeCanvas action that pauses the whole MasterAudio mixer and ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Mixer")]
    [Icon("MasterAudio")]
    public class PauseMixer : ActionTask
    {

        protected override void OnExecute()
        {
			MasterAudio.PauseMixer();
            EndAction();
        }

    }
}
