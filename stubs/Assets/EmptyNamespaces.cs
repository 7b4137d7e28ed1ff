// Stand-in for DOTween and Anti-Cheat Toolkit: only their namespaces, which src/ imports and does not use.
namespace DG.Tweening
{
    public class Tween
    {
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
    }
}
