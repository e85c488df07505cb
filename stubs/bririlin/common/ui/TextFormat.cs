// Stand-in for the maker's engine framework (bririlin.common.ui.TextFormat): a text layout spec such as
// "12,-10,+6" (font size, then offsets); the stand-in renderer draws plain text with it.
namespace bririlin.common.ui
{
	public class TextFormat
	{
		public readonly string spec_;

		public TextFormat(string spec)
		{
			spec_ = spec;
		}
	}
}
