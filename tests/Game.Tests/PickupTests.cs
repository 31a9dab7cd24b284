using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PickupTests
    {
        // J45: the MotionTester panel's buttons drive the motor; FPSDisplay's label; the joystick list.
        [Fact]
        public void ToolsPanelDrivesTheMotorAndShowsTheFrameRate()
        {
            Start.Scene(Scenes.Tools);
            Transform body = GameObject.Find("Motion Tester").transform;
            string shown = Start.Input("wait 2", "screen");
            Assert.Contains("hi!", Start.Output.ToString());
            Assert.Contains("gui \"60 FPS\"", shown);
            Assert.Contains("gui \"[Apply Speed]\"", shown);
            Assert.Equal(Vector3.zero, body.position);
            Start.Input("press Apply Speed", "wait 1");
            Assert.InRange(body.position.z, 6.5f, 7.5f);
            Start.Input("press Stop Immediately");
            Vector3 stopped = body.position;
            Start.Input("wait 0.5");
            Assert.Equal(stopped, body.position);
            Start.Input("press Reset Position");
            Assert.Equal(Vector3.zero, body.position);
            Start.Input("press Apply Speed", "wait 10.5");
            Assert.InRange(body.position.z, 0f, 10f);
            Assert.Empty(Host.exceptions);
        }
    }
}
