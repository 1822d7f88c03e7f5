using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the Unity editor did when it laid out a scene or a prefab: objects, components and the
/// references between them. Widget fields left empty are filled blank by the engine stand-in.
/// </summary>
public static class SceneParts
{
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent, false);
		}
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	// An NGUI button carries its background sprite.
	public static UIButton Button(string name, Transform parent)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.gameObject.AddComponent<UISprite>();
		return button;
	}

	public static GameObject Prefab(string name)
	{
		return Engine.CreatePrefab(name);
	}

	public static T Prefab<T>(string name) where T : Component
	{
		return Engine.CreatePrefab(name).AddComponent<T>();
	}

	/// <summary>
	/// A ViewLabels layout: objs, labels, sprites, buttons and textures as blank children named
	/// after the layout's own names (a button's name is what the `tap` command takes).
	/// </summary>
	public static ViewLabels View(string name, Transform parent, string[] labels = null, string[] buttons = null, string[] sprites = null, string[] objs = null, int textures = 0)
	{
		ViewLabels view = Add<ViewLabels>(name, parent);
		view.labels = Children<UILabel>(view, labels);
		view.buttons = new UIButton[buttons == null ? 0 : buttons.Length];
		for (int i = 0; i < view.buttons.Length; i++) {
			view.buttons[i] = Button(buttons[i], view.transform);
		}
		view.sprites = Children<UISprite>(view, sprites);
		view.Textures = Children<UITexture>(view, textures > 0 ? new string[textures] : null);
		view.objs = new GameObject[objs == null ? 0 : objs.Length];
		for (int i = 0; i < view.objs.Length; i++) {
			view.objs[i] = Obj(objs[i], view.transform);
		}
		return view;
	}

	private static T[] Children<T>(Component owner, string[] names) where T : Component
	{
		T[] list = new T[names == null ? 0 : names.Length];
		for (int i = 0; i < list.Length; i++) {
			list[i] = Add<T>(names[i] ?? typeof(T).Name + i, owner.transform);
		}
		return list;
	}

	/// <summary>
	/// Gives each empty serialized field of one of the game's own component types a child holding
	/// that component (a ViewLabels gets a layout with a few of each widget), then does the same
	/// inside it. Fields that must point elsewhere are set before this runs.
	/// </summary>
	public static void Wire(Component owner, int depth = 0)
	{
		for (Type t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !ReferenceEquals(f.GetValue(owner), null)) {
					continue;
				}
				if (f.FieldType == typeof(UIButton)) {
					f.SetValue(owner, Button(f.Name, owner.transform));
				}
				if (!typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) || f.FieldType.Assembly != typeof(SceneParts).Assembly) {
					continue;
				}
				Component part = f.FieldType == typeof(ViewLabels)
					? View(f.Name, owner.transform, Names("label", 10), Names(f.Name + "Button", 1), Names("sprite", 6), Names("obj", 3), 1)
					: Add(f.Name, f.FieldType, owner.transform);
				f.SetValue(owner, part);
				if (depth < 3) {
					Wire(part, depth + 1);
				}
			}
		}
	}

	public static Component Add(string name, Type type, Transform parent)
	{
		return Obj(name, parent).AddComponent(type);
	}

	public static string[] Names(string name, int count)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++) {
			names[i] = i == 0 ? name : name + i;
		}
		return names;
	}

	public static void Set(object target, string field, object value)
	{
		Engine.Set(target, field, value);
	}
}
