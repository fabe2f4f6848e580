// Stand-in for DOTween: the project only initializes it, and no tween runs.
namespace DG.Tweening
{
	public static class DOTween
	{
		public static void Init(bool recycleAllByDefault, bool useSafeMode) => UnityEngine.Debug.Log("DOTween initialized");
	}
}
