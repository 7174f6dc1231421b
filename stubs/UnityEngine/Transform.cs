// Stand-in of the Unity engine (not Unity's code): a 2D transform with a z-rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;

        /// <summary>Rotation about z, in degrees, counter-clockwise.</summary>
        internal float angle;

        internal readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>World position: a child's is its parent's position plus its local offset.</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 up
        {
            get
            {
                float radians = angle * (float)Math.PI / 180f;
                return new Vector3(-(float)Math.Sin(radians), (float)Math.Cos(radians), 0f);
            }
            set { angle = (float)(Math.Atan2(-value.x, value.y) * 180.0 / Math.PI); }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            angle += eulers.z;
        }

        /// <summary>Moves by translation; in Self space the translation is turned by the object's rotation.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                Vector3 turnedUp = up;
                translation = new Vector3(turnedUp.y, -turnedUp.x, 0f) * translation.x + turnedUp * translation.y;
            }
            position += translation;
        }
    }
}
