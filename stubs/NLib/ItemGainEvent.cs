// Stand-in for the maker's NLib: ItemGainEvent, the gain effect where items fly from a start to a target through a center point.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NLib
{
    public abstract class ItemGainEvent : MonoBehaviour
    {
        public class Data
        {
            /// <summary>Only their positions at create are used; they may be destroyed right after.</summary>
            public GameObject startObject;
            public GameObject destObject;
            public int eventCount;
            /// <summary>Share of the remaining way an item covers per second (as Vector3.Lerp by deltaTime).</summary>
            public float moveSpeed;
            public int itemType;
            public string poolName;
        }

        private class Flight
        {
            public BasePool item;
            public Vector3 center;
            public Vector3 baseScale;
            public float centerScale;
            public float switchDistance;
            public bool passedCenter;
        }

        /// <summary>Scale (times the item's own) an item reaches at its center point, drawn per item.</summary>
        protected Vector2 m_centerScaleRange = Vector2.one;
        /// <summary>Distance of the center point from the start, as a share of the start-to-target distance, drawn per item.</summary>
        protected Vector2 m_centerTRange = Vector2.zero;

        private readonly List<Flight> m_flights = new List<Flight>();
        private Vector3 m_destPos;
        private float m_moveSpeed;
        private Action m_doneCallback;

        public static T create<T>(Data data, Action doneCallback) where T : ItemGainEvent
        {
            var gainEvent = new GameObject(typeof(T).Name).AddComponent<T>();
            gainEvent.run(data, doneCallback);
            return gainEvent;
        }

        /// <summary>Makes one flying item; null when none can be made (that item is skipped).</summary>
        protected abstract BasePool createItemObject(int itemType, string poolName);

        /// <summary>Angle in degrees between the way to the target and the way to the center point.</summary>
        protected abstract float getCenterPositionAngle();

        private void run(Data data, Action doneCallback)
        {
            Vector3 startPos = data.startObject.transform.position;
            m_destPos = data.destObject.transform.position;
            m_moveSpeed = data.moveSpeed;
            m_doneCallback = doneCallback;

            for (int i = 0; i < data.eventCount; ++i)
            {
                var item = createItemObject(data.itemType, data.poolName);
                if (item == null)
                    continue;

                var toCenter = Quaternion.Euler(0f, 0f, getCenterPositionAngle()) * (m_destPos - startPos)
                    * UnityEngine.Random.Range(m_centerTRange.x, m_centerTRange.y);
                item.transform.position = startPos;
                m_flights.Add(new Flight
                {
                    item = item,
                    center = startPos + toCenter,
                    baseScale = item.transform.localScale,
                    centerScale = UnityEngine.Random.Range(m_centerScaleRange.x, m_centerScaleRange.y),
                    switchDistance = toCenter.magnitude * 0.1f,
                });
            }
        }

        private void Update()
        {
            float t = Mathf.Clamp01(m_moveSpeed * Time.deltaTime);
            for (int i = m_flights.Count - 1; 0 <= i; --i)
            {
                var flight = m_flights[i];
                // An item destroyed with its scene drops out of the flight.
                if (flight.item == null)
                {
                    m_flights.RemoveAt(i);
                    continue;
                }
                var itemTransform = flight.item.transform;

                // Out to the center point growing to its center scale, then on to the target back to the own scale.
                Vector3 target = flight.passedCenter ? m_destPos : flight.center;
                Vector3 scale = flight.passedCenter ? flight.baseScale : flight.baseScale * flight.centerScale;
                itemTransform.position = Vector3.Lerp(itemTransform.position, target, t);
                itemTransform.localScale = Vector3.Lerp(itemTransform.localScale, scale, t);

                float distance = (target - itemTransform.position).magnitude;
                if (flight.passedCenter == false && distance <= flight.switchDistance)
                {
                    flight.passedCenter = true;
                }
                else if (flight.passedCenter && distance < 1f)
                {
                    itemTransform.position = m_destPos;
                    itemTransform.localScale = flight.baseScale;
                    m_flights.RemoveAt(i);
                    flight.item.Dispose();
                }
            }

            if (m_flights.Count == 0)
            {
                enabled = false;
                Destroy(gameObject);
                if (m_doneCallback != null)
                    m_doneCallback();
            }
        }
    }
}
