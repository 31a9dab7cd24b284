using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void BuildHub()
        {
        }

        static void BuildLevelComplete()
        {
        }

        static void BuildCharacter()
        {
        }

        static void BuildStats()
        {
        }
    }
}
