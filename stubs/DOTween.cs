// Stand-in for the DOTween tweening package (DG.Tweening): CarSelection imports it and uses none of it.
namespace DG.Tweening {
}
