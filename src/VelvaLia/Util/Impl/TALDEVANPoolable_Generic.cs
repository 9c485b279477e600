/*
 * Default IPoolable component that takes its pool size and expand type from inspector fields, and
 * restores on each repool the local transform it recorded when the instance was first pooled.
 */
using UnityEngine;


using VelvaLia.Util.API;
using VelvaLia.Extentions;

namespace VelvaLia.Util.Impl
{
    public class TALDEVANPoolable_Generic : MonoBehaviour, IPoolable
    {
        public PoolExpandType _ExpandType;
        /// <summary>
        /// Under DOUBLE this is also the number of copies added each time the pool runs dry.
        /// </summary>
        public int _InitialPoolSize = 8;
        //Defaults
        private Vector3 m_localEulerAngles;
        private Vector3 m_localScale;
        private Vector3 m_localPosition;

        public virtual int GetInitialPoolSize()
        {
            return _InitialPoolSize;
        }

        public virtual PoolExpandType GetPoolExpandType()
        {
            return _ExpandType;
        }

        public virtual void OnPoolCreate()
        {
            // Captured after Pool has parented the instance under the manager, so these values are
            // local to the manager's transform.
            m_localEulerAngles = this.gameObject.transform.localEulerAngles;
            m_localScale = this.gameObject.transform.localScale;
            m_localPosition = this.gameObject.transform.localPosition;
        }

        public virtual void OnPoolGet()
        {
        }

        public virtual void OnPoolStart()
        {
        }

        public virtual void OnRepool()
        {
            // Restored before Pool reparents the object, so they apply against whatever parent the
            // object has at that moment.
            this.gameObject.transform.localEulerAngles = m_localEulerAngles;
            this.gameObject.transform.localScale = m_localScale;
            this.gameObject.transform.localPosition = m_localPosition;
        }
        void OnDestroy()
        {
        }
    }
}
