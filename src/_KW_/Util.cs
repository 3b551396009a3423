/*
 * Static GameObject helpers. One destroys every child of an object immediately. The other sends a
 * named message to an object only when both the object and the name are given.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


namespace _KW_
{
    public class Util
    {
        public Util() { }

        public static void DeleteChildGameObj(GameObject go)
        {
            List<Transform> ListChild = new List<Transform>();
            // Children are collected first because each DestroyImmediate removes a child at once,
            // which would shift later indices.
            for (int i = 0; i < go.transform.childCount; i++)
            {
                ListChild.Add(go.transform.GetChild(i));
            }
                        
            foreach (Transform t in ListChild)
            {
                GameObject.DestroyImmediate(t.gameObject);
            }
            
            ListChild.Clear();
        }

        public static void SendMessageToObj(GameObject go, string szFunc)
        {
            if(go != null && string.IsNullOrEmpty(szFunc) == false)
            {
                // With DontRequireReceiver, no error is raised if nothing on the object has the
                // named method.
                go.SendMessage(szFunc, SendMessageOptions.DontRequireReceiver);
            }            
        }

        

    }
}
