// Stand-in for the maker's NLib: UIManager, the window stack under the UI canvas.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace NLib
{
    public class UIManager<T> : MonoSingleton<T> where T : MonoBehaviour
    {
        private readonly List<UIWindow> m_windows = new List<UIWindow>();
        // Closed isAlwaysOnMemory windows, inactive, by name.
        private readonly Dictionary<string, UIWindow> m_memoryWindows = new Dictionary<string, UIWindow>();
        private Canvas m_canvas;

        public int windowCount { get { return m_windows.Count; } }

        /// <summary>The UI canvas, made on first use as a screen-sized child of the manager.</summary>
        public Canvas getCanvas()
        {
            if (m_canvas == null)
            {
                var obj = new GameObject("UICanvas");
                obj.transform.SetParent(transform, false);
                ((RectTransform)obj.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
                m_canvas = obj.AddComponent<Canvas>();
            }
            return m_canvas;
        }

        /// <summary>Opens the window prefab at resPath (its name is the path's last part) on top of the others.</summary>
        public W openWindow<W>(string resPath, UIWindowCreateData createData) where W : UIWindow
        {
            string name = Path.GetFileName(resPath);
            var parent = getCanvas().transform;

            UIWindow window;
            if (m_memoryWindows.TryGetValue(name, out window) && window != null)
            {
                m_memoryWindows.Remove(name);
                window.gameObject.SetActive(true);
            }
            else
            {
                window = Instantiate(Resources.Load<W>(resPath), parent);
                window.name = name;
            }
            window.transform.SetParent(parent, false);
            window.transform.SetAsLastSibling();

            var last = getLastWindow<UIWindow>();
            window.m_deactivatedWindow = null;
            if (createData.lastWindowDeactive && last != null)
            {
                last.gameObject.SetActive(false);
                window.m_deactivatedWindow = last;
            }

            window.m_closer = removeWindow;
            if (createData.isAlwaysOnMemory)
                window.returnToPool = x => m_memoryWindows[name] = (UIWindow)x;
            else
                window.returnToPool = null;

            m_windows.Add(window);
            window.initialize(createData);
            return window as W;
        }

        private void removeWindow(UIWindow window)
        {
            m_windows.Remove(window);
            if (window.m_deactivatedWindow != null && m_windows.Contains(window.m_deactivatedWindow))
                window.m_deactivatedWindow.gameObject.SetActive(true);
            window.m_deactivatedWindow = null;
        }

        public W getWindow<W>(string name) where W : UIWindow
        {
            return m_windows.Find(x => x != null && x.name == name) as W;
        }

        public W getLastWindow<W>() where W : UIWindow
        {
            return m_windows.Count == 0 ? null : m_windows[m_windows.Count - 1] as W;
        }

        /// <summary>The open windows' names, bottom first (the host prints them).</summary>
        public List<string> getWindowNames()
        {
            return m_windows.ConvertAll(x => x.name);
        }

        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                var last = getLastWindow<UIWindow>();
                if (last != null && last.useBlockEscapeKey == false)
                    last.onClose();
            }
        }
    }
}
