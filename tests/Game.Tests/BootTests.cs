/*
 * Drives the boot, title and splash scenes with Start.Scene and scripted Start.Input steps (waits,
 * clicks, a key) and checks the active scene, the screen mode and the title's text and card
 * between steps.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootSetsTheResolutionAndLoadsTheTitle()
        {
            // Screen starts at 1920x1080 windowed, so each assert below shows that boot changed it
            // within 0.1 s before loading Title.
            Start.Scene(Scenes.Boot);
            Start.Input("wait 0.1");
            Assert.Equal(Scenes.Title, Start.ActiveScene);
            Assert.Equal(1280, UnityEngine.Screen.width);
            Assert.Equal(720, UnityEngine.Screen.height);
            Assert.True(UnityEngine.Screen.fullScreen);
        }

        [Fact]
        public void TitleShowsEachMessageOnAClickThenLoadsBuildIndexOne()
        {
            Start.Scene(Scenes.Title);
            TextMesh text = GameObject.Find("Title Text").GetComponent<TextMesh>();
            SpriteRenderer card = GameObject.Find("Title Card").GetComponent<SpriteRenderer>();
            // The click at 0.2 s leaves the card shown and the text empty; only the next click
            // hides the card and shows the first line.
            Start.Input("wait 0.2", "click", "wait 0.5");
            Assert.True(card.enabled);
            Assert.Equal("", text.text);
            Start.Input("click");
            Assert.False(card.enabled);
            Assert.Equal("The city has fallen.", text.text);
            Start.Input("wait 0.5", "click", "wait 0.5");
            Assert.Equal("Only you can take it back.", text.text);
            Start.Input("click", "wait 0.5");
            Assert.Equal("Click to begin.", text.text);
            // The last click loads the next scene late: Title is still active 0.4 s on, and build
            // index 1 by 0.6 s.
            Start.Input("click", "wait 0.4");
            Assert.Equal(Scenes.Title, Start.ActiveScene);
            Start.Input("wait 0.2");
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void SplashWaitsForALeftClickThenLoadsItsScene()
        {
            Start.Scene(Scenes.Splash);
            // Space is not a left click, so the splash stays up.
            Start.Input("wait 2", "key Space");
            Assert.Equal(Scenes.Splash, Start.ActiveScene);
            Start.Input("wait 170");
            Assert.True(GameObject.Find("Anarchy Glow").GetComponent<AnarchyColorFadeTimeChange>().duration > 0f);
            Start.Input("click");
            Assert.Equal(Scenes.Title, Start.ActiveScene);
        }
    }
}
