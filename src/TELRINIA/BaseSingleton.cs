global using TELRINIA;
using UnityEngine;

namespace TELRINIA
{
	/// <summary>
	/// One instance per type: the one already in the scene, else a new GameObject named after T,
	/// kept across scene loads.
	/// </summary>
	public class BaseSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T ms_Instance;

		public static T instance
		{
			get
			{
				// A destroyed instance compares false, so it is looked up again.
				if (!ms_Instance)
				{
					ms_Instance = FindObjectOfType(typeof(T)) as T;
					if (!ms_Instance)
					{
						GameObject go = new GameObject(typeof(T).Name);
						ms_Instance = go.AddComponent<T>();
						DontDestroyOnLoad(go);
					}
				}
				return ms_Instance;
			}
		}
	}
}
