/*
 * Base object with an id, an in-use flag and a GameObject; subclasses override NewObj and OnAlloc.
 */
using UnityEngine;

namespace _KW_
{
	public class KWAllocObj
	{
        public int m_ID;
        public bool m_isUsing = false;
		public GameObject m_go = null;
		
		public KWAllocObj()		{ }
		
		public virtual KWAllocObj NewObj()	{ return new KWAllocObj(); }
		public virtual void     OnAlloc()	{ }
	}
}
