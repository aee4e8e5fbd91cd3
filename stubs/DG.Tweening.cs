// Stand-in for the DOTween plug-in (namespace DG.Tweening): the game calls none of it.
// NowMonsterLife.cs has `using DG.Tweening;`, and a namespace exists in an assembly's metadata only
// through a type declared in it, so this one empty type is all there is.
namespace DG.Tweening
{
    internal static class Namespace
    {
    }
}
