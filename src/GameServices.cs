/*
 * Empty subclass of GoogleGameServices that adds no members of its own.
 */
using UnityEngine;


public class GameServices : GoogleGameServices
{


}
