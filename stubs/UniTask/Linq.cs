// Stand-in for UniTask's Cysharp.Threading.Tasks.Linq namespace: the project only imports it
// (DrawerMenu), so this empty class just makes the namespace exist.
namespace Cysharp.Threading.Tasks.Linq
{
    public static class UniTaskAsyncEnumerable { }
}
