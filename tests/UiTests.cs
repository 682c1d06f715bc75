/*
 * Checks the menu's language-dependent labels and images. Also covers the line renderer, which
 * draws each pair of consecutive points as a rotated segment object, and the raycast filter, which
 * passes hits only on opaque pixels of its sprite.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
    static GameObject[] Segments() => World.Objects.Where(g => g.name == "line").ToArray();

    [Fact]
    public void LabelsAndImagesFollowTheSystemLanguage()
    {
        Launch();
        Assert.Equal("Play", Find("PlayLabel").GetComponent<Text>().text);
        Assert.Equal(400f, Find("Title").GetComponent<RectTransform>().sizeDelta.x);
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            // The world is reset and relaunched under Russian so the labels are chosen anew at
            // start. The culture is restored before the asserts, and the Russian title gets its
            // own sprite and a width of 520 instead of 400.
            World.Reset();
            Launch();
        }
        finally { CultureInfo.CurrentUICulture = culture; }
        Assert.Equal("Играть", Find("PlayLabel").GetComponent<Text>().text);
        var title = Find("Title").GetComponent<MultyLanguageImage>();
        Assert.Same(title.RussianLanguage, title.GetComponent<Image>().sprite);
        Assert.Equal(520f, title.GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void TheLineIsDrawnAsRotatedSegmentsInItsColour()
    {
        Launch();
        var line = One<UILineRenderer>();
        var segments = Segments();
        Assert.Equal(2, segments.Length);
        var first = segments[0].GetComponent<RectTransform>();
        // The first segment runs from (-300, 0) to (0, 100): its length is sqrt(300² + 100²) ≈
        // 316.23 and its angle atan(100/300) ≈ 18.43 degrees, anchored at the start point.
        Assert.Equal(316.23f, first.sizeDelta.x, 2);
        Assert.Equal(18.43f, first.eulerAngles.z, 2);
        Assert.Equal(new Vector2(-300, 0), first.anchoredPosition);
        Assert.Same(line.transform, first.parent);
        line.Clear();
        line.SetDrawColor(new Color(1, 0, 0));
        line.AddPosition(new Vector2(0, 0));
        line.AddPosition(new Vector3(0, 50, 0));
        World.Step();
        var segment = Segments().Single();
        Assert.Equal(new Color(1, 0, 0), segment.GetComponent<Image>().color);
        Assert.Equal(90f, segment.transform.eulerAngles.z);
    }

    [Fact]
    public void SegmentsAreReusedWhenTheirCountStaysAndRebuiltWhenItChanges()
    {
        Launch();
        var line = One<UILineRenderer>();
        var before = Segments();
        line.SetPosition(2, new Vector3(300, 100, 0));
        line.SetPosition(0, new Vector2(-300, 100));
        World.Step();
        // Moving points without changing their count updates the same segment objects. The second
        // segment now runs from (0, 100) to (300, 100), with length 300 and angle 0.
        Assert.Equal(before, Segments());
        Assert.Equal(300f, before[1].GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(0f, before[1].transform.eulerAngles.z);
        line.AddPosition(new Vector3(400, 0, 0));
        World.Step();
        Assert.Equal(3, Segments().Length);
        // A fourth point changes the count, so the segments are rebuilt and the old first one is
        // gone.
        Assert.DoesNotContain(before[0], Segments());
    }

    [Fact]
    public void HitsCountOnlyOnOpaquePixels()
    {
        Launch();
        var filter = One<CustomRaycast>();
        // At the same height, x 520 lands on an opaque pixel and x 560 on a transparent one.
        Assert.True(filter.IsRaycastLocationValid(new Vector2(520, 760), null));
        Assert.False(filter.IsRaycastLocationValid(new Vector2(560, 760), null));
    }

    [Fact]
    public void SlicedImagesKeepTheirBordersAndAnUnreadableTextureRemovesTheFilter()
    {
        Launch();
        var filter = One<CustomRaycast>();
        var image = filter.GetComponent<Image>();
        var texture = new Texture2D(4, 4);
        for (int y = 0; y < 4; y++) texture.SetPixel(0, y, Color.white);
        image.sprite = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect, new Vector4(1, 1, 1, 1));
        var point = new Vector2(500, 760);
        Assert.True(filter.IsRaycastLocationValid(point, null));
        image.type = Image.Type.Sliced;
        // Sliced drawing keeps the one-pixel borders unstretched. The point that hit the white
        // column when stretched now misses, while x 490.5 further left hits it.
        Assert.False(filter.IsRaycastLocationValid(point, null));
        Assert.True(filter.IsRaycastLocationValid(new Vector2(490.5f, 760), null));
        texture.Apply(false, true);
        Assert.False(filter.IsRaycastLocationValid(new Vector2(490.5f, 760), null));
        // Once the texture is unreadable, the check fails and logs an error, and the next step
        // removes the filter component.
        Assert.Contains("[error] Mask texture not readable", Output);
        World.Step();
        Assert.True(image.GetComponent<CustomRaycast>() == null);
    }
}
