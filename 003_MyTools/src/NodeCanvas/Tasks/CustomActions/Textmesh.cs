/*
 * Shows a localized string on a TextMeshPro label: the text for Keyword is looked up once in
 * OnInit and written to the label every time the action runs.
 */
using TMPro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using MyTools.CustomLocalizer;

namespace NodeCanvas.Tasks.CustomActions
{
    [Category("CustomActions")]
    public class Textmesh : ActionTask
    {
        public TextMeshProUGUI text;
        public LocalizedDictionaly.Keyword Keyword;
        protected override string info => $"Text [{Keyword}]";
        private string content = "";

        protected override string OnInit()
        {
            // Because the lookup happens only here, a change to Keyword after initialization does
            // not change the text that is shown.
            content = LocalizedDictionaly.Get(Keyword);
            return null;
        }

        protected override void OnExecute()
        {
            text.text = content;
            EndAction();

        }
    }
}
