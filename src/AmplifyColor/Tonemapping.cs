/*
 * Four tonemapping modes, from Disabled (0) to FilmicACES (3).
 */
namespace AmplifyColor
{
	public enum Tonemapping
	{
		Disabled,
		Photographic,
		FilmicHable,
		FilmicACES
	}
}
