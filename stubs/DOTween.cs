// Stand-in for DOTween: TouchMenu imports the namespace and calls nothing of it.
namespace DG.Tweening { }
