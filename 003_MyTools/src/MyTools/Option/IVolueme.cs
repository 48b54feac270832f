/*
 * A named volume setting with a reactive mute flag.
 */
using UniRx;
namespace MyTools.Option
{
    public interface IVolueme
    {
        string Name { get; }
        BoolReactiveProperty IsMute { get; set; }
    }
}
