using System;
using System.Linq;
using System.Reflection;
using MelreRen;
using MelreRen.CameraSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Skins equipped, saved, applied and given to bots (issue 16); themes, camera blends and 3D previews in UI (issue 17).
public class VisualTests
{
    public class TestTheme : Theme { public Color Tint; public float Gloss; public Material Sky; }

    private static void Set(object target, string field, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null) { info.SetValue(target, value); return; }
        }
        throw new MissingFieldException(field);
    }

    private static SkinItem Skin(string name) => Resources.Load<SkinItem>("Skins/" + name);

    // Skin assets as the project ships them: Basic is the default outfit.
    private static void Skins()
    {
        foreach (var name in new[] { "Basic", "Knight", "Pirate" })
        {
            var skin = ScriptableObject.CreateInstance<SkinItem>();
            skin.name = name;
            skin.Material = new Material(Shader.Find("Standard")) { name = name };
            skin.Prefab = new GameObject(name + "Hat");
            StandInEngine.RegisterResource("Skins/" + name, skin);
        }
        ScriptableObject.CreateInstance<SkinSettings>().DefaultSkins = new[] { Skin("Basic") };
    }

    // A character spawned after the scene loaded, with a material and a prefab applier.
    private static GameObject Character(bool player, Action<GameObject> more = null)
    {
        var go = new GameObject("Character");
        go.SetActive(false);
        Set(go.AddComponent<SkinProvider>(), "m_isPlayerSkin", player);
        more?.Invoke(go);
        Set(go.AddComponent<SkinMaterialApplier>(), "m_renderer", go.AddComponent<MeshRenderer>());
        var head = new GameObject("Head").transform;
        head.SetParent(go.transform);
        Set(go.AddComponent<SkinPrefabApplier>(), "m_prefabSpawnParent", head);
        go.SetActive(true);
        StandInEngine.Step();
        return go;
    }

    private static string Shown(GameObject character) =>
        character.GetComponent<MeshRenderer>().sharedMaterial.name + "/" + string.Join(",", character.transform.Find("Head").Cast<Transform>().Select(t => t.name));

    [Fact]
    public void PlayerOutfitEquippedThroughItsProviderReachesBothAppliers()
    {
        TestHost.Boot(Skins);
        var player = Character(true);
        Assert.Equal("Basic/BasicHat(Clone)", Shown(player));
        player.GetComponent<SkinProvider>().EquippedSkin.EquipSkin(SkinCategory.Outfit, Skin("Knight"));
        StandInEngine.Step();
        Assert.Equal("Knight/KnightHat(Clone)", Shown(player));
    }

    [Fact]
    public void EquippedOutfitIsSavedAtOnceAndBackOnTheNextStart()
    {
        TestHost.Boot(Skins);
        Character(true).GetComponent<SkinProvider>().EquippedSkin.EquipSkin(SkinCategory.Outfit, Skin("Pirate"));
        TestHost.Boot(Skins, TestHost.DataPath);
        Assert.Same(Skin("Pirate"), SkinManager.Instance.SkinSystemSaveData.PlayerSkins.GetCurrentSkin(SkinCategory.Outfit));
        Assert.Equal("Pirate/PirateHat(Clone)", Shown(Character(true)));
    }

    [Fact]
    public void BotWearsOneOfItsListedSkins()
    {
        TestHost.Boot(Skins);
        var listed = new[] { Skin("Knight"), Skin("Pirate") };
        var bot = Character(false, go => go.AddComponent<BotRandomSkin>().m_skinToUnlock = new[] { new BotRandomSkin.SkinList { Skins = listed } });
        var worn = bot.GetComponent<SkinProvider>().GetCurrentSkin(SkinCategory.Outfit);
        Assert.Contains(worn, listed);
        Assert.Equal($"{worn.name}/{worn.name}Hat(Clone)", Shown(bot));
        Assert.Same(Skin("Basic"), SkinManager.Instance.SkinSystemSaveData.PlayerSkins.GetCurrentSkin(SkinCategory.Outfit));
    }

    [Fact]
    public void SkinRulesEquippedCheckOwnInventoriesPreviewAndRemovedAppliers()
    {
        TestHost.Boot(Skins);
        var player = Character(true);
        var npc = Character(false);
        var skins = SkinManager.Instance.SkinSystemSaveData.PlayerSkins;
        Assert.True(skins.HasSkinEquipped(Skin("Basic")));
        npc.GetComponent<SkinProvider>().EquippedSkin.EquipSkin(SkinCategory.Outfit, Skin("Knight"));
        Assert.False(skins.HasSkinEquipped(Skin("Knight")));
        Assert.Equal("Basic/BasicHat(Clone)", Shown(player));

        Destroy<SkinPrefabApplier>(player);
        skins.EquipSkin(SkinCategory.Outfit, Skin("Pirate"));
        StandInEngine.Step();
        Assert.True(skins.HasSkinEquipped(Skin("Pirate")) && !skins.HasSkinEquipped(Skin("Basic")));
        Assert.Equal("Pirate/BasicHat(Clone)", Shown(player));

        Assert.Same(Skin("Pirate").Prefab, Skin("Pirate").GetPreviewObject());
        Skin("Pirate").Prefab = null;
        Assert.Same(Skin("Pirate").Material, Skin("Pirate").GetPreviewObject());
    }

    private static void Destroy<T>(GameObject go) where T : Component
    {
        UnityEngine.Object.Destroy(go.GetComponent<T>());
        StandInEngine.Step();
    }

    private static TestTheme Theme(Color tint, float gloss = 0f)
    {
        var theme = ScriptableObject.CreateInstance<TestTheme>();
        (theme.Tint, theme.Gloss, theme.Sky) = (tint, gloss, new Material(Shader.Find("Skybox")));
        return theme;
    }

    private static T Handler<T>(GameObject go, bool auto, params (string field, object value)[] fields) where T : ThemeHandler
    {
        go.SetActive(false);
        var handler = go.AddComponent<T>();
        Set(handler, "m_useCurrentTheme", auto);
        foreach (var (field, value) in fields) Set(handler, field, value);
        go.SetActive(true);
        return handler;
    }

    [Fact]
    public void NewThemeColoursTheGraphicsThatFollowIt()
    {
        TestHost.Boot();
        var image = new GameObject("Panel").AddComponent<Image>();
        Handler<UIGraphicColorThemeHandler>(image.gameObject, true, ("m_graphic", image), ("m_color", new ThemeProperty { FieldName = "Tint" }));
        ThemeManager.Instance.SetNewTheme(Theme(Color.red));
        Assert.Equal(Color.red, image.color);
    }

    [Fact]
    public void ThemeRulesManualHandlersTargetsAndDisabling()
    {
        TestHost.Boot();
        var auto = new GameObject("Auto", typeof(Image));
        var manual = new GameObject("Manual", typeof(Image));
        Handler<UIGraphicColorThemeHandler>(auto, true, ("m_graphic", auto.GetComponent<Image>()), ("m_color", new ThemeProperty { FieldName = "Tint" }));
        var own = Handler<UIGraphicColorThemeHandler>(manual, false, ("m_graphic", manual.GetComponent<Image>()), ("m_color", new ThemeProperty { FieldName = "Tint" }));
        var body = new GameObject("Body").AddComponent<MeshRenderer>();
        body.sharedMaterial = new Material(Shader.Find("Standard"));
        Handler<MaterialPropertyThemeHandler>(body.gameObject, true, ("m_renderer", body), ("m_propertyName", "_Gloss"), ("m_propertyValue", new ThemeProperty { FieldName = "Gloss" }));
        Handler<SkyBoxThemeHandler>(new GameObject("Sky"), true, ("m_material", new ThemeProperty { FieldName = "Sky" }));
        Handler<UniformPropertyThemeHandler>(new GameObject("Global"), true, ("m_propertyName", "_Tint"), ("m_propertyValue", new ThemeProperty { FieldName = "Tint" }));

        own.SetManualTheme(Theme(Color.green));
        var blue = Theme(Color.blue, 0.25f);
        ThemeManager.Instance.SetNewTheme(blue);
        Assert.Equal(Color.green, manual.GetComponent<Image>().color);
        Assert.Equal(Color.blue, auto.GetComponent<Image>().color);
        Assert.Equal(0.25f, body.sharedMaterial.GetFloat("_Gloss"));
        Assert.Same(blue.Sky, RenderSettings.skybox);
        Assert.Equal(Color.blue, Shader.GetGlobalColor("_Tint"));

        auto.SetActive(false);
        Assert.Equal(Color.white, auto.GetComponent<Image>().color);
    }

    private static CameraHandler Follower(float x, float y = 0f)
    {
        var go = new GameObject("Follow");
        go.transform.position = new Vector3(x, y, 0f);
        var follower = go.AddComponent<CameraFollower>();
        Set(follower, "m_smoothTime", 0.3f);
        return follower;
    }

    private static (YCameraManager, Transform) Rig(CameraHandler start)
    {
        var go = new GameObject("Rig");
        go.SetActive(false);
        var manager = go.AddComponent<YCameraManager>();
        Set(manager, "m_camera", go.AddComponent<Camera>());
        Set(manager, "m_startCameraHandler", start);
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
        var top = Follower(0f, 10f);
        var (manager, camera) = Rig(start);
        manager.SwitchToNewCamera(side, 0f);
        StandInEngine.Step();
        Assert.Equal(10f, camera.position.x, 3);

        manager.SwitchToNewCamera(start, 1f, EasingType.Linear);
        StandInEngine.StepSeconds(0.5f);
        var from = camera.position;
        manager.SwitchToNewCamera(top, 1f, EasingType.Linear);
        StandInEngine.Step();
        Assert.Equal(from.x, camera.position.x, 3);
        StandInEngine.StepSeconds(1.05f);
        Assert.Equal(10f, camera.position.y, 3);

        top.transform.position += new Vector3(0f, 0f, 4f);
        StandInEngine.Step();
        Assert.InRange(camera.position.z, 0.01f, 3.9f);
    }

    private static PreviewInfo Info()
    {
        var info = new PreviewInfo();
        ((ISerializationCallbackReceiver)info).OnAfterDeserialize();
        (info.m_textureSize, info.m_position, info.m_startRotation, info.m_lightIntensity) = (new Vector2Int(256, 128), new Vector3(0f, 1f, 5f), new Vector3(0f, 90f, 0f), 2f);
        return info;
    }

    private static UI3DImagePreviewObject Model(PreviewInfo info)
    {
        var model = new GameObject("Model").AddComponent<UI3DImagePreviewObject>();
        Set(model, "m_previewInfos", new StringPreviewInfoDictionary { ["shop"] = info });
        return model;
    }

    // A camera rig prefab in the UI3DManager, and a visible view holding a UI3DImage of the model.
    private static UI3DImage Preview(UI3DImagePreviewObject model, Vector2Int size = default)
    {
        var rig = new GameObject("Rig");
        rig.SetActive(false);
        var lens = new GameObject("Lens", typeof(Camera), typeof(Light));
        lens.transform.SetParent(rig.transform);
        Set(rig.AddComponent<UI3DCamera>(), "m_light", lens.GetComponent<Light>());
        var pool = new GameObject("UI3D");
        pool.SetActive(false);
        Set(pool.AddComponent<UI3DManager>(), "m_cameraPrefab", rig.GetComponent<UI3DCamera>());
        pool.SetActive(true);
        var view = new GameObject("View");
        view.SetActive(false);
        Set(view.AddComponent<UIView>(), "m_isNameless", true);
        var icon = new GameObject("Icon", typeof(RawImage));
        icon.transform.SetParent(view.transform);
        var image = icon.AddComponent<UI3DImage>();
        Set(image, "m_imagePreviewObject", model);
        Set(image, "m_previewInfoKey", "shop");
        Set(image, "m_overrideDynamicTextureSize", size);
        view.SetActive(true);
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
        Assert.Equal((256, 128), (texture.width, texture.height));
        var placed = image.InstancedObject.transform;
        Assert.Equal(0f, Vector3.Distance(UI3DCamera.OBJECT_WORLD_POSITION + info.m_position, placed.position), 3);
        Assert.Equal(90f, placed.eulerAngles.y, 2);
        Assert.Same(texture, placed.parent.GetComponentInChildren<Camera>().targetTexture);
        Assert.Equal(2f, placed.parent.GetComponentInChildren<Light>().intensity);
        Assert.Equal(UI3DCamera.VISIBLE_LAYER, placed.gameObject.layer);
    }

    [Fact]
    public void PreviewRulesSizeOverrideSwitchAndCleanUp()
    {
        TestHost.Boot();
        var info = Info();
        var kept = new PreviewInfo { m_textureSize = new Vector2Int(32, 32) };
        ((ISerializationCallbackReceiver)kept).OnBeforeSerialize();
        ((ISerializationCallbackReceiver)kept).OnAfterDeserialize();
        Assert.Equal((32, 0.7f), (kept.m_textureSize.x, info.m_lightColor.r));
        var image = Preview(Model(info), new Vector2Int(64, 64));
        Assert.Equal(64, image.InstancedRenderTexture.width);
        Assert.Equal(256, info.m_textureSize.x);

        var other = RenderTexture.GetTemporary(8, 8, 0, RenderTextureFormat.ARGB32);
        RenderTexture.active = other;
        var first = image.InstancedObject;
        image.ChangePreviewObject(Model(Info()), "shop");
        StandInEngine.Step();
        Assert.False(first);
        Assert.Equal(2, StandInEngine.LiveTemporaryRenderTextures.Count);
        Assert.Contains(image.InstancedRenderTexture, StandInEngine.LiveTemporaryRenderTextures);

        var camera = image.InstancedObject.GetComponentInParent<UI3DCamera>();
        UnityEngine.Object.Destroy(image.gameObject);
        StandInEngine.Step();
        Assert.Equal(new[] { other }, StandInEngine.LiveTemporaryRenderTextures);
        Assert.False(camera.gameObject.activeSelf);
        UI3DManager.Instance.CreateUI3DCamera(out var reused);
        Assert.Same(camera, reused);
    }
}
