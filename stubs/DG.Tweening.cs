// Stand-in for DOTween: the presenters only import its namespace.
namespace DG.Tweening
{
}
