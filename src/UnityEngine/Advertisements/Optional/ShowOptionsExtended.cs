/*
 * Adds a settable gamerSid string to the advertisement show options.
 */
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements.Optional
{
    public class ShowOptionsExtended : ShowOptions 
    {
        public string gamerSid { get; set; }
    }
}
