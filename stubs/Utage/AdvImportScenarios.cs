// Stand-in for Utage's exported scenario data (AdvImportScenarios) and the SendMessage command
// object (AdvCommandSendMessage). The host fills it with plain lists: labelled scenarios of
// commands (text page, SendMessage, sound play/stop, selection, pause) and declared parameters.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
    public class AdvImportScenarios : ScriptableObject
    {
        public List<AdvImportScenario> Scenarios = new List<AdvImportScenario>();
        public List<AdvImportParameter> Parameters = new List<AdvImportParameter>();

        public AdvImportScenarios AddScenario(string label, params AdvImportCommand[] commands)
        {
            Scenarios.Add(new AdvImportScenario { Label = label, Commands = new List<AdvImportCommand>(commands) });
            return this;
        }

        // Declares a parameter; its type is the type of the default value (int, float, bool or string).
        public AdvImportScenarios AddParameter(string name, object defaultValue)
        {
            Parameters.Add(new AdvImportParameter { Name = name, Value = defaultValue });
            return this;
        }
    }

    [Serializable]
    public class AdvImportScenario
    {
        public string Label;
        public List<AdvImportCommand> Commands = new List<AdvImportCommand>();
    }

    [Serializable]
    public class AdvImportParameter
    {
        public string Name;
        public object Value;
    }

    public enum AdvImportCommandType { Text, SendMessage, Sound, StopSound, Selection, Pause }

    [Serializable]
    public class AdvImportCommand
    {
        public AdvImportCommandType Type;
        public string Text;          // page text / selection text
        public string CharacterName; // page speaker
        public string Voice;         // page voice file
        public string Name;          // SendMessage name
        public string[] Args = new string[0]; // SendMessage Arg2, Arg3...
        public string Group;         // sound group (Bgm, Se, Voice, Ambience)
        public string Label;         // sound label / selection jump label
        public string File;          // sound file

        public static AdvImportCommand Page(string text, string characterName = "", string voice = "")
            => new AdvImportCommand { Type = AdvImportCommandType.Text, Text = text, CharacterName = characterName ?? "", Voice = voice ?? "" };
        public static AdvImportCommand SendMessage(string name, params string[] args)
            => new AdvImportCommand { Type = AdvImportCommandType.SendMessage, Name = name, Args = args ?? new string[0] };
        public static AdvImportCommand Sound(string group, string label, string file)
            => new AdvImportCommand { Type = AdvImportCommandType.Sound, Group = group, Label = label, File = file };
        public static AdvImportCommand StopSound(string group, string label = "")
            => new AdvImportCommand { Type = AdvImportCommandType.StopSound, Group = group, Label = label };
        public static AdvImportCommand Selection(string text, string jumpLabel)
            => new AdvImportCommand { Type = AdvImportCommandType.Selection, Text = text, Label = jumpLabel };
        public static AdvImportCommand Pause()
            => new AdvImportCommand { Type = AdvImportCommandType.Pause };
    }

    // What a SendMessage command hands to the message target's OnDoCommand: the name (Arg1) and
    // the following arguments (Arg2, Arg3; empty when not given).
    public class AdvCommandSendMessage
    {
        public string Name { get; }
        public string Arg2 { get; }
        public string Arg3 { get; }

        public AdvCommandSendMessage(string name, string[] args)
        {
            Name = name;
            Arg2 = args != null && args.Length > 0 ? args[0] : "";
            Arg3 = args != null && args.Length > 1 ? args[1] : "";
        }
    }
}
