// Stand-in for the UnityEngine objects and components that the scripts use: no engine runs behind
// them; the scene and its frames are kept by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>The object leaves the scene at the end of the frame; null is harmless.</summary>
		public static void Destroy(Object obj)
		{
			// Only a GameObject is removed. Unity's Destroy given a component removes that
			// component; here any other object is ignored.
			if (obj is GameObject gameObject)
				Host.doomed.Add(gameObject);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
		{
			GameObject clone = new GameObject(original.gameObject.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Unity copies the whole object with all its components and their values, but this
			// clone gets only a new component of the original's type with default fields.
			return (T)clone.AddComponent(original.GetType());
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public void SetActive(bool value) => activeSelf = value;

		/// <summary>How the host delivers OnTriggerEnter and OnTriggerStay.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				Host.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.clock + time));
		public static void print(object message) => Debug.Log(message);
	}

	public class Animator : Behaviour
	{
		/// <summary>Every parameter set so far; a trigger reads true once fired.</summary>
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first camera in the scene, enabled or not and with any tag. Unity's Camera.main is
		/// the first enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main => Host.Objects.SelectMany(o => o.GetComponents<Camera>()).FirstOrDefault();
	}

	public class Collider : Component { }

	public class ParticleEmitter : Component { }

	public class GUISkin : Object { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
