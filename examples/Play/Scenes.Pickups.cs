// The power-up mission (pickups, hazards, doors and keys, camera, cash, flyovers, show/hide triggers
// and helpers) and the on-screen tools scene.
using Rotorz.FreeScripts;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void BuildPickupMission()
        {
        }

        /// <summary>The on-screen tools: a MotionTester panel driving a motor, the FPS label and the joystick list.</summary>
        static void BuildTools()
        {
            // Faces 45 degrees between +x and +z, so the motor's run shows on screen (x) and passes z 70.
            var body = Make("Motion Tester", Vector3.zero);
            body.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
            body.AddComponent<SpriteRenderer>().sprite = Blank("motion tester body");
            body.AddComponent<Rigidbody>();
            body.AddComponent<SimpleMotor>();
            body.AddComponent<MotionTester>();
            Make("FPS Display", Vector3.zero).AddComponent<FPSDisplay>();
            Make("Joystick Names", Vector3.zero).AddComponent<GetJoystickNames>();
        }
    }
}
