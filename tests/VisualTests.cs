/*
 * Checks skins, themes, camera blends and 3D previews shown in UI. Skin assets are registered as
 * "Skins/<name>" resources before boot. Characters are assembled inactive and woken only after
 * their SkinProvider and appliers are wired. Shown then reads the rendered material name and the
 * hat instances back as one string. Theme tests give ThemeManager a TestTheme and read colours and
 * shader values back. Camera tests move a YCameraManager between CameraFollower handlers, and
 * preview tests build a UI3DManager camera pool plus a visible view holding a UI3DImage.
 */
using System;
using System.Linq;
using MelreRen;
using MelreRen.CameraSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Skins (issue 16); themes, camera blends and 3D previews in UI (issue 17).
public class VisualTests
{
    /// <summary>
    /// Its field names are what ThemeProperty.FieldName refers to, so "Tint" and "Gloss" must match
    /// them exactly.
    /// </summary>
    public class TestTheme : Theme { public Color Tint; public float Gloss; }

    // An object that wakes once its fields are set.
    private static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the registered asset; tests compare it by reference with Assert.Same against what
    /// the inventory reports.
    /// </summary>
    private static SkinItem Skin(string name) => Resources.Load<SkinItem>("Skins/" + name);
    private static SkinInventory PlayerSkins => SkinManager.Instance.SkinSystemSaveData.PlayerSkins;
    /// <summary>
    /// Equips an outfit through the character's own SkinProvider, so whether it reaches the player
    /// inventory depends on the provider's player flag.
    /// </summary>
    private static void Wear(GameObject character, string skin) => character.GetComponent<SkinProvider>().EquippedSkin.EquipSkin(SkinCategory.Outfit, Skin(skin));
    private static ThemeProperty Field(string name) => new ThemeProperty { FieldName = name };

    // Skin assets as the project ships them: Basic is the default outfit.
    private static void Skins()
    {
        // Each skin's material is named after the skin, and its prefab is named skin + "Hat". A
        // worn Knight therefore reads "Knight/KnightHat(Clone)" through Shown.
        foreach (var name in new[] { "Basic", "Knight", "Pirate" })
        {
            var skin = ScriptableObject.CreateInstance<SkinItem>();
            skin.name = name;
            skin.Material = new Material(Shader.Find("Standard")) { name = name };
            skin.Prefab = new GameObject(name + "Hat");
            StandInEngine.RegisterResource("Skins/" + name, skin);
        }
        // Basic is the only default outfit, which a fresh player wears before anything is
        // equipped.
        ScriptableObject.CreateInstance<SkinSettings>().DefaultSkins = new[] { Skin("Basic") };
    }

    // A character spawned after the scene loaded, with a material and a prefab applier.
    private static GameObject Character(bool player, Action<GameObject> more = null, bool step = true)
    {
        var go = Off("Character");
        // The player flag decides whether the provider uses the saved player inventory or an
        // inventory of its own.
        go.AddComponent<SkinProvider>().Set("m_isPlayerSkin", player);
        // Extra components are added here, while the object is still inactive and before the
        // appliers exist.
        more?.Invoke(go);
        go.AddComponent<SkinMaterialApplier>().Set("m_renderer", go.AddComponent<MeshRenderer>());
        var head = new GameObject("Head").transform;
        head.SetParent(go.transform);
        go.AddComponent<SkinPrefabApplier>().Set("m_prefabSpawnParent", head);
        go.SetActive(true);
        // The step lets start-up run. Callers inside Boot's buildScene pass false, because Boot
        // runs its own frame.
        if (step) StandInEngine.Step();
        return go;
    }

    /// <summary>
    /// Gives "material name/comma-joined child names under Head", for example
    /// "Basic/BasicHat(Clone)".
    /// </summary>
    private static string Shown(GameObject character) =>
        character.GetComponent<MeshRenderer>().sharedMaterial.name + "/" + string.Join(",", character.transform.Find("Head").Cast<Transform>().Select(t => t.name));

    [Fact]
    public void PlayerOutfitEquippedThroughItsProviderReachesBothAppliers()
    {
        TestHost.Boot(assets: Skins);
        var player = Character(true);
        Assert.Equal("Basic/BasicHat(Clone)", Shown(player));
        Wear(player, "Knight");
        StandInEngine.Step();
        Assert.Equal("Knight/KnightHat(Clone)", Shown(player));
    }

    [Fact]
    public void PlayerPlacedInTheFirstSceneWearsTheOutfitAtItsFirstFrame()
    {
        GameObject player = null;
        // The character is built inside the first scene. No errors may be logged, and the default
        // outfit must already show after Boot's single frame.
        TestHost.Boot(() => player = Character(true, step: false), assets: Skins);
        Assert.Equal(0, IngameLog.ErrorCount);
        Assert.Equal("Basic/BasicHat(Clone)", Shown(player));
        Wear(player, "Knight");
        // Knight was equipped before the restart, so the character built in the new first scene
        // must start wearing it.
        TestHost.Reboot(() => player = Character(true, step: false), Skins);
        Assert.Equal("Knight/KnightHat(Clone)", Shown(player));
    }

    [Fact]
    public void EquippedOutfitIsSavedAtOnceAndBackOnTheNextStart()
    {
        TestHost.Boot(assets: Skins);
        Wear(Character(true), "Pirate");
        // A fresh Boot on the same data folder must read Pirate back, with no quit in between, so
        // the equip has to be saved at once.
        TestHost.Boot(null, TestHost.DataPath, Skins);
        Assert.Same(Skin("Pirate"), PlayerSkins.GetCurrentSkin(SkinCategory.Outfit));
        Assert.Equal("Pirate/PirateHat(Clone)", Shown(Character(true)));
    }

    [Fact]
    public void BotWearsOneOfItsListedSkins()
    {
        TestHost.Boot(assets: Skins);
        var listed = new[] { Skin("Knight"), Skin("Pirate") };
        // The bot lists Knight and Pirate as its options, so whichever it wears must be one of
        // them, and it must show on the bot's own renderer and head.
        var bot = Character(false, go => go.AddComponent<BotRandomSkin>().m_skinToUnlock = new[] { new BotRandomSkin.SkinList { Skins = listed } });
        var worn = bot.GetComponent<SkinProvider>().GetCurrentSkin(SkinCategory.Outfit);
        Assert.Contains(worn, listed);
        Assert.Equal($"{worn.name}/{worn.name}Hat(Clone)", Shown(bot));
        // The bot's choice stays in its own inventory, so the player's outfit remains Basic.
        Assert.Same(Skin("Basic"), PlayerSkins.GetCurrentSkin(SkinCategory.Outfit));
    }

    [Fact]
    public void SkinRulesDefaultsOwnInventoriesRemovedAppliersAndPrefabOnlySkins()
    {
        TestHost.Boot(assets: Skins);
        var player = Character(true);
        Assert.True(PlayerSkins.HasSkinEquipped(Skin("Basic")));
        // A non-player character wearing Knight must leave the player inventory untouched.
        Wear(Character(false), "Knight");
        Assert.False(PlayerSkins.HasSkinEquipped(Skin("Knight")));

        // With the prefab applier gone and Pirate left without a material, equipping Pirate
        // updates the inventory but changes nothing shown, so Basic's material and hat stay.
        UnityEngine.Object.Destroy(player.GetComponent<SkinPrefabApplier>());
        Skin("Pirate").Material = null;
        StandInEngine.Step();
        Wear(player, "Pirate");
        StandInEngine.Step();
        Assert.True(PlayerSkins.HasSkinEquipped(Skin("Pirate")) && !PlayerSkins.HasSkinEquipped(Skin("Basic")));
        Assert.Equal("Basic/BasicHat(Clone)", Shown(player));
    }

    private static TestTheme Theme(Color tint, float gloss = 0f)
    {
        var theme = ScriptableObject.CreateInstance<TestTheme>();
        (theme.Tint, theme.Gloss) = (tint, gloss);
        return theme;
    }

    /// <summary>
    /// Adds the handler while the object is off, fills its fields, then switches it on. `auto` is
    /// written to m_useCurrentTheme.
    /// </summary>
    private static T Handler<T>(GameObject go, bool auto, params (string field, object value)[] fields) where T : ThemeHandler
    {
        go.SetActive(false);
        var handler = go.AddComponent<T>();
        handler.Set("m_useCurrentTheme", auto);
        foreach (var (field, value) in fields) handler.Set(field, value);
        go.SetActive(true);
        return handler;
    }

    /// <summary>
    /// Builds an Image whose colour comes from the theme's Tint field.
    /// </summary>
    private static Image Tinted(bool auto)
    {
        var image = new GameObject("Panel").AddComponent<Image>();
        Handler<UIGraphicColorThemeHandler>(image.gameObject, auto, ("m_graphic", image), ("m_color", Field("Tint")));
        return image;
    }

    [Fact]
    public void NewThemeColoursTheGraphicsThatFollowIt()
    {
        TestHost.Boot();
        var image = Tinted(true);
        ThemeManager.Instance.SetNewTheme(Theme(Color.red));
        Assert.Equal(Color.red, image.color);
    }

    [Fact]
    public void ThemeRulesManualHandlersTargetsAndDisabling()
    {
        TestHost.Boot();
        var auto = Tinted(true);
        var manual = Tinted(false);
        var body = new GameObject("Body").AddComponent<MeshRenderer>();
        body.sharedMaterial = new Material(Shader.Find("Standard"));
        // One handler writes Gloss into the renderer's material, and the other writes Tint as a
        // global shader colour.
        Handler<MaterialPropertyThemeHandler>(body.gameObject, true, ("m_renderer", body), ("m_propertyName", "_Gloss"), ("m_propertyValue", Field("Gloss")));
        Handler<UniformPropertyThemeHandler>(new GameObject("Global"), true, ("m_propertyName", "_Tint"), ("m_propertyValue", Field("Tint")));

        // The manual handler keeps its own green theme when the global theme turns blue, while
        // handlers following the current theme take blue and 0.25.
        manual.GetComponent<UIGraphicColorThemeHandler>().SetManualTheme(Theme(Color.green));
        ThemeManager.Instance.SetNewTheme(Theme(Color.blue, 0.25f));
        Assert.Equal(Color.green, manual.color);
        Assert.Equal(Color.blue, auto.color);
        Assert.Equal(0.25f, body.sharedMaterial.GetFloat("_Gloss"));
        Assert.Equal(Color.blue, Shader.GetGlobalColor("_Tint"));

        // Switching the followed graphic off must put its colour back to white.
        auto.gameObject.SetActive(false);
        Assert.Equal(Color.white, auto.color);
    }

    /// <summary>
    /// A follower at (x, 0, 0) with a 0.3 s smooth time, used both as a start handler and as a
    /// blend target.
    /// </summary>
    private static CameraHandler Follower(float x)
    {
        var go = new GameObject("Follow");
        go.transform.position = new Vector3(x, 0f, 0f);
        var follower = go.AddComponent<CameraFollower>();
        follower.Set("m_smoothTime", 0.3f);
        return follower;
    }

    /// <summary>
    /// Builds the camera rig inactive, so it wakes with its camera and start handler already set,
    /// then runs one frame.
    /// </summary>
    private static (YCameraManager, Transform) Rig(CameraHandler start)
    {
        var go = Off("Rig");
        var manager = go.AddComponent<YCameraManager>();
        manager.Set("m_camera", go.AddComponent<Camera>());
        manager.Set("m_startCameraHandler", start);
        go.SetActive(true);
        StandInEngine.Step();
        return (manager, go.transform);
    }

    [Fact]
    public void CameraBlendsToTheNewHandlerOverTheDuration()
    {
        TestHost.Boot();
        var target = Follower(10f);
        var (manager, camera) = Rig(Follower(0f));
        // A linear 1 s blend from x = 0 to x = 10 is near 5 at 0.5 s; the range allows for frame
        // timing. By 1.05 s it must rest on 10.
        manager.SwitchToNewCamera(target, 1f, EasingType.Linear);
        StandInEngine.StepSeconds(0.5f);
        Assert.InRange(camera.position.x, 4.8f, 5.1f);
        StandInEngine.StepSeconds(0.55f);
        Assert.Equal(10f, camera.position.x, 3);
    }

    [Fact]
    public void CameraRulesCutInterruptAndFollowingAfterABlend()
    {
        TestHost.Boot();
        var start = Follower(0f);
        var side = Follower(10f);
        var back = Follower(-10f);
        var (manager, camera) = Rig(start);
        // A duration of 0 cuts straight to the new handler within one frame.
        manager.SwitchToNewCamera(side, 0f);
        StandInEngine.Step();
        Assert.Equal(10f, camera.position.x, 3);

        manager.SwitchToNewCamera(start, 1f, EasingType.Linear);
        StandInEngine.StepSeconds(0.5f);
        // Halfway through the blend back to start, a new blend is begun. On the next frame the
        // camera must still be where it was, because the blend starts from the current position
        // and does not jump.
        var from = camera.position;
        manager.SwitchToNewCamera(back, 1f, EasingType.Linear);
        StandInEngine.Step();
        Assert.Equal(from.x, camera.position.x, 3);
        StandInEngine.StepSeconds(1.05f);
        Assert.Equal(-10f, camera.position.x, 3);

        // Once the blend is done, the camera follows the handler with smoothing. After one frame,
        // z has moved toward 4 but has not reached it.
        back.transform.position += new Vector3(0f, 0f, 4f);
        StandInEngine.Step();
        Assert.InRange(camera.position.z, 0.01f, 3.9f);
    }

    private static PreviewInfo Info()
    {
        var info = new PreviewInfo();
        ((ISerializationCallbackReceiver)info).OnAfterDeserialize();
        (info.m_textureSize, info.m_position, info.m_startRotation, info.m_lightIntensity, info.m_backgroundColor) = (new Vector2Int(256, 128), new Vector3(0f, 1f, 5f), new Vector3(0f, 90f, 0f), 2f, Color.red);
        return info;
    }

    private static UI3DImagePreviewObject Model(PreviewInfo info)
    {
        var model = new GameObject("Model").AddComponent<UI3DImagePreviewObject>();
        // The model offers this info under the key "shop", which Preview's UI3DImage asks for.
        model.Set("m_previewInfos", new StringPreviewInfoDictionary { ["shop"] = info });
        return model;
    }

    // A camera rig prefab in the UI3DManager, and a visible view holding a UI3DImage of the model.
    private static UI3DImage Preview(UI3DImagePreviewObject model, Vector2Int size = default)
    {
        // The rig prefab is kept inactive and holds a camera and a light. The UI3DManager gets it
        // as the prefab for the cameras it hands out.
        var rig = Off("Rig");
        var lens = new GameObject("Lens", typeof(Camera), typeof(Light));
        lens.transform.SetParent(rig.transform);
        rig.AddComponent<UI3DCamera>().Set("m_light", lens.GetComponent<Light>());
        var pool = Off("UI3D");
        pool.AddComponent<UI3DManager>().Set("m_cameraPrefab", rig.GetComponent<UI3DCamera>());
        pool.SetActive(true);
        var view = Off("View");
        view.AddComponent<UIView>().Set("m_isNameless", true);
        var icon = new GameObject("Icon", typeof(RawImage));
        icon.transform.SetParent(view.transform);
        var image = icon.AddComponent<UI3DImage>();
        image.Set("m_imagePreviewObject", model);
        image.Set("m_previewInfoKey", "shop");
        // A default (0, 0) size means no override, so the first test gets the info's 256 by 128.
        image.Set("m_overrideDynamicTextureSize", size);
        view.SetActive(true);
        // Three frames let the view, the image and the camera pool all finish setting up before
        // the preview is read.
        StandInEngine.Step(3);
        return image;
    }

    [Fact]
    public void PreviewRendersTheModelIntoATextureOfItsInfo()
    {
        TestHost.Boot();
        var info = Info();
        var image = Preview(Model(info));
        var texture = (RenderTexture)image.RawImage.texture;
        // The texture matches the info's size. The model sits at OBJECT_WORLD_POSITION plus the
        // info's offset, turned 90° about y, and the rig's camera renders into that texture on the
        // red background.
        Assert.Equal((256, 128), (texture.width, texture.height));
        var placed = image.InstancedObject.transform;
        Assert.Equal(0f, Vector3.Distance(UI3DCamera.OBJECT_WORLD_POSITION + info.m_position, placed.position), 3);
        Assert.Equal(90f, placed.eulerAngles.y, 2);
        var camera = placed.parent.GetComponentInChildren<Camera>();
        Assert.Equal((texture, Color.red), (camera.targetTexture, camera.backgroundColor));
        var light = placed.parent.GetComponentInChildren<Light>();
        Assert.Equal((2f, 0.7f), (light.intensity, light.color.r));
        Assert.Equal(UI3DCamera.VISIBLE_LAYER, placed.gameObject.layer);
    }

    [Fact]
    public void PreviewRulesSizeOverrideSwitchAndCleanUp()
    {
        TestHost.Boot();
        var info = Info();
        var image = Preview(Model(info), new Vector2Int(64, 64));
        // The 64 by 64 override sets the texture size, but the info's own 256 stays untouched.
        Assert.Equal(64, image.InstancedRenderTexture.width);
        Assert.Equal(256, info.m_textureSize.x);

        // A temporary texture that the preview does not own is made active, to check that
        // switching and cleanup release only the preview's own texture.
        var other = RenderTexture.GetTemporary(8, 8, 0, RenderTextureFormat.ARGB32);
        RenderTexture.active = other;
        var first = image.InstancedObject;
        image.ChangePreviewObject(Model(Info()), "shop");
        StandInEngine.Step();
        // After a frame, the old model must be destroyed, and only the foreign texture and the
        // current preview texture may still be live.
        Assert.False(first);
        Assert.Equal(new[] { other, image.InstancedRenderTexture }.ToHashSet(), StandInEngine.LiveTemporaryRenderTextures.ToHashSet());

        var camera = image.InstancedObject.GetComponentInParent<UI3DCamera>();
        // Destroying the image must release its texture and switch off its camera; the next camera
        // request must reuse that same pooled camera.
        UnityEngine.Object.Destroy(image.gameObject);
        StandInEngine.Step();
        Assert.Equal(new[] { other }, StandInEngine.LiveTemporaryRenderTextures);
        Assert.False(camera.gameObject.activeSelf);
        UI3DManager.Instance.CreateUI3DCamera(out var reused);
        Assert.Same(camera, reused);
    }
}
