// Stand-in for the Java compatibility layer (java.lang.JRunnable), the marker of a runnable class.
namespace java.lang
{
	public interface JRunnable
	{
	}
}
