/*
 * Spine hook for atlas page textures: Load gets a page and path, Unload gets what Load set; the
 * enums name pixel formats, filters and wrap modes.
 */
namespace Spine
{
	public interface TextureLoader
	{
		void Load(AtlasPage page, string path);

		/// <param name="texture">The value set by <see cref="Load"/>.</param>
		void Unload(object texture);
	}

	public enum Format
	{
		Alpha,
		Intensity,
		LuminanceAlpha,
		RGB565,
		RGBA4444,
		RGB888,
		RGBA8888,
	}

	public enum TextureFilter
	{
		Nearest,
		Linear,
		MipMap,
		MipMapNearestNearest,
		MipMapLinearNearest,
		MipMapNearestLinear,
		MipMapLinearLinear
	}

	public enum TextureWrap
	{
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}
}
