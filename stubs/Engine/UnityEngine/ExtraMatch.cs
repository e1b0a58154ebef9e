// Stand-in addition for the match scenes: a prefab the player's scene table builds.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Takes a built object tree out of the scene, so it only serves as Instantiate's original, as a prefab does.
		public static GameObject Prefab(GameObject g)
		{
			foreach (Transform t in g.transform.SelfAndDescendants()) World.objects.Remove(t.gameObject);
			return g;
		}
	}
}
