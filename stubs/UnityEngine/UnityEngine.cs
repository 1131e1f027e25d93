//Stand-in for the Unity engine, not the engine itself: only the members that the scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine{
	public class MonoBehaviour{
		public GameObject gameObject;
	}

	public class GameObject{
		private List<MonoBehaviour> components = new List<MonoBehaviour>();

		public T GetComponent<T>() where T : MonoBehaviour{
			for(int i = 0;i < components.Count;i++){
				if(components[i] is T){
					return (T)components[i];
				}
			}
			return null;
		}

		/// <summary>
		/// This stub calls no Awake on adding, unlike Unity, which does.
		/// </summary>
		public T AddComponent<T>() where T : MonoBehaviour, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class TextAsset{
		public string text;

		public TextAsset(string text){
			this.text = text;
		}
	}

	public static class Debug{
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public static class Random{
		private static System.Random random = new System.Random();

		//min inclusive, max exclusive, as Unity's int overload
		public static int Range(int min,int max){
			return random.Next(min,max);
		}
	}
}
