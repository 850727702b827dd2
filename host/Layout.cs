// Helpers that lay out scene objects and prefabs as Unity's editor would: named objects at positions, tappable
// buttons (a collider and a Spine skeleton), and placeholder art for the inspector fields the scripts only show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Layout
	{
		public static GameObject Obj(string name, float x, float y, Transform parent = null)
		{
			var g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent);
			g.transform.position = new Vector3(x, y, 0);
			return g;
		}

		public static GameObject Prefab(string name) { return Engine.CreatePrefab(name); }

		public static T Add<T>(this GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

		/// <summary>A tappable object: a box collider and a Spine skeleton.</summary>
		public static GameObject Button(string name, float x, float y, Transform parent = null, float width = 1f, float height = 0.6f)
		{
			var g = Obj(name, x, y, parent);
			g.Add<BoxCollider2D>().size = new Vector2(width, height);
			g.Add<SkeletonAnimation>();
			return g;
		}

		public static GameObject Skeleton(string name, float x, float y, Transform parent = null)
		{
			var g = Obj(name, x, y, parent);
			g.Add<SkeletonAnimation>();
			return g;
		}

		public static Text Text(string name, float x, float y, Transform parent = null)
		{
			return Obj(name, x, y, parent).Add<Text>();
		}

		/// <summary>Fills every inspector field of the component still unset with placeholder art under holder:
		/// objects, skeletons, texts, renderers and their arrays (of arrayLength), and serializable data.</summary>
		public static void Fill(Component c, Transform holder, int arrayLength = 16)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null
						|| f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) continue;
					var type = f.FieldType;
					if (type.IsArray && Art.Contains(type.GetElementType()))
					{
						var array = Array.CreateInstance(type.GetElementType(), arrayLength);
						for (int i = 0; i < arrayLength; i++) array.SetValue(Placeholder(type.GetElementType(), f.Name + i, holder), i);
						f.SetValue(c, array);
					}
					else
					{
						var value = Placeholder(type, f.Name, holder);
						if (value != null) f.SetValue(c, value);
					}
				}
		}

		static readonly Type[] Art = { typeof(GameObject), typeof(SkeletonAnimation), typeof(Text), typeof(MeshRenderer) };

		static object Placeholder(Type type, string name, Transform holder)
		{
			if (type == typeof(GameObject)) return Obj(name, 0, 0, holder);
			if (type == typeof(SkeletonAnimation)) return Skeleton(name, 0, 0, holder).GetComponent<SkeletonAnimation>();
			if (type == typeof(Text)) return Text(name, 0, 0, holder);
			if (type == typeof(MeshRenderer)) return Obj(name, 0, 0, holder).Add<MeshRenderer>();
			if (type == typeof(Font)) return new Font();
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null
				&& !typeof(UnityEngine.Object).IsAssignableFrom(type) && type != typeof(string)) return Activator.CreateInstance(type);
			return null;
		}
	}
}
