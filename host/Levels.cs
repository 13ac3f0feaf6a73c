/*
 * Registers the menu and game builders with Engine, then creates each level's objects when a load
 * runs its builder. Each builder first makes the Global root, then scene roots, children and
 * prefabs through the Root, Child and Prefab helpers, and assigns the created objects and
 * components to the scripts' fields. Prefab marks a new root so it stays out of the scene and is
 * kept over level loads. Child gives a new object a RectTransform whenever its parent has one. The
 * two layer numbers are used both on the prefabs and in the Jumper's hit masks, so the masks
 * select exactly those prefabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Achievements;
using fenladex.gui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two levels the scripts name, "Menu" (0) and "Game" (1), with just the objects, tags,
/// layers and fields the scripts look up or are wired to. Art is a blank placeholder.
/// </summary>
public static class Levels
{
  /// <summary>
  /// Each is used twice: as a prefab's layer and, shifted, as a Jumper mask bit; e.g. 1 &lt;&lt; 8
  /// is 256, a mask that selects only layer 8.
  /// </summary>
  public const int WallLayer = 8;
  public const int PowerUpLayer = 9;

  public static void Add()
  {
    // The order of these calls sets the level indexes: Menu becomes 0 and Game 1, which is what
    // LoadLevel by index relies on.
    Engine.AddLevel("Menu", BuildMenu);
    Engine.AddLevel("Game", BuildGame);
  }

  private static void BuildMenu()
  {
    MainInit();
    // MenuFx is added after the root exists, so its fields can be set on the component that
    // AddComponent returns.
    var menuFx = Root("Main Camera", "MainCamera", typeof(Camera)).AddComponent<MenuFx>();
    menuFx.ColorMap = new Texture2D(256, 256);
    menuFx.BackgroundMaterial = new Material();

    // The Canvas root is made with a RectTransform, so every Child created under it, and under its
    // children, gets one too.
    GameObject canvas = Root("Canvas", "Canvas", typeof(RectTransform));
    var menu = canvas.AddComponent<Menu>();
    menu.PlayBtn = MenuButton(canvas, "Play");
    menu.AchievementsBtn = MenuButton(canvas, "Achievements");
    menu.MoreGamesBtn = MenuButton(canvas, "MoreGames");
    menu.AboutBtn = MenuButton(canvas, "About");
    menu.GameCenterBtn = MenuButton(canvas, "GameCenter");
    menu.QuitBtn = MenuButton(canvas, "Quit");
    menu.BackBtn = MenuButton(canvas, "Back");
    // The title's SlideInOut keeps From at 0, so its in and out positions are the same x.
    GameObject title = Child(canvas, "Title", typeof(Text), typeof(SlideInOut));
    title.GetComponent<Text>().text = "Menu";
    menu.HideObjects = new List<GameObject> { title };
    Child(canvas, "Version", typeof(BuildVersionLabel));
    SoundButton(canvas, AudioButton.AudioGroup.Music);
    SoundButton(canvas, AudioButton.AudioGroup.Sfx);

    // The panel is a prefab, so it is not in the scene until a script clones it.
    menu.AboutPanel = Prefab("AboutPanel", typeof(RectTransform), typeof(SlideInOut));
    Child(menu.AboutPanel, "Text", typeof(LocalizeText)).GetComponent<LocalizeText>().Key = "about";

    menu.AchievementsPanel = Prefab("AchievementsPanel", typeof(RectTransform), typeof(AchievementsPanel));
    var panel = menu.AchievementsPanel.GetComponent<AchievementsPanel>();
    // The cast holds because the panel root has a RectTransform, which makes Child give Entries
    // one as well.
    panel.EntriesContainer = (RectTransform) Child(menu.AchievementsPanel, "Entries").transform;
    panel.EntryPrefab = Prefab("Entry", typeof(RectTransform), typeof(SlideInOut));
    // The entry's children are named Title, Description and Progress, plus bg below, so that
    // lookups by name on each cloned entry find them.
    foreach (string text in new[] { "Title", "Description", "Progress" })
      Child(panel.EntryPrefab, text, typeof(Text));
    Child(panel.EntryPrefab, "bg", typeof(Image));
  }

  private static void BuildGame()
  {
    MainInit();
    Root("Main Camera", "MainCamera", typeof(Camera), typeof(CameraShake));

    // Jumper is not in this type list, yet the lines below fetch it from the same object and use
    // it.
    GameObject playerObject = Root("Player", "Player", typeof(Player));
    var player = playerObject.GetComponent<Player>();
    player.TailParticles = Child(playerObject, "Tail", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    var jumper = playerObject.GetComponent<Jumper>();
    jumper.HitMask = 1 << WallLayer;
    jumper.HitMaskPowerup = 1 << PowerUpLayer;
    // All four curves share one constant curve; see Flat.
    jumper.StretchLength = jumper.StretchWidth = jumper.SquashLength = jumper.SquashWidth = Flat();
    jumper.Sparks = Child(playerObject, "Sparks", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    jumper.FrictionGlow = Child(playerObject, "FrictionGlow").transform;

    // One Material instance goes both to the wall prefab and, further down, to
    // ColorManager.WallMaterial, so both refer to the same material.
    var wallMaterial = new Material { name = "Wall" };
    var wallManager = Root("WallManager", "Untagged", typeof(WallManager)).GetComponent<WallManager>();
    GameObject wall = Prefab("Wall", typeof(MeshRenderer), typeof(Wall), typeof(Traveller));
    wall.layer = WallLayer;
    // The mesh has only corner vertices and no triangles; see Cube.
    wall.GetComponent<MeshFilter>().sharedMesh = Cube();
    wall.GetComponent<MeshRenderer>().sharedMaterial = wallMaterial;
    wallManager.WallPrefabs = new List<GameObject> { wall };
    // The power-up has a BoxCollider and its own layer, so it falls under HitMaskPowerup and not
    // under HitMask.
    GameObject powerUp = Prefab("PowerUp", typeof(BoxCollider), typeof(PowerUp), typeof(Traveller));
    powerUp.layer = PowerUpLayer;
    wallManager.PowerUpPrefabs = new List<GameObject> { powerUp };

    Root("Game", "Untagged", typeof(Game));
    var fx = Root("FxManager", "Untagged", typeof(FxManager)).GetComponent<FxManager>();
    fx.ImpactFXPrefab = Prefab("ImpactFX", typeof(MeshRenderer), typeof(Scaler));
    fx.ImpactFXPrefab.GetComponent<MeshRenderer>().sharedMaterial = new Material();
    var scaler = fx.ImpactFXPrefab.GetComponent<Scaler>();
    scaler.ScaleCurve = scaler.FadeCurve = Flat();
    var colors = Root("ColorManager", "Untagged", typeof(ColorManager)).GetComponent<ColorManager>();
    colors.ColorMap = new Texture2D(256, 256);
    colors.BackgroundMaterial = new Material();
    colors.WallMaterial = wallMaterial;
    var markers = Root("MarkerInstationator", "Untagged", typeof(MarkerInstationator)).GetComponent<MarkerInstationator>();
    markers.MarkerPrefab = Prefab("Marker", typeof(Traveller));
    Child(markers.MarkerPrefab, "Label", typeof(TextMesh));
    Root("SpaceParticles", "Untagged", typeof(SpaceParticles));

    GameObject canvas = Root("Canvas", "Canvas", typeof(RectTransform));
    var hud = canvas.AddComponent<HUD>();
    hud.DistanceText = Child(canvas, "Distance", typeof(Text)).GetComponent<Text>();
    hud.DistanceRecordText = Child(canvas, "Record", typeof(Text)).GetComponent<Text>();
    // The restart panel is a prefab whose Restart and Menu children are wired to its fields; the
    // Leaderboard child is given GameCenterBtn but is assigned to no field.
    hud.RestartPanelPrefab = Prefab("RestartPanel", typeof(RectTransform), typeof(RestartPanel));
    var restart = hud.RestartPanelPrefab.GetComponent<RestartPanel>();
    restart.RestartButton = Child(hud.RestartPanelPrefab, "Restart", typeof(Button)).GetComponent<Button>();
    restart.MenuButton = Child(hud.RestartPanelPrefab, "Menu", typeof(Button)).GetComponent<Button>();
    Child(hud.RestartPanelPrefab, "Leaderboard", typeof(Button), typeof(GameCenterBtn));
    Child(canvas, "Border", typeof(BorderControl));
  }

  /// <summary>
  /// The root both levels start with; its MainInit makes the persistent MainSystems once.
  /// </summary>
  private static void MainInit()
  {
    // Both builders call this first, so every level load makes a new Global root, together with a
    // new MainSystems prefab for its MainInit.
    Root("Global", "GlobalGameObject", typeof(MainInit)).GetComponent<MainInit>().MainSystems = MainSystems();
  }

  private static GameObject MainSystems()
  {
    // The system components are listed up front, so the GameObject constructor adds them all
    // before the object is marked as a prefab.
    GameObject systems = Engine.Prefab(new GameObject("MainSystems", typeof(Startup), typeof(UnityAdsInit), typeof(Persistent),
      typeof(Localization), typeof(IAdsManager), typeof(GoogleAnalytics), typeof(AudioPlayer), typeof(AchievementsManager)));
    // Produces one SfxData per AudioPlayer.ID value, each with an empty clip named after its id.
    // For example, the Achievement id gets a clip named Achievement, and that name is what Program
    // prints when that clip is played as a one-shot.
    systems.GetComponent<AudioPlayer>().SfxDatas = Enum.GetValues(typeof(AudioPlayer.ID)).Cast<AudioPlayer.ID>()
      .Select(id => new AudioPlayer.SfxData { Id = id, Clip = new AudioClip { name = id.ToString() } }).ToList();

    var music = Child(systems, "MusicPlayer", typeof(MusicPlayer));
    // The AudioSource, which is fetched but not listed, gets the same clip as MenuMusic, so
    // Program.Screen reports it as MenuMusic: playing or stopped.
    music.GetComponent<AudioSource>().clip = music.GetComponent<MusicPlayer>().MenuMusic = new AudioClip { name = "MenuMusic" };

    var achievements = systems.GetComponent<AchievementsManager>();
    // Creates one entry per AchievementData.ID. Only PowerupStreak and PowerupStreak2 are marked
    // repeatable.
    achievements.AchievementConf = Enum.GetValues(typeof(AchievementData.ID)).Cast<AchievementData.ID>()
      .Select(id => new AchievementData { Id = id, Repeatable = id == AchievementData.ID.PowerupStreak || id == AchievementData.ID.PowerupStreak2 }).ToList();
    // The Achieved prefab plays the Achievement sound through PlayAudio, and its AchiName child
    // holds the text.
    achievements.AchievedPrefab = Prefab("Achieved", typeof(RectTransform), typeof(PlayAudio));
    achievements.AchievedPrefab.GetComponent<PlayAudio>().Id = AudioPlayer.ID.Achievement;
    Child(achievements.AchievedPrefab, "AchiName", typeof(Text));
    return systems;
  }

  private static Button MenuButton(GameObject canvas, string name)
  {
    GameObject go = Child(canvas, name, typeof(Button), typeof(SlideInOut), typeof(ButtonTapAudio));
    // A From of -500 puts the out position 500 units left of the button's first x. Program.Screen
    // calls a button slid out whenever its x is not 0.
    go.GetComponent<SlideInOut>().From = -500;
    return go.GetComponent<Button>();
  }

  private static void SoundButton(GameObject canvas, AudioButton.AudioGroup type)
  {
    // The object is named after the group, e.g. Music, and gets an Icon child whose sprite is
    // named MusicOn, with MusicOff kept as the off sprite; Program.Screen prints the Icon's sprite
    // name.
    var button = Child(canvas, type.ToString(), typeof(AudioButton)).GetComponent<AudioButton>();
    button.Type = type;
    button.Icon = Child(button.gameObject, "Icon", typeof(Image)).GetComponent<Image>();
    button.Icon.sprite = new Sprite { name = type + "On" };
    button.OffStateSprite = new Sprite { name = type + "Off" };
  }

  /// <summary>
  /// The tag is set after construction. The object stays a scene root unless it is passed to
  /// Prefab.
  /// </summary>
  private static GameObject Root(string name, string tag, params Type[] components)
  {
    var go = new GameObject(name, components);
    go.tag = tag;
    return go;
  }

  private static GameObject Prefab(string name, params Type[] components)
  {
    // Creates the object and its components first, then marks it as a prefab, so it is never
    // counted as part of the scene.
    return Engine.Prefab(new GameObject(name, components));
  }

  /// <summary>
  /// Children of a UI object are UI objects too.
  /// </summary>
  private static GameObject Child(GameObject parent, string name, params Type[] components)
  {
    // A RectTransform is put before the requested types only when the parent's transform is one,
    // so children of plain objects keep an ordinary Transform.
    var ui = parent.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
    var go = new GameObject(name, ui.Concat(components).ToArray());
    // Passing false keeps the child's local position, rotation and scale as they were created,
    // instead of adjusting them for the parent.
    go.transform.SetParent(parent.transform, false);
    return go;
  }

  private static AnimationCurve Flat()
  {
    // Both keys have the value 1, so evaluating the curve anywhere from 0 to 1 gives 1.
    return new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
  }

  /// <summary>
  /// A unit cube's corners.
  /// </summary>
  private static Mesh Cube()
  {
    // Bits 0, 1 and 2 of i choose x, y and z. For example, i = 5 (binary 101) gives (0.5, -0.5,
    // 0.5), so the eight values of i cover every corner exactly once.
    var vertices = new Vector3[8];
    for (int i = 0; i < 8; i++)
      vertices[i] = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
    // Only vertices are set on the mesh, with no triangles.
    return new Mesh { name = "Cube", vertices = vertices };
  }
}
