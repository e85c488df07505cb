// Stand-in for the maker's engine framework (bririlin.unity.ui.ResourceManager), a loaded art resource.
// The art is not part of this program: every index the game reads holds a blank Seb and a blank Image,
// and drawing one changes nothing.
namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		const int SIZE = 256;
		public Seb[] seb = new Seb[SIZE];
		public Image[] img = new Image[SIZE];

		public ResourceManager()
		{
			for (int i = 0; i < SIZE; i++)
			{
				seb[i] = new Seb();
				img[i] = new Image();
			}
		}
		/// <summary>Loads a resource record; with no art to decode, the blank placeholders stay.</summary>
		public void Load(byte[] data, int n)
		{
		}
		public void DrawSeb(Graphics g, float x, float y, int seb, int frame = -1)
		{
		}
	}
}
