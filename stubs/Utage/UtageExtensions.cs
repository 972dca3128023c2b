// Stand-in for the Utage asset's namespace UtageExtensions: empty, as the game only imports it (a using
// needs a type in it); the SetLocalPositionY it calls is the game's own (TransformExtensions).
namespace UtageExtensions
{
	public static class UtageExtensions
	{
	}
}
