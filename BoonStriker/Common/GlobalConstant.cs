/*
 * Window width and height in pixels, used by scenes sizing full-screen drawing.
 */
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.DxLib.Graphics;

namespace BoonStriker.Common
{
	public static class GlobalConstant
	{
		public const int WINDOW_WIDTH = 640;
		public const int WINDOW_HEIGHT = 480;
	}
}
