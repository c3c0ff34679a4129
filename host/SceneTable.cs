// The host (part 1): the scene table. Which scenes exist, the old names the code uses for them,
// the root components each scene is built from, where the side components sit, and which types
// are stand-ins (outside libraries) rather than the project's own classes. Tables only, no logic.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// One root object of a scene: its name and the project component it carries.
	/// </summary>
	public sealed class RootPart
	{
		/// <summary>Name of the object.</summary>
		public string obj;
		/// <summary>Name of the project class on it.</summary>
		public string type;
		/// <summary>A root object with a project component.</summary>
		public RootPart(string obj, string type) { this.obj = obj; this.type = type; }
	}

	/// <summary>
	/// A side component: the scenes it is placed in, the object it sits on, and the objects its own
	/// code finds by name (made as blank placeholders first).
	/// </summary>
	public sealed class SidePart
	{
		/// <summary>Project class name (or a stand-in the object carries in the scene).</summary>
		public string type;
		/// <summary>Scene names, or "Stage" for every stage scene.</summary>
		public string[] scenes;
		/// <summary>The object it sits on (made when the scene has none of that name).</summary>
		public string obj;
		/// <summary>Objects its code finds by name.</summary>
		public string[] finds;
		/// <summary>Only when Resources can load this asset (empty: always).</summary>
		public string needsAsset;
		/// <summary>A side component.</summary>
		public SidePart(string type, string[] scenes, string obj, string[] finds = null, string needsAsset = "")
		{
			this.type = type; this.scenes = scenes; this.obj = obj; this.finds = finds ?? new string[0]; this.needsAsset = needsAsset;
		}
	}

	/// <summary>
	/// The scene table and the type classification the builder uses.
	/// </summary>
	public static class SceneTable
	{
		/// <summary>Every scene the host can build.</summary>
		public static readonly string[] Scenes = new string[] { "Title", "Opening", "StageSelect" }
			.Concat(Enumerable.Range(0, 24).Select(i => "Stage" + i.ToString("00")))
			.Concat(new string[] { "Result", "BadEnding", "TrueEnding" }).ToArray();

		/// <summary>Old scene names (the old-template parts) and the scene that answers to each.
		/// "stNN" is handled by <see cref="Resolve"/>.</summary>
		static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
		{
			{ "Sys.Title", "Title" },
			{ "Sys.StageSelect", "StageSelect" },
			{ "HappyEnd", "TrueEnding" },
		};

		/// <summary>The table name for a scene name the code or the user gives, or null when there is none.</summary>
		public static string Resolve(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			foreach (string s in Scenes)
				if (string.Equals(s, name, StringComparison.OrdinalIgnoreCase)) return s;
			if (aliases.TryGetValue(name, out string alias)) return alias;
			// "st01" → "Stage01"
			if (name.Length == 4 && name.StartsWith("st") && char.IsDigit(name[2]) && char.IsDigit(name[3]))
				return Resolve("Stage" + name.Substring(2));
			return null;
		}

		/// <summary>True for Stage00 … Stage23.</summary>
		public static bool IsStage(string scene) { return scene.StartsWith("Stage") && scene != "StageSelect"; }

		/// <summary>The root objects of a scene and their project components (besides "Main Camera").</summary>
		public static RootPart[] Roots(string scene)
		{
			if (IsStage(scene))
				return new RootPart[] { new RootPart("Manager", "ManagerSt" + scene.Substring(5)), new RootPart("BtnManager", "BtnManager") };
			switch (scene)
			{
				case "Title": return new RootPart[] { new RootPart("TitleManager", "TitleManager") };
				case "Opening": return new RootPart[] { new RootPart("Manager", "Opening") };
				case "StageSelect": return new RootPart[] { new RootPart("SelectManager", "SelectManager") };
				case "Result": return new RootPart[] { new RootPart("ResultManager", "ResultManager") };
				case "BadEnding": return new RootPart[] { new RootPart("Manager", "BadEnding") };
				case "TrueEnding": return new RootPart[] { new RootPart("Manager", "TrueEnding") };
			}
			return new RootPart[0];
		}

		/// <summary>
		/// The parts kept across scenes (DontDestroyOnLoad): made in Title when no instance exists
		/// (and at boot, as if the player had passed the title).
		/// </summary>
		public static readonly RootPart[] Persistent = new RootPart[]
		{
			new RootPart("SoundManager", "SoundManager"),
			new RootPart("AdManager", "GameAd"),
		};

		/// <summary>
		/// Where the side components sit. "stNN" is a stage scene loaded by its old name ("st05"): the
		/// old-template parts parse that name. Not placed: FontPos (no code), Quest_Keyboard (no
		/// scene and no caller names it or its answers), Ad.Imobile.ImobileAdBanner (the ad manager
		/// makes it, as the ad framework does).
		/// </summary>
		public static readonly SidePart[] Sides = new SidePart[]
		{
			// the result and review panels
			new SidePart("Review", new[] { "Result" }, "Review_Obj"),
			new SidePart("TwitterBtn", new[] { "Result" }, "Result_Btn_Obj"),
			new SidePart("Review", new[] { "BadEnding", "TrueEnding" }, "Result_Review"),
			new SidePart("TwitterBtn", new[] { "BadEnding", "TrueEnding" }, "Result_Obj"),
			// the old ad and bar layouts: BarManager skips its tool-area message only in StageSelect
			new SidePart("BarManager", new[] { "StageSelect" }, "BarManager", new[] { "NendAdBanner", "AdWebViewIcon" }),
			new SidePart("MenuBtn", new[] { "StageSelect" }, "MenuBtn", new[] { "Master" }),
			new SidePart("MenuBarManager", new[] { "StageSelect" }, "MenuBarManager"),
			// the ad framework's views on the objects those bar managers message
			new SidePart("AdView", new[] { "StageSelect" }, "AdViewTop"),
			new SidePart("AdView", new[] { "StageSelect" }, "AdViewBottom"),
			new SidePart("AdIconView", new[] { "StageSelect" }, "AdWebViewIcon"),
			new SidePart("AdToolArea", new[] { "StageSelect" }, "Toolarea"),
			new SidePart("ToolBarManager", new[] { "Stage" }, "ToolBarManager", new[] { "FooterBannerBase", "HeaderBannerBase" }),
			new SidePart("UiToolBarManager", new[] { "Stage" }, "UiToolBarManager",
				new[] { "BottomToolbar", "BottomCursorbar", "TopToolbar", "FooterBannerBase", "BottomToolbarAnchor", "BottomCursorbarAnchor" }),
			// the touch effect, only where its prefab loads
			new SidePart("ParticleManager", new[] { "Stage" }, "ParticleManager", new[] { "ParticleCamera" }, "TouchEffect"),
			// the hint web view and hint text view, inside the hint panel
			new SidePart("HintWebView", new[] { "Stage" }, "UI_Hint_Obj/HintWebView", new[] { "UI Camera" }),
			new SidePart("UIHintView", new[] { "Stage" }, "UI_Hint_Obj/UIHintView"),
			// the old template's stage parts and the screenshot helper
			new SidePart("StageManager", new[] { "stNN" }, "StageManager"),
			new SidePart("Door", new[] { "stNN" }, "Door"),
			new SidePart("CapTest", new[] { "Title" }, "CapTest"),
		};

		/// <summary>Fixed objects some parts find, with their tag and the stand-in component on them.</summary>
		public static readonly Dictionary<string, (string tag, Type component)> Fixed = new Dictionary<string, (string, Type)>
		{
			{ "Main Camera", ("MainCamera", typeof(Camera)) },
			{ "UI Camera", ("UICamera", typeof(Camera)) },
		};

		/// <summary>
		/// Project classes that each field gets on an object of its own (named after the field), instead
		/// of sharing the scene's one instance: they sit on many objects of a scene.
		/// </summary>
		public static readonly HashSet<string> PerObject = new HashSet<string> { "SpriteController", "Swipe", "Scrub" };

		/// <summary>
		/// Owners whose fields name stage objects (tapped through the physics: tag "Touch" and a collider).
		/// Fields of every other owner, and every field outside the stage scenes, are UI parts (driven by "call").
		/// </summary>
		public static bool IsStageOwner(Type owner, string scene)
		{
			if (owner == null || !IsStage(scene)) return false;
			return owner.Name.StartsWith("ManagerSt") || stageOwners.Contains(owner.Name);
		}

		static readonly HashSet<string> stageOwners = new HashSet<string>
		{
			"StageCommons", "ZombieBattle", "Quest_ToggleObject", "Quest_Tenkey", "Quest_Keyboard",
			"SpriteController", "Swipe", "Scrub", "Door",
		};

		/// <summary>Namespaces of the stand-ins (outside libraries).</summary>
		static readonly string[] standInNamespaces = { "UnityEngine", "ActTransmission", "EscapeSystem", "AdSettings", "IMobile" };

		/// <summary>Stand-in types in the global namespace (NGUI, tk2d, audio, web view, ads and the small helpers).</summary>
		static readonly HashSet<string> standInNames = new HashSet<string>
		{
			"UIRect", "UIWidget", "UIBasicSprite", "UISprite", "UI2DSprite", "UILabel", "UIPanel", "UIScrollView",
			"UICenterOnChild", "UIScrollBar", "UIButton", "UIAnchor", "UISpriteData", "UIDragObject",
			"UITweener", "TweenAlpha", "TweenColor", "TweenPosition", "TweenScale",
			"tk2dSprite", "AudioController", "WebViewObject", "IMobileSdkAdsUnityPlugin",
			"AdManager", "AdType", "AdEscapeBaner", "ActPackage", "AdView", "AdIconView", "AdToolArea", "SceneMerge", "PublicMethod", "ServerExamination",
			"NGUIComponents",
		};

		/// <summary>Stand-in bases: a type deriving from one of these is a stand-in too (no project class does).</summary>
		static readonly string[] standInBases = { "UIRect", "UITweener", "WebViewObject" };

		/// <summary>True for a stand-in type (an outside library, including the engine), false for a project class.</summary>
		public static bool IsStandIn(Type t)
		{
			if (t == null) return false;
			if (t.IsGenericType) t = t.GetGenericTypeDefinition();
			Type top = t;
			while (top.DeclaringType != null) top = top.DeclaringType;
			string ns = top.Namespace ?? "";
			foreach (string s in standInNamespaces)
				if (ns == s || ns.StartsWith(s + ".")) return true;
			if (ns == "GameHost") return false;
			if (standInNames.Contains(top.Name)) return true;
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (standInBases.Contains(b.Name)) return true;
			// engine components that are not scripts (Collider, Renderer, Camera, …) live in UnityEngine anyway
			return false;
		}

		/// <summary>True for a project class (its source is in src/): in the game assembly and not a stand-in.</summary>
		public static bool IsProject(Type t)
		{
			return t != null && t.Assembly == typeof(SceneTable).Assembly && !IsStandIn(t) && (t.Namespace ?? "") != "GameHost" && t != typeof(Host);
		}

		/// <summary>The project class of that name (simple or full name), or null.</summary>
		public static Type ProjectType(string name)
		{
			if (typesByName == null)
			{
				typesByName = new Dictionary<string, Type>();
				foreach (Type t in typeof(SceneTable).Assembly.GetTypes())
				{
					if (t.IsNested || !IsProject(t)) continue;
					typesByName[t.FullName] = t;
					if (!typesByName.ContainsKey(t.Name)) typesByName[t.Name] = t;
				}
			}
			return typesByName.TryGetValue(name, out Type found) ? found : null;
		}
		static Dictionary<string, Type> typesByName;

		/// <summary>Any type of the game assembly by name (project or stand-in), or null.</summary>
		public static Type AnyType(string name)
		{
			Type p = ProjectType(name);
			if (p != null) return p;
			foreach (Type t in typeof(SceneTable).Assembly.GetTypes())
				if (t.Name == name || t.FullName == name) return t;
			return null;
		}
	}
}
