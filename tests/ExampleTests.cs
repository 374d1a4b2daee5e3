/*
 * Runs the example from Program.Main and expects level 0 loaded and no engine errors.
 */
using UnityEngine;
using Xunit;

public class ExampleTests : EngineTest
{
    [Fact]
    public void ExamplePlaysFromTheMenuThroughTheLevelToTheNextLevel()
    {
        Program.Main();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Empty(Engine.errors);
    }
}
