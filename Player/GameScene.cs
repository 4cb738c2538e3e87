using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The match, its results, the pause window and the tutorial.
        private static void Game()
        {
        }
    }
}
