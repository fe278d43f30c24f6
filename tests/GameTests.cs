using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void ViewportPositionTurnsIntoPixels()
    {
        (Screen.width, Screen.height) = (1920, 1080);
        Vector2 pixels = ViewportConverter.NormalViewPos(new Vector2(0.5f, 0.25f));
        Assert.Equal((960f, 270f), (pixels.x, pixels.y));
    }
}
