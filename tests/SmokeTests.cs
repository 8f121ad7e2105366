/*
 * Checks that the menu's singleton field holds the same object as
 * GameControllerSingleton.Instance.
 */
using UnityEngine;
using Xunit;

public class SmokeTests : SceneTest
{
    public SmokeTests() : base("MainMenu") { }

    [Fact]
    public void SingleInstanceIsTheOneInTheScene()
    {
        Assert.Same(Scenes.Menu.singleton, GameControllerSingleton.Instance);
    }
}
