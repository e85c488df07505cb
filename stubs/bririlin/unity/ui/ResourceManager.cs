// Stand-in for the maker's engine framework (bririlin.unity.ui.ResourceManager), a loaded art resource.
// The art is not part of this program: every index the game reads holds a blank Seb and a blank Image,
// and drawing one changes nothing.
namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		const int SIZE = 256;
		public Seb[] seb = new Seb[SIZE];
		public Images img = new Images();

		/// <summary>The images by id. Every id holds a blank Image, also the -1 of a blank Seb's record.</summary>
		public class Images
		{
			readonly Image blank_ = new Image();
			public Image this[int i] { get { return blank_; } }
		}

		public ResourceManager()
		{
			for (int i = 0; i < SIZE; i++)
			{
				seb[i] = new Seb();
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
