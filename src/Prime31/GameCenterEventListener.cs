/*
 * Empty MonoBehaviour in the Prime31 namespace that declares no fields or methods.
 */
using UnityEngine;


namespace Prime31
{
	public class GameCenterEventListener : MonoBehaviour
	{
	}
}
