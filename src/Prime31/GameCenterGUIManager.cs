/*
 * Empty subclass of MonoBehaviourGUI in the Prime31 namespace that adds no members.
 */
using UnityEngine;


namespace Prime31
{
	public class GameCenterGUIManager : MonoBehaviourGUI
	{
	}
}
