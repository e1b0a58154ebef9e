// Stand-in for the Prime31 plug-ins' MonoBehaviourGUI base (their demo GUI helper).
namespace Prime31
{
	public class MonoBehaviourGUI : UnityEngine.MonoBehaviour
	{
	}
}
