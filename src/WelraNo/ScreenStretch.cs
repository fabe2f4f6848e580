/*
 * Names the stretch modes: none, one axis, both, or fitting an axis.
 */
namespace WelraNo
{
	namespace Extensions
	{
		public enum ScreenStretch { None, Width, Height, Both, FitToWidth, FitToHeight }
	}
}
