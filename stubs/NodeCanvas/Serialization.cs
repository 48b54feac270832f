// Stand-in for the ParadoxNotion.Serialization namespace, which project files import but use nothing from.
namespace ParadoxNotion.Serialization { }
