/*
 * Collects the colliders under this object that are enabled at Awake, and later switches them all
 * on or off together. Colliders disabled at Awake are never touched.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderEnable : MonoBehaviour {

	public List<Collider> m_coList=new List<Collider>();
	public bool m_bColliderEnable = true;
	// Use this for initialization
	void Awake () {
		Collider[] tempCol;
		tempCol=GetComponentsInChildren<Collider>();
		for(int i=0;i<tempCol.Length;i++)
		{
			if(tempCol[i].enabled){
				m_coList.Add(tempCol[i]);
			}
		}
	}
	
	public void EnableCollider (bool bEnable) {


		m_bColliderEnable= bEnable;

		if (m_coList.Count > 0) {


			for(int i=0;i<m_coList.Count;i++)
			{
				m_coList[i].enabled=bEnable;
			}

		}
	}
}
