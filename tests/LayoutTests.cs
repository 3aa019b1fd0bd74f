/*
 * Builds small UI trees with Host.Make and checks where the layout components place or size them
 * after activation and a frame. Rect sets only sizeDelta, so each component works from these
 * sizes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LayoutTests : EngineTest
{
    private static RectTransform Rect(string name, Transform parent, float width, float height)
    {
        var rect = (RectTransform)Host.Make(name, parent).transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    [Fact]
    public void BordersSitAtHalfTheBackgroundsHeight()
    {
        GameObject canvas = Host.Make("Canvas", null, typeof(AdjustPositionBorders));
        var borders = canvas.GetComponent<AdjustPositionBorders>();
        borders.backgroundImage = Rect("Background", canvas.transform, 600, 1000);
        borders.topObject = Rect("Top", canvas.transform, 600, 40);
        borders.bottomObject = Rect("Bottom", canvas.transform, 600, 40);
        canvas.SetActive(true);
        PlayerLoop.RunFrame();
        // Half of the 1000-unit background height puts the borders 500 above and 500 below the
        // center.
        Assert.Equal(new Vector2(0, 500), borders.topObject.anchoredPosition);
        Assert.Equal(new Vector2(0, -500), borders.bottomObject.anchoredPosition);
    }

    [Theory]
    [InlineData(800, 800, AlignToParentEdge.Alignment.Top, 200)]
    [InlineData(800, 800, AlignToParentEdge.Alignment.Bottom, -200)]
    [InlineData(800, 200, AlignToParentEdge.Alignment.Top, 100)]
    public void AChildSitsOnTheEdgeOfTheSpritesArea(float width, float height, AlignToParentEdge.Alignment alignment, float y)
    {
        // The expected offsets match a 200 by 100 sprite fitted inside the parent with its 2:1
        // shape kept. An 800 by 800 parent holds it at 800 by 400, with edges 200 from center; an
        // 800 by 200 parent holds it at 400 by 200, with edges 100 from center.
        RectTransform parent = Rect("Background", null, width, height);
        parent.gameObject.AddComponent<Image>().sprite = Scenes.Art(200, 100);
        var align = Host.Make("Edge", parent, typeof(AlignToParentEdge)).GetComponent<AlignToParentEdge>();
        align.parentRectTransform = parent;
        align.alignment = alignment;
        parent.gameObject.SetActive(true);
        PlayerLoop.RunFrame();
        Assert.Equal(new Vector3(0, y, 0), align.transform.localPosition);
    }

    [Theory]
    [InlineData(BorderSnapper.Side.Top, 0, 1, 1, 1, 400, 10)]
    [InlineData(BorderSnapper.Side.Bottom, 0, 0, 1, 0, 400, 10)]
    [InlineData(BorderSnapper.Side.Left, 0, 0, 0, 1, 10, 300)]
    [InlineData(BorderSnapper.Side.Right, 1, 0, 1, 1, 10, 300)]
    public void AStripRunsAlongTheChosenEdge(BorderSnapper.Side side, float minX, float minY, float maxX, float maxY, float width, float height)
    {
        // The frame is 400 by 300. The expected sizes show a strip as long as the edge it follows
        // and 10 units thick; for example, Top spans anchors 0,1 to 1,1 for a size of 400 by 10.
        RectTransform parent = Rect("Frame", null, 400, 300);
        var strip = Host.Make("Strip", parent, typeof(BorderSnapper)).GetComponent<BorderSnapper>();
        strip.side = side;
        parent.gameObject.SetActive(true);
        // BorderSnap is called directly rather than waiting for a frame.
        strip.BorderSnap();
        var rect = (RectTransform)strip.transform;
        Assert.Equal(new Vector2(minX, minY), rect.anchorMin);
        Assert.Equal(new Vector2(maxX, maxY), rect.anchorMax);
        Assert.Equal(new Vector2(width, height), rect.rect.size);
    }

    [Fact]
    public void AFrameFollowsItsTarget()
    {
        GameObject canvas = Host.Make("Canvas", null);
        RectTransform target = Rect("Portrait", canvas.transform, 300, 200);
        target.position = new Vector3(10, 20, 0);
        // (0, 0, 0.6, 0.8) is a unit quaternion, a rotation about the z axis.
        target.rotation = new Quaternion(0, 0, 0.6f, 0.8f);
        var frame = Host.Make("Frame", canvas.transform, typeof(FrameFitter)).GetComponent<FrameFitter>();
        frame.targetToMatch = target;
        canvas.SetActive(true);
        PlayerLoop.RunFrame();
        // Position, rotation and size are all copied from the target after one frame.
        Assert.Equal(target.position, frame.transform.position);
        Assert.Equal(target.rotation, frame.transform.rotation);
        Assert.Equal(target.sizeDelta, ((RectTransform)frame.transform).sizeDelta);
    }

    [Fact]
    public void AnchorsFollowTheSafeArea()
    {
        Screen.width = 1080;
        Screen.height = 2400;
        // The anchors are the safe area as fractions of the screen: 80 / 2400 = 0.0333 at the
        // bottom and (80 + 2220) / 2400 = 0.9583 at the top. The full width gives 0 and 1
        // horizontally.
        Screen.safeArea = new Rect(0, 80, 1080, 2220);
        GameObject panel = Host.Make("Safe Area", null, typeof(SafeAreaAdjuster));
        panel.SetActive(true);
        PlayerLoop.RunFrame();
        var rect = (RectTransform)panel.transform;
        Assert.Equal(0.0333, rect.anchorMin.y, 3);
        Assert.Equal(0.9583, rect.anchorMax.y, 3);
        Assert.Equal(new[] { 0f, 1f }, new[] { rect.anchorMin.x, rect.anchorMax.x });
    }

    [Fact]
    public void ThePanelBackgroundShowsOnlyBehindAPortrait()
    {
        GameObject panel = Host.Make("Panel 9", null);
        GameObject portrait = Host.Make("Portrait Image", panel.transform, typeof(Image));
        GameObject background = Host.Make("Background", panel.transform, typeof(Image), typeof(Panel9Controller));
        Image image = background.GetComponent<Image>();
        var controller = background.GetComponent<Panel9Controller>();
        panel.SetActive(true);
        PlayerLoop.RunFrame();
        // The controller finds the sibling portrait on its own.
        Assert.Same(portrait, controller.portraitImageGO);

        image.sprite = Scenes.Art(16, 16);
        // The background stays opaque only while it has a sprite and the portrait is active;
        // losing either makes its alpha 0.
        controller.UnfocusPanelBG();
        Assert.Equal(1f, image.color.a);
        portrait.SetActive(false);
        controller.UnfocusPanelBG();
        Assert.Equal(0f, image.color.a);
        portrait.SetActive(true);
        image.sprite = null;
        controller.UnfocusPanelBG();
        Assert.Equal(0f, image.color.a);
    }

    [Fact]
    public void TheHistoryScrollsToTheNewestLineOneFrameLater()
    {
        GameObject history = Host.Make("History", null, typeof(ScrollRect), typeof(ReverseHistoryScroll));
        var scroll = history.GetComponent<ReverseHistoryScroll>();
        scroll.scrollRect = history.GetComponent<ScrollRect>();
        history.SetActive(true);
        // MoveScroll leaves the position at the top for now and moves it to the bottom, 0, on the
        // next frame.
        scroll.MoveScroll();
        Assert.Equal(1f, scroll.scrollRect.verticalNormalizedPosition);
        PlayerLoop.RunFrame();
        Assert.Equal(0f, scroll.scrollRect.verticalNormalizedPosition);
    }
}
