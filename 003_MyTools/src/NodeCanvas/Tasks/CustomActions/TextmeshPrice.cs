/*
 * Writes Price, formatted by ToStringWithSeparator, into a TextMeshPro label each time the action
 * runs; the text is built on execute, so it always reflects the current blackboard value.
 */
using TMPro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using MyTools.CustomLocalizer;

namespace NodeCanvas.Tasks.CustomActions
{
    [Category("CustomActions")]
    public class TextmeshPrice : ActionTask
    {
        public TextMeshProUGUI text;
        public BBParameter<int> Price;
        protected override string info => $"Text [{Price.value.ToStringWithSeparator()}]";
        private string content = "";

        protected override void OnExecute()
        {
            content = Price.value.ToStringWithSeparator();
            text.text = content;
            EndAction();

        }
    }
}
