// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton with bones by name and an animation state per track; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        public string name;
        public float x;
        public float y;

        /// <summary>
        /// Local x and y go straight into the transform, where Spine would use the bone's computed
        /// world coordinates.
        /// </summary>
        public Vector3 GetWorldPosition(Transform parentTransform)
        {
            return parentTransform.TransformPoint(new Vector3(x, y, 0f));
        }
    }

    public class Skeleton
    {
        private readonly Dictionary<string, Bone> m_bones = new Dictionary<string, Bone>();

        public float a = 1f;
        public string skinName;
        public float width = 1f;
        public float height = 1f;

        /// <summary>Bones are made on first lookup at the skeleton's origin.</summary>
        public Bone FindBone(string boneName)
        {
            Bone bone;
            // An unknown name makes a new bone here, where Spine's FindBone gives null.
            if (!m_bones.TryGetValue(boneName, out bone))
            {
                bone = new Bone { name = boneName };
                m_bones.Add(boneName, bone);
            }
            return bone;
        }

        public void SetSkin(string skinName)
        {
            this.skinName = skinName;
        }

        /// <summary>
        /// Gives a fixed box centered on the origin, where Spine measures the attachments'
        /// vertices.
        /// </summary>
        public void GetBounds(out float x, out float y, out float width, out float height, ref float[] vertexBuffer)
        {
            x = -this.width * 0.5f;
            y = -this.height * 0.5f;
            width = this.width;
            height = this.height;
        }
    }

    public class SkeletonBounds
    {
        public Skeleton skeleton { get; private set; }

        public void Update(Skeleton skeleton, bool updateAabb)
        {
            this.skeleton = skeleton;
        }
    }

    public class TrackEntry
    {
        public string animationName;
        public bool loop;
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> m_tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animationName = animationName, loop = loop };
            m_tracks[trackIndex] = entry;
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        private readonly Spine.Skeleton m_skeleton = new Spine.Skeleton();
        private readonly Spine.AnimationState m_state = new Spine.AnimationState();

        public bool loop;

        public Spine.Skeleton Skeleton { get { return m_skeleton; } }
        public Spine.AnimationState state { get { return m_state; } }
    }
}
