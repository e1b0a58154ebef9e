/*
 * A component that declares no members beyond those it inherits.
 */
using UnityEngine;

public class inAppManager : MonoBehaviour {
}
