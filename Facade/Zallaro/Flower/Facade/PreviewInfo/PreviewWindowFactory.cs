/*
 * Picks the preview window subclass that matches a render type.
 */
using Zallaro.Flower.Common.Util;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	/// <summary>
	/// PreviewWindowFactory 的摘要描述。
	/// </summary>
	public class PreviewWindowFactory
	{
		public static PreviewWindow MakePreviewWindow(RenderType previewType)
		{
			if (previewType == RenderType.FixedScreen)
			{
				return new FixedPreviewWindow();
			}
			else if (previewType == RenderType.FloatScreen)
			{
				return new FloatPreviewWindow();
			}

			// Any other render type returns null, so callers must check the result before using
			// it.
			return null;
		}
	}
}
