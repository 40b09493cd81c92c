/*
 * Runs a Typewriter on a TextMesh through Engine frames and checks the shown text as time passes.
 */
using UnityEngine;
using Xunit;

public class TypewriterTests
{
    [Fact]
    public void AnimateText_adds_a_char_per_interval_breaks_lines_at_a_space_and_drops_the_oldest()
    {
        Engine.Reset();
        Typewriter typer = null;
        TextMesh mesh = null;
        Engine.Build(() =>
        {
            var go = new GameObject("txt");
            mesh = go.AddComponent<TextMesh>();
            typer = go.AddComponent<Typewriter>();
            // 25 characters per second gives one character every 0.04 seconds, the step the Run
            // calls use.
            typer.charsPerSecond = 25;
            typer.charsPerLine = 3;
            typer.maxVisibleLines = 2;
        });
        Engine.Frame();
        typer.PrintText("abcd efgh ijk");
        Engine.Frame();
        Assert.Equal("", mesh.text);
        Engine.Frame();
        Assert.Equal("a", mesh.text);
        Engine.Run(0.04f * 4);
        // Four steps later, the space after "abcd" shows as a line break.
        Assert.Equal("abcd\n", mesh.text);
        Engine.Run(0.04f * 5);
        // Beginning a third line leaves only two visible lines, so "abcd" is gone.
        Assert.Equal("efgh\n", mesh.text);
        Engine.Run(1);
        Assert.Equal("efgh\nijk", mesh.text);
    }
}
