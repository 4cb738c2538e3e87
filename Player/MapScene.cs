using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The map, the armory, the header and footer and the windows.
        private static void Map()
        {
        }
    }
}
