// Stand-in for the outside DOTween library: the scripts only name its namespace.
namespace DG.Tweening
{
}
