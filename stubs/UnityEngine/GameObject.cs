// Stand-in for Unity's GameObject and Transform: not Unity's code. Positions add up through the
// parents (no scale, no rotation of children); angles read back in [0, 360) as Unity's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool _activeSelf = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.Objects.Add(this);
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating runs Awake where it has not run yet; deactivating ends the coroutines below.
		/// </summary>
		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;

			_activeSelf = value;
			if (value)
				Player.Awaken(this);
			else
				Player.EndCoroutines();
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			components.Add(component);
			Player.Awaken(this);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// This object and its children, depth first, active ones only.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			return Player.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Player.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
			{
				foreach (GameObject gameObject in child.gameObject.Tree())
					yield return gameObject;
			}
		}

		internal void RemoveComponent(Component component)
		{
			component.destroyed = true;
			components.Remove(component);
			Player.EndCoroutines();
		}

		internal void DestroyTree()
		{
			foreach (GameObject gameObject in Tree().ToArray())
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
				Player.Objects.Remove(gameObject);
			}
			transform.parent = null;
			Player.EndCoroutines();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		Vector3 _localEulerAngles;

		public Vector3 localPosition;

		/// <summary>
		/// Setting the parent keeps the world position, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return new Vector3(Wrap(_localEulerAngles.x), Wrap(_localEulerAngles.y), Wrap(_localEulerAngles.z)); }
			set { _localEulerAngles = value; }
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		/// <summary>
		/// By index, as Unity's: a child moved away while enumerating makes the next one skipped.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < childCount; i++)
				yield return GetChild(i);
		}

		static float Wrap(float degrees)
		{
			float wrapped = degrees - 360f * (float)Math.Floor(degrees / 360f);
			return wrapped >= 360f ? 0f : wrapped;
		}
	}
}
