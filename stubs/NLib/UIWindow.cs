// Stand-in for the maker's NLib: UIWindow and UIWindowCreateData, a window that UIManager opens and keeps on its stack.
using System;
using System.Collections;
using UnityEngine;

namespace NLib
{
    public class UIWindowCreateData
    {
        /// <summary>A closed window is kept (inactive) and reused on its next open.</summary>
        public bool isAlwaysOnMemory = false;
        /// <summary>The window below is hidden while this one is open.</summary>
        public bool lastWindowDeactive = true;
    }

    public class UIWindow : BasePool
    {
        // Set by UIManager while the window is on its stack: takes it off the stack.
        internal Action<UIWindow> m_closer;
        // The window this one hid on opening; shown again when this one closes.
        internal UIWindow m_deactivatedWindow;

        /// <summary>While true, the Escape key does not close the window.</summary>
        public virtual bool useBlockEscapeKey { get; set; }

        public virtual void initialize(UIWindowCreateData createData)
        {
        }

        public virtual void refresh()
        {
        }

        public virtual void onClose()
        {
            onClose(null, 0f);
        }

        public virtual void onClose(float delay)
        {
            onClose(null, delay);
        }

        /// <summary>Takes the window off the stack after the delay (real time), disposes it, then calls back.</summary>
        public virtual void onClose(Action lastCallback, float delay = 0.0f)
        {
            if (m_closer == null)
                return;

            if (0f < delay && gameObject.activeInHierarchy)
                StartCoroutine(coClose(lastCallback, delay));
            else
                close(lastCallback);
        }

        private IEnumerator coClose(Action lastCallback, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            close(lastCallback);
        }

        private void close(Action lastCallback)
        {
            if (m_closer == null)
                return;

            var closer = m_closer;
            m_closer = null;
            closer(this);
            Dispose();

            if (lastCallback != null)
                lastCallback();
        }
    }
}
