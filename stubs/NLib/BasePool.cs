// Stand-in for the maker's NLib: BasePool, an object that goes back to its pool (inactive) on Dispose, or is destroyed when it has none.
using System;
using UnityEngine;

namespace NLib
{
    public class BasePool : MonoBehaviour, IDisposable
    {
        /// <summary>Set by the pool that hands the object out; takes it back on Dispose.</summary>
        public Action<BasePool> returnToPool { get; set; }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing == false)
                return;

            if (returnToPool != null)
            {
                gameObject.SetActive(false);
                returnToPool(this);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
