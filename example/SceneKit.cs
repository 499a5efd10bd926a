// What the scene builders share: objects, components and fields as the Unity editor would set them.
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	/// <summary>
	/// Parenting keeps local values (worldPositionStays false) and copies the parent's layer.
	/// Activity is set last, so with active false the object and anything later put under it are
	/// inactive in the hierarchy.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		go.SetActive(active);
		return go;
	}

	public static T Comp<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel l = Comp<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite = "")
	{
		UISprite s = Comp<UISprite>(name, parent);
		s.spriteName = sprite;
		return s;
	}

	// Sets a field the inspector shows, public or private.
	public static void Set(object target, string field, object value)
	{
		// Searches from the most derived type up through its bases using DeclaredOnly, so private
		// fields of base classes are found and the most derived match wins. Throws
		// ArgumentException naming the type when no class has the field.
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new System.ArgumentException(target.GetType().Name + " has no field " + field);
	}
}
