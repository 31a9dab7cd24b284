using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void BuildEnemyMission()
        {
        }
    }
}
