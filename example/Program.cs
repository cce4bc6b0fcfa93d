// The start: does Unity's part for the MelreRen scripts on the stand-in engine (stubs/). It registers the assets (a
// "Main" view prefab holding a UIButton, and the settings), boots the engine, which runs the project's startup hooks,
// shows the view, steps frames, taps the button; what the game logs is printed by the stand-in Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MelreRen;
using UnityEngine;
using UnityEngine.UI;

var data = Path.Combine(Path.GetTempPath(), "melreren-example");
Directory.CreateDirectory(data);

var prefab = new GameObject("MainView");
prefab.SetActive(false);
var view = prefab.AddComponent<UIView>();
SetSerialized(view, "m_name", "Main");
var play = new GameObject("PlayButton", typeof(RectTransform));
play.transform.SetParent(prefab.transform, false);
play.AddComponent<UIButton>();
var settings = ScriptableObject.CreateInstance<UIFrameworkSettings>();
SetSerialized(settings, "m_uiViewPrefabs", new List<UIView> { view });
StandInEngine.RegisterResource("UIFrameworkSettings", settings);
StandInEngine.Boot(data);

var main = UIViewManager.GetInstance().ShowView("Main");
var button = main.GetComponentInChildren<Button>();
button.onClick.AddListener(() => Debug.Log("Play tapped"));
StandInEngine.Step(3);
StandInEngine.Tap(button);
StandInEngine.StepSeconds(0.5f);
Console.WriteLine($"{Time.frameCount} frames, {Time.time:0.00} s; view \"Main\" visible: {main.IsVisible}");
StandInEngine.Quit();
return 0;

// Sets a field as a scene or asset saved in Unity's editor would.
static void SetSerialized(object target, string field, object value) =>
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
