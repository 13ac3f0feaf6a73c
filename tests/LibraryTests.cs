/*
 * Exercises the general-purpose components one at a time, each on a fresh GameObject made by the
 * helpers here: fields are set, a number of frames run through the World base, and positions,
 * texts, colours or saved values are checked. Frame counts assume a 1/60 s step, as the frame-rate
 * test shows by reading 60.0 after 31 frames, so 6 frames are 0.1 s and 15 are 0.25 s. Notched
 * builds a concave Area for the border, crossing and inside tests, and StartIn starts a delayed
 * slide and an undelayed scale together, recording the order their Done events fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fenladex;
using fenladex.gui;
using fenladex.math;
using fenladex.util;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LibraryTests : World
{
  private enum Kind { A, B, C }

  /// <summary>
  /// A concrete subclass of the generic ObjectMap, so MakeMap can add it to a GameObject.
  /// </summary>
  private class Map : ObjectMap<Kind, Material>
  {
  }

  private class Prefs : PlayerPrefsWrapper
  {
    /// <summary>
    /// Calls Load from the subclass, so a fresh instance can read back what another one saved.
    /// </summary>
    public void Read()
    {
      Load();
    }
  }

  private static T Add<T>(params Type[] more) where T : Component
  {
    // The GameObject is named after T and gets the extra types ahead of T in its component list.
    return new GameObject(typeof(T).Name, more.Append(typeof(T)).ToArray()).GetComponent<T>();
  }

  private static void Near(Vector3 e, Vector3 a)
  {
    // Passes within 0.001 units and, on failure, prints both vectors.
    Assert.True(Vector3.Distance(e, a) < 1e-3f, e + " vs " + a);
  }

  /// <summary>
  /// In outline order; the edges are 4, 4, √13, √13 and 4 long, 12 + 2√13 ≈ 19.21 in all.
  /// </summary>
  private static readonly Vector2[] Corners = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(2, 1), new Vector2(0, 4) };

  private static Mesh Quad()
  {
    var uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
    // A 2 × 2 quad in the XZ plane centred on the origin: each vertex is (u × 2 - 1, 0, v × 2 -
    // 1), so uv (1, 1) sits at (1, 0, 1).
    return new Mesh { vertices = uv.Select(u => new Vector3(u.x * 2 - 1, 0, u.y * 2 - 1)).ToArray(), uv = uv };
  }

  private static T Woken<T>(Action<T> set) where T : Component
  {
    // The object starts inactive so set runs before activation; as in Unity, a component on an
    // inactive object is not woken until the object becomes active, so its start-up code sees the
    // values set.
    var go = new GameObject(typeof(T).Name);
    go.SetActive(false);
    T c = go.AddComponent<T>();
    set(c);
    go.SetActive(true);
    return c;
  }

  private static Map MakeMap(UnityEngine.Object fallback, params ObjectMapItem[] items)
  {
    return Woken<Map>(map =>
    {
      map.Default = fallback;
      map.Items = items.ToList();
    });
  }

  // Square 4x4 notched to (2,1), raised to y 5.
  private static Area Notched()
  {
    var area = Add<Area>();
    area.tag = "Zone";
    area.transform.position = new Vector3(0, 5, 0);
    foreach (var p in Corners.Select(c => new Vector3(c.x, 0, c.y)))
    {
      var corner = new GameObject("Corner").transform;
      // worldPositionStays is false, so the local position set next stays as given, relative to
      // the area at y 5.
      corner.SetParent(area.transform, false);
      corner.localPosition = p;
    }
    // One frame lets the Area read its corners.
    Frames(1);
    return area;
  }

  private readonly List<string> done = new List<string>();
  private SlideInOut slide;
  private ScaleInOut scale;
  private RectTransform rect;

  private void StartIn()
  {
    slide = Add<SlideInOut>(typeof(RectTransform));
    rect = slide.GetComponent<RectTransform>();
    // Target (100, 7); with From -300 the slide starts at x 100 - 300 = -200 and waits 0.1 s, 6
    // frames, while DelayOut 0.2 s, 12 frames, holds the way out.
    rect.anchoredPosition = new Vector2(100, 7);
    slide.From = -300;
    slide.Delay = 0.1f;
    slide.DelayOut = 0.2f;
    scale = Add<ScaleInOut>();
    scale.To = Vector3.one;
    // Done events append here, so tests can check which animation finished first.
    slide.Done += () => done.Add("slide");
    scale.Done += () => done.Add("scale");
    slide.StartAnim(Anim.InOut.In);
    scale.StartAnim(Anim.InOut.In);
  }

  [Fact]
  public void LocalizeTextShowsText()
  {
    Add<Localization>();
    var text = Add<LocalizeText>();
    text.Key = "PowerupKing_title";
    Frames(1);
    // The key's text is written to the Text, after which the component turns itself off.
    Assert.Equal("Power-up King", text.GetComponent<Text>().text);
    Assert.False(text.enabled);
  }

  [Fact]
  public void PrefsSavedAsJsonAndLoaded()
  {
    var prefs = Add<Prefs>();
    prefs.SetInt("n", 3);
    prefs.SetFloat("f", 1.5f);
    prefs.SetString("s", "x");
    prefs.Save();
    Engine.Reset();
    // The JSON under the key "JSON" outlives Engine.Reset, with keys in the order they were set.
    Assert.Equal("{\"n\":3,\"f\":1.5,\"s\":\"x\"}", PlayerPrefs.GetString("JSON"));
    prefs = Add<Prefs>();
    prefs.Read();
    Assert.Equal(3, prefs.GetInt("n"));
    Assert.Equal(1.5f, prefs.GetFloat("f"));
    Assert.Equal("x", prefs.GetString("s"));
  }

  [Fact]
  public void StopWatchCountsWhileNotPaused()
  {
    var watch = new GameObject("Watch", typeof(StopWatch)).GetComponent<StopWatch>();
    Frames(150);
    watch.Pause();
    Frames(60);
    // 150 frames are 2.5 s before the pause, and the 60 frames after it are not counted.
    Assert.Equal(2, watch.TimeSinceStart);
    // 125.7 s is 2 min 5 s; the fraction is dropped.
    Assert.Equal("02:05", StopWatch.FormatTime(125.7f));
  }

  [Fact]
  public void ObjectMapMapsEnumToObject()
  {
    var b = new Material();
    var map = MakeMap(null, new ObjectMapItem { EnumValue = 1, Object = b });
    Assert.Same(b, map.Get(1));
    // With no default, an unmapped value gives null.
    Assert.Null(map.Get(0));
  }

  [Fact]
  public void PoolHoldsPrefabCopies()
  {
    var parent = new GameObject("Pool").transform;
    var pool = new ObjectPool<GameObject>(2);
    // Two copies of the prefab are made under parent, and Next hands them out in turn.
    pool.FillWithPrefab(Engine.Prefab(new GameObject("Shot")), parent);
    GameObject a = pool.Next(), b = pool.Next();
    Assert.NotSame(a, b);
    Assert.Equal("Shot (Clone)", a.name);
    Assert.Same(parent, b.transform.parent);
  }

  [Fact]
  public void AreaOutlineFromChildren()
  {
    var area = Notched();
    // Verts are the corners' x and z relative to the area, so the y of 5 plays no part; afterwards
    // the corner at index 1 is inactive, and GetAreas finds the area by its tag.
    Assert.Equal(Corners, area.Verts);
    Assert.False(area.transform.GetChild(1).gameObject.activeSelf);
    Assert.Same(area, Area.GetAreas("Zone").Single());
  }

  [Fact]
  public void VolumeBoxFromScale()
  {
    var v = Add<Volume>();
    v.transform.position = new Vector3(10, 0, 0);
    v.transform.localScale = new Vector3(1, 2, 3);
    // The box spans position ± scale on each axis: x 10 ± 1, y ± 2, z ± 3.
    Assert.Equal(new Vector3(9, -2, -3), v.Min);
    Assert.Equal(new Vector3(11, 2, 3), v.Max);
    var points = Enumerable.Range(0, 50).Select(i => v.RandomPointInVolume()).ToList();
    Assert.All(points, p => Assert.True(p.x >= 9 && p.x <= 11 && Math.Abs(p.y) <= 2 && Math.Abs(p.z) <= 3));
    // All 50 points stay inside, and some reach beyond ±2 in z on each side, so the whole depth is
    // used.
    Assert.True(points.Min(p => p.z) < -2 && points.Max(p => p.z) > 2);
  }

  [Fact]
  public void AnchorPinsToViewEdge()
  {
    var cam = Add<Camera>();
    cam.tag = "MainCamera";
    cam.orthographic = true;
    var anchor = Add<SimpleAnchor>();
    anchor.transform.position = new Vector3(0, 0, 10);
    anchor.Horizontal = SimpleAnchor.Align.Max;
    anchor.Vertical = SimpleAnchor.Align.Min;
    anchor.Offset = new Vector3(-1, 1, 0);
    Frames(1);
    // The expected values fit a view half-height of 5 and a 16:9 aspect: the right edge 5 × 16/9 ≈
    // 8.89 less 1 is 7.89, the bottom edge -5 plus 1 is -4, and z is kept.
    Near(new Vector3(5 * 16 / 9f - 1, -4, 10), anchor.transform.position);
    // After placing itself once, the anchor turns itself off.
    Assert.False(anchor.enabled);
  }

  [Fact]
  public void RemoteLogPostsDeviceAndMessage()
  {
    var log = Add<RemoteLogging>();
    var www = log.LogRemotely("boom");
    string sent = "deviceModel=" + SystemInfo.deviceModel + "\ngraphicsMemorySize=" + SystemInfo.graphicsMemorySize + "\nmessage=boom\n";
    // The post body is key=value lines encoded as UTF-16, which Encoding.Unicode reads back.
    Assert.Equal(sent, System.Text.Encoding.Unicode.GetString(www.postData));
    log.maxNumOfLogs = 2;
    Assert.NotNull(log.LogRemotely("again"));
    // The first call counts toward maxNumOfLogs 2: the second still posts, the third returns null.
    Assert.Null(log.LogRemotely("too many"));
  }

  [Fact]
  public void FollowersTrackTarget()
  {
    var target = new GameObject("Target").transform;
    target.position = new Vector3(3, 0, 4);
    target.rotation = Quaternion.Euler(0, 90, 0);
    var f = Add<Follower>();
    f.target = target;
    f.followPosition = f.followRotation = true;
    f.positionOffset = Vector3.up;
    var p = Add<PositionFollower>();
    p.target = target;
    var s = Add<SimpleFollower>();
    s.target = target;
    s.moveSpeed = 6;
    var look = Add<LookAt>();
    look.Target = target;
    look.Reverse = true;
    Frames(1);
    // Follower adds the up offset and copies the 90° yaw, so its forward is +x.
    Near(new Vector3(3, 1, 4), f.transform.position);
    Near(Vector3.right, f.transform.forward);
    Near(target.position, p.transform.position);
    // SimpleFollower moves 0.1 of the way from the origin toward (3, 0, 4), which is moveSpeed 6
    // times a 1/60 s frame.
    Near(new Vector3(0.3f, 0, 0.4f), s.transform.position);
    // With Reverse it faces away: the direction to the target is (0.6, 0, 0.8), and the result is
    // its negative.
    Near(new Vector3(-0.6f, 0, -0.8f), look.transform.forward);
  }

  [Fact]
  public void ScalerScalesFadesAndRestarts()
  {
    var scaler = Add<Scaler>(typeof(MeshRenderer));
    // Renderer.material in this stub copies sharedMaterial through new Material(source), which
    // fails on null, so a material is set first.
    scaler.GetComponent<Renderer>().sharedMaterial = new Material();
    scaler.ScaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2));
    scaler.FadeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
    scaler.Duration = 0.5f;
    // 15 frames are 0.25 s, half the 0.5 s duration, so both curves are halfway: scale 1 and alpha
    // 0.5.
    Frames(15);
    Near(Vector3.one, scaler.transform.localScale);
    Assert.Equal(0.5f, scaler.GetComponent<Renderer>().material.color.a, 2);
    // 35 frames in all pass the duration: the scaler turns itself off at the curve's end value, 2.
    Frames(20);
    Assert.False(scaler.enabled);
    Near(Vector3.one * 2, scaler.transform.localScale);
    // Restart runs the curves again from the start, so 15 frames later the scale is back at 1.
    scaler.Restart();
    Frames(15);
    Near(Vector3.one, scaler.transform.localScale);
  }

  [Fact]
  public void SheetUVAndMaterialChanges()
  {
    var sheet = Add<SpriteSheetAnimation>();
    var uv = Add<UVModifier>();
    MeshFilter sheetF = sheet.GetComponent<MeshFilter>(), uvF = uv.GetComponent<MeshFilter>();
    sheetF.sharedMesh = uvF.sharedMesh = Quad();
    sheet.SheetWidth = sheet.SheetHeight = 2;
    sheet.NumFrames = 4;
    uv.Move = new Vector2(0.1f, 0);
    uv.Scale = new Vector2(2, 2);
    var scroll = Add<UVAnimator>(typeof(MeshRenderer));
    scroll.uvScrollVector = new Vector2(0.6f, 0);
    var mod = Add<MaterialModifier>();
    mod.TextureScale = new Vector2(3, 3);
    var queue = Add<SetRenderQueue>();
    Renderer modR = mod.GetComponent<Renderer>(), queueR = queue.GetComponent<Renderer>();
    // One Material is shared, but reading material on a renderer copies it for that renderer, so
    // changes made that way do not reach the others.
    modR.sharedMaterial = queueR.sharedMaterial = scroll.GetComponent<Renderer>().sharedMaterial = new Material();
    queue.Order = SetRenderQueue.RenderQueue.Middle;
    queue.OrderAdd = 5;
    Frames(1);
    // On the 2 × 2 sheet the first frame's uv[0] reads (0.5, 0.5); ten frames in, it reads (0.5,
    // 0).
    Near(new Vector2(0.5f, 0.5f), sheetF.mesh.uv[0]);
    // UVModifier adds Move, then scales: uv (1, 1) gives ((1 + 0.1) × 2, (1 + 0) × 2) = (2.2, 2).
    Near(new Vector2(2.2f, 2), uvF.mesh.uv[3]);
    Assert.Equal(new Vector2(3, 3), modR.material.mainTextureScale);
    // Middle plus OrderAdd 5 gives 1005, so Middle is 1000 here.
    Assert.Equal(1005, queueR.material.renderQueue);
    // MaterialModifier removes itself once it has applied the scale.
    Assert.Null(modR.GetComponent<MaterialModifier>());
    Frames(9);
    Near(new Vector2(0.5f, 0), sheetF.mesh.uv[0]);
    // Ten frames are 1/6 s, and 0.6 per second of scroll gives an offset of 0.1.
    Near(new Vector2(0.1f, 0), scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
  }

  [Fact]
  public void HUDShowsFrameRate()
  {
    var mesh = Add<HUDFPS>(typeof(TextMesh));
    mesh.FPSTextMesh = mesh.GetComponent<TextMesh>();
    var gui = Add<HUDFPS>(typeof(GUIText));
    gui.GuiTextfield = gui.GetComponent<GUIText>();
    Frames(31);
    // 31 frames of 1/60 s give 60.0 frames per second, shown with one decimal, and the GUIText is
    // green at this rate.
    Assert.Equal("60.0", mesh.FPSTextMesh.text);
    Assert.Equal("60.0", gui.GuiTextfield.text);
    Assert.Equal(Color.green, gui.GuiTextfield.material.color);

    var paused = Add<HUDFPS>(typeof(TextMesh));
    paused.FPSTextMesh = paused.GetComponent<TextMesh>();
    // With a 0.25 s interval, eight frames of 1/32 s fill exactly one interval.
    paused.UpdateInterval = 0.25f;
    Time.timeScale = 0;
    for (int i = 0; i < 8; i++)
      Engine.Frame(1 / 32f);
    // At time scale 0 the reading is 0.0; back at scale 1 it is 8 frames in 0.25 s, 32.0.
    Assert.Equal("0.0", paused.FPSTextMesh.text);
    Time.timeScale = 1;
    for (int i = 0; i < 8; i++)
      Engine.Frame(1 / 32f);
    Assert.Equal("32.0", paused.FPSTextMesh.text);
  }

  private static void Mouse(float x, float y, bool held)
  {
    // Sets the mouse position and button, then runs one frame.
    Input.SetMouse(new Vector3(x, y), held);
    Frames(1);
  }

  [Fact]
  public void JoystickFollowsTouchWithinRadius()
  {
    var cam = Add<Camera>();
    cam.orthographic = true;
    var pad = Add<BoxCollider>();
    pad.transform.position = new Vector3(0, 0, 10);
    pad.size = new Vector3(2, 2, 1);
    var stick = new GameObject("Stick");
    var joy = Add<TouchJoystick>();
    joy.transform.localPosition = new Vector3(0, 0, 20);
    joy.Stick = stick;
    joy.InputCollider = pad;
    joy.GuiCamera = cam;
    // A touch that begins at the right edge, off the 2 × 2 pad at screen centre, does not take the
    // stick, even after it moves onto the pad.
    Input.SetTouches(new Touch { position = new Vector2(1280, 360), phase = TouchPhase.Began });
    Frames(1);
    Input.SetTouches(new Touch { position = new Vector2(676, 396), phase = TouchPhase.Moved });
    Frames(1);
    Assert.Equal(Vector2.zero, joy.Position);
    Input.SetTouches();
    Mouse(640, 360, true);
    // A drag from the centre by 36 pixels each way gives (0.5, 0.5); the figures fit 72 pixels per
    // unit, so 0.5 units over a pad radius of 1.
    Mouse(676, 396, true);
    Near(new Vector2(0.5f, 0.5f), joy.Position);
    Mouse(1280, 360, true);
    // Dragging far right keeps the stick at radius 1 from the pad centre, on the pad's z of 10 and
    // not the joystick's 20.
    Near(new Vector3(1, 0, 10), stick.transform.position);
    Mouse(1280, 360, false);
    // Releasing resets Position and returns the stick to the pad centre.
    Assert.Equal(Vector2.zero, joy.Position);
    Near(pad.transform.position, stick.transform.position);
  }

  [Fact]
  public void TriggerLatchesOnEnter()
  {
    var trigger = Add<Trigger>(typeof(BoxCollider));
    trigger.GetComponent<BoxCollider>().isTrigger = true;
    var other = Add<BoxCollider>();
    other.transform.position = new Vector3(5, 0, 0);
    Frames(1);
    Assert.False(trigger.Triggered);
    // Moved to overlap the trigger's box; the next frame latches Triggered.
    other.transform.position = new Vector3(0.5f, 0, 0);
    Frames(1);
    Assert.True(trigger.Triggered);
  }

  [Fact]
  public void ClickOpensURL()
  {
    var link = Add<URLOnClick>();
    link.URL = "a";
    Frames(1);
    // Changed after the first frame, and the click opens "b", so the URL is read at click time.
    link.URL = "b";
    link.GetComponent<Button>().onClick.Invoke();
    Assert.Equal(1, Count("OpenURL b"));
  }

  [Fact]
  public void DelayedRemovalAndPlatformSwitch()
  {
    var lamp = Add<Light>();
    Add<DisableComponent>().ComponentToBeDisabled = lamp;
    var ps = Add<ParticleSystemStopper>().GetComponent<ParticleSystem>();
    ps.Play();
    Frames(20);
    // After 20 frames the light and the particles are still on; by 40 the light is destroyed, so
    // its reference tests false; by 70 the particles have stopped.
    Assert.True(lamp && ps.isPlaying);
    Frames(20);
    Assert.False(lamp);
    Assert.True(ps.isPlaying);
    Frames(30);
    Assert.False(ps.isPlaying);
    Application.platform = RuntimePlatform.Android;
    // On Android an object flagged DisableForAndroid is deactivated, while one flagged
    // DisableForIOS stays active; Woken sets each flag before start-up.
    Assert.False(Woken<DisableForPlatform>(d => d.DisableForAndroid = true).gameObject.activeSelf);
    Assert.True(Woken<DisableForPlatform>(d => d.DisableForIOS = true).gameObject.activeSelf);
  }

  [Fact]
  public void OneRootAndMainSystemsAcrossLevels()
  {
    Start("Menu");
    var root = GameObject.FindWithTag("GlobalGameObject");
    Application.LoadLevel("Game");
    Frames(2);
    // Loading Game keeps the menu's root object, the very same one, and no second MainSystems
    // clone appears.
    Assert.Same(root, GameObject.FindGameObjectsWithTag("GlobalGameObject").Single());
    Assert.Single(Program.Objects(), go => go.name == "MainSystems (Clone)");
  }

  [Fact]
  public void LightsFollowLightmapBelow()
  {
    var map = new Texture2D(2, 2);
    // Only pixel (1, 0) is grey; the probe at x 0.5, z -0.5 lies over quad uv (0.75, 0.25), which
    // falls in that pixel of the 2 × 2 map.
    map.SetPixel(1, 0, new Color(0.5f, 0.5f, 0.5f));
    LightmapSettings.lightmaps = new[] { new LightmapData { lightmapFar = map } };
    var ground = Add<MeshCollider>(typeof(MeshRenderer));
    ground.sharedMesh = Quad();
    ground.GetComponent<Renderer>().lightmapIndex = 0;
    var lamp = Add<Light>();
    lamp.intensity = 2;
    var probe = new GameObject("Probe").transform;
    probe.position = new Vector3(0.5f, 1, -0.5f);
    var approx = Add<LightmapLightApproximator>();
    approx.lights = new List<Light> { lamp };
    approx.rayCasterTransforms = new List<Transform> { probe };
    Frames(1);
    // This matches a target of 2 × 0.5 = 1 with the first frame moving a fifteenth of the way
    // there: 2 - 1/15 = 2 × (1 - 0.5/15).
    Assert.Equal(2 * (1 - 0.5f / 15), lamp.intensity, 3);
    Frames(120);
    // After 120 more frames it has settled on 1.
    Assert.Equal(1, lamp.intensity, 2);
  }

  [Fact]
  public void SlideAndScaleInAfterDelay()
  {
    StartIn();
    Frames(6);
    // At 6 frames, 0.1 s, the slide is still at its start while the undelayed scale has reached a
    // third.
    Assert.Equal(-200, rect.anchoredPosition.x);
    Near(Vector3.one / 3, scale.transform.localScale);
    Assert.Empty(done);
    Frames(19);
    Assert.Equal(new Vector2(100, 7), rect.anchoredPosition);
    Assert.Equal(Vector3.one, scale.transform.localScale);
    // After 25 frames both are at their targets; the scale, with no delay, finished first.
    Assert.Equal(new[] { "scale", "slide" }, done);
  }

  [Fact]
  public void MissingKeysShownAsKeyAndListed()
  {
    Add<Localization>();
    var text = Add<LocalizeText>();
    text.Key = "no_such_key";
    Frames(1);
    // A missing key shows as the key in brackets, with or without the second argument.
    Assert.Equal("[no_such_key]", text.GetComponent<Text>().text);
    Assert.Equal("[other_key]", Localization.Get("other_key", 1));
    Localization.Get("other_key");
    string[] lines = Localization.MissingText.Split('\n');
    // MissingText lists each missing key once, as a "key" : "key" line, though other_key was asked
    // for twice; found keys are not listed.
    Assert.Single(lines, "\"no_such_key\" : \"no_such_key\"");
    Assert.Single(lines, "\"other_key\" : \"other_key\"");
    Assert.DoesNotContain(lines, l => l.Contains("PowerupKing"));
  }

  [Fact]
  public void AreaBorderBoundsCrossingAndInside()
  {
    var area = Notched();
    // Four plus four plus two notch edges of √13 plus four: 12 + 2√13 ≈ 19.21.
    Assert.Equal(12 + 2 * Math.Sqrt(13), area.GetBorderLength3D(), 4);
    // A walk of 6 takes all 4 of the first edge and 2 up the second, so (4, 0, 2) raised to y 5.
    Near(new Vector3(4, 5, 2), area.GetBorderPos3D(6));
    // 20 is past the 19.21 border, so the result is zero and one error is logged.
    Assert.Equal(Vector3.zero, area.GetBorderPos3D(20));
    Assert.Equal(1, Count("Error: wayPosition"));
    Assert.Equal(new Rect(0, 0, 4, 4), area.GetBounds());
    // At y 3 the notch edges lie at x ≈ 0.67 and ≈ 3.33, so the segment from x 1 to 3 falls inside
    // the notch and crosses nothing.
    Assert.Equal(-1, area.LineVsBorder(new Vector2(1, 3), new Vector2(3, 3)));
    // The segment crosses only the closing edge from (0, 4) to (0, 0), at (0, 0.25); 4 is that
    // edge's place in outline order.
    Assert.Equal(4, area.LineVsBorder(new Vector2(3, 1), new Vector2(-1, 0)));
    // A segment lying along the first edge does not count as crossing it.
    Assert.Equal(-1, area.LineVsBorder(new Vector2(1, 0), new Vector2(3, 0)));
    Assert.True(area.IsPointInArea(new Vector2(1, 1)));
    // (2, 3) lies in the notch, so it is outside although it is within the bounds.
    Assert.False(area.IsPointInArea(new Vector2(2, 3)));
    Assert.False(area.IsPointInArea(new Vector2(9, 9)));
  }

  [Fact]
  public void NegativeTimeMapDefaultAndPoolWrap()
  {
    // A negative time is shown as "-".
    Assert.Equal("-", StopWatch.FormatTime(-0.5f));
    Material a = new Material(), fallback = new Material();
    var map = MakeMap(fallback, new ObjectMapItem { EnumValue = 0, Object = a }, new ObjectMapItem { EnumValue = 2 });
    Assert.Same(a, map.Get(0));
    // An item with no Object falls back to Default; with no Default it gives null.
    Assert.Same(fallback, map.Get(2));
    Assert.Null(MakeMap(null, new ObjectMapItem { EnumValue = 2 }).Get(2));
    var pool = new ObjectPool<GameObject>(2);
    pool.FillWithPrefab(new GameObject("Shot"), null);
    GameObject first = pool.Next();
    pool.Next();
    // The third Next wraps round to the first copy.
    Assert.Same(first, pool.Next());
    // Filling a pool of Transform with a GameObject prefab throws.
    Assert.Throws<Exception>(() => new ObjectPool<Transform>(1).FillWithPrefab(new GameObject("Shot"), null));
  }

  [Fact]
  public void OutAfterInReturnsToStartWithDone()
  {
    StartIn();
    Frames(30);
    // Out starts once In has finished, 30 frames in.
    slide.StartAnim(Anim.InOut.Out);
    scale.StartAnim(Anim.InOut.Out);
    Frames(12);
    // DelayOut holds the slide at 100 for 12 frames, 0.2 s.
    Assert.Equal(100, rect.anchoredPosition.x);
    Frames(20);
    Assert.Equal(-200, rect.anchoredPosition.x);
    Assert.Equal(Vector3.zero, scale.transform.localScale);
    // Both end back at their start, x -200 and scale zero, and Done fires again in the same order.
    Assert.Equal(new[] { "scale", "slide", "scale", "slide" }, done);
  }
}
