/*
 * Tests for small standalone components, each run in the engine harness. They cover a GUITexture
 * pad placed by anchor and screen scale, a colour changer, two image effects, an FPS readout, a
 * free-fly camera, a keypad animation stepper and an RGB-to-hex helper. Each test sets the
 * harness's Screen, Input or Time values, adds the component with an initializer, advances with
 * Frames and inspects what was written or drawn.
 */
using UnityEngine;
using Xunit;
using On = AutoTurningForGUIT.m_TypePositionOn;
using Size = AutoTurningForGUIT.m_AutosizeTypes;

public class ToolTests : EngineTest
{
    /// <summary>
    /// Compares the distance rounded to four decimals, so float error from composed rotations does
    /// not fail.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(0, Vector3.Distance(expected, actual), 4);

    /// <summary>
    /// The rect is 100x50 at (10,20). At 2048x1024 Auto scales by 2, so TopLeft y = 1024-40-100 =
    /// 884 (inset y counts from the bottom), TopRight x = 2048-20-200 = 1828, and Center is
    /// (2048-200)/2+20 = 944 and (1024-100)/2-40 = 422. At 2048x768 WithHeight gives 768/512 = 1.5
    /// and WithWidth gives 2048/1024 = 2.
    /// </summary>
    [Theory]
    [InlineData(On.TopLeft, Size.Auto, 2048, 1024, 20, 884, 200)]
    [InlineData(On.TopRight, Size.Auto, 2048, 1024, 1828, 884, 200)]
    [InlineData(On.Center, Size.Auto, 2048, 1024, 944, 422, 200)]
    [InlineData(On.BottomLeft, Size.WithHeight, 2048, 768, 15, 30, 150)]
    [InlineData(On.BottomRight, Size.WithWidth, 2048, 768, 1828, 40, 200)]
    public void PadInsetFollowsAnchorFactorAndScreenSize(On on, Size size, int width, int height, float x, float y, float w)
    {
        (Screen.width, Screen.height) = (width, height);
        var pad = new GameObject("Pad");
        pad.AddComponent<GUITexture>();
        pad.AddComponent<AutoTurningForGUIT>(a => (a.m_PositionOn, a.m_AutosizeType, a.m_Pos) = (on, size, new Rect(10, 20, 100, 50)));
        // No frame has run yet, so the inset must already be applied when the component is added.
        Rect inset = pad.GetComponent<GUITexture>().pixelInset;
        Assert.Equal((x, y, w, w / 2), (inset.x, inset.y, inset.width, inset.height));
        (Screen.width, Screen.height) = (1024, 512);
        // After the screen shrinks to 1024x512 the factor is 1, so the inset is expected to be
        // recomputed per frame.
        Frames(1);
        inset = pad.GetComponent<GUITexture>().pixelInset;
        Assert.Equal((100f, 50f), (inset.width, inset.height));
    }

    [Fact]
    public void ColorChangerPaintsOnlyItsMaterialsOnTheirOwnInstances()
    {
        Material paint = new Material(new Shader()), other = new Material(new Shader());
        var root = new GameObject("Car");
        MeshRenderer Part(GameObject parent, Material m) => Scenes.Child(parent, "Part", Vector3.zero).AddComponent<MeshRenderer>(r => r.sharedMaterial = m);
        MeshRenderer painted = Part(root, paint), left = Part(root, other);
        var blue = new Color(0, 0, 1);
        // The leading null in paintMat must be skipped, and with randomcolor false wantedColor is
        // the colour applied.
        root.AddComponent<ColorChanger>(c => (c.paintMat, c.randomcolor, c.wantedColor) = (new[] { null, paint }, false, blue));
        Frames(1);
        // The renderer gets its own material copy, so the shared paint stays white and an unlisted
        // material is untouched.
        Assert.NotSame(paint, painted.sharedMaterial);
        Assert.Equal((blue, Color.white), (painted.sharedMaterial.color, paint.color));
        Assert.Equal((other, Color.white), (left.sharedMaterial, other.color));
        var random = new GameObject("Random");
        MeshRenderer part = Part(random, paint);
        // With the colour fields left unset, only the stored wantedColor and a green channel
        // within 0 to 1 are checked.
        var changer = random.AddComponent<ColorChanger>(c => c.paintMat = new[] { paint });
        Frames(1);
        Assert.Equal(changer.wantedColor, part.sharedMaterial.color);
        Assert.InRange(changer.wantedColor.g, 0, 1);
    }

    [Fact]
    public void ImageEffectsSetTheirPropertyAndBlitThroughTheirMaterial()
    {
        var ramp = Scenes.Blank("ramp");
        new GameObject("Camera").AddComponent<ColorCorrectionEffect>(e => (e.shader, e.textureRamp) = (new Shader(), ramp));
        Frames(1);
        Assert.Same(ramp, Graphics.lastBlit.mat.GetTexture("_RampTex"));
        Assert.NotNull(Graphics.lastBlit.source);
        Assert.NotNull(Graphics.lastBlit.dest);
        Engine.Reset();
        new GameObject("Camera").AddComponent<EdgeDetectEffect>(e => e.threshold = 0.3f);
        Frames(1);
        // The threshold reaches the material squared: 0.3 * 0.3 = 0.09.
        Assert.Equal(0.09f, Graphics.lastBlit.mat.GetFloat("_Treshold"), 5);
    }

    [Fact]
    public void FpsShowsOneOverTheFrameTime()
    {
        new GameObject("FPS").AddComponent<FPS>();
        Time.deltaTime = 0.025f;
        Frames(1);
        // 1 / 0.025 = 40.
        Assert.Equal("FPS = 40", GUI.drawn[0].text);
    }

    [Fact]
    public void FreeFlyMovesAndTurnsInItsOwnAxesTenTimesFasterWithShift()
    {
        var fly = new GameObject("Camera").AddComponent<MouseFreeFly>().transform;
        foreach (var (axis, value) in new[] { ("Horizontal", 1f), ("Vertical", 0.5f), ("Mouse X", 1f), ("Mouse Y", 0.5f), ("Mouse ScrollWheel", 0.01f) })
            Input.SetAxis(axis, value);
        Frames(1);
        // Mouse input turns the camera by Euler(-0.2, 0.4, 0.4). The keys move it 0.1 per axis
        // unit along the turned axes: Horizontal 1 gives x 0.1 and Vertical 0.5 gives z 0.05.
        Quaternion turned = Quaternion.Euler(-0.2f, 0.4f, 0.4f);
        Near(turned * Vector3.forward, fly.rotation * Vector3.forward);
        Near(turned * Vector3.up, fly.up);
        Near(turned * new Vector3(0.1f, 0, 0.05f), fly.position);
        Vector3 before = fly.position;
        Input.PressKey(KeyCode.LeftShift);
        Frames(1);
        // With LeftShift held both turn and move are ten times larger, and the new turn composes
        // on the right, about the camera's own axes.
        turned = turned * Quaternion.Euler(-2, 4, 4);
        Near(turned * Vector3.forward, fly.rotation * Vector3.forward);
        Near(before + turned * new Vector3(1, 0, 0.5f), fly.position);
    }

    [Fact]
    public void AnimStepperStepsPosesThenClipsAndHoldsThePose()
    {
        var model = new GameObject("Model");
        var anim = model.AddComponent<Animation>();
        anim.AddClip("walk", 2);
        anim.AddClip("run", 1);
        new GameObject("Stepper").AddComponent<AnimStepper>(s => s.target = model);
        // Idle has no target and Empty targets an Animation with no clips; neither may log an
        // error.
        new GameObject("Idle").AddComponent<AnimStepper>();
        var bare = new GameObject("Bare");
        bare.AddComponent<Animation>();
        new GameObject("Empty").AddComponent<AnimStepper>(s => s.target = bare);
        void Step(int times)
        {
            // A press frame then a release frame, so each step is one key-down.
            for (int i = 0; i < times; i++) { Input.PressKey(KeyCode.Keypad3); Frames(1); Input.ReleaseKey(KeyCode.Keypad3); Frames(1); }
        }
        Frames(1);
        Step(1);
        Assert.Equal((true, 1f, 0f), (anim["walk"].enabled, anim["walk"].weight, anim["walk"].normalizedTime));
        Step(6);
        // Both clips advance a sixth of normalized time per step whatever their length; walk is at
        // its end, and resetting its time shows the pose held at 1.
        anim["walk"].time = 0.3f;
        Frames(1);
        Assert.Equal(1, anim["walk"].normalizedTime, 4);
        Step(1);
        Assert.Equal((false, 0f), (anim["walk"].enabled, anim["walk"].weight));
        Assert.Equal((true, 1f, 0f), (anim["run"].enabled, anim["run"].weight, anim["run"].normalizedTime));
        // Six steps end run, the seventh wraps to walk at 0 and the eighth takes it to 1/6.
        Step(8);
        Assert.Equal((false, true, 1f / 6), (anim["run"].enabled, anim["walk"].enabled, anim["walk"].normalizedTime));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Rgb2HexTruncatesChannelsAndIgnoresAlpha()
    {
        // 0.5 * 255 = 127.5 truncates to 127 (7F), 1 and 0 give FF and 00, and alpha is dropped.
        Assert.Equal("#7FFF00", UIKUtilities.RGB2HEX(new Color(0.5f, 1, 0, 0.3f)));
    }
}
