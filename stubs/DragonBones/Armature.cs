// Stand-in of the DragonBones runtime (not its code): an armature plays clips given as data (a
// name, a length, play times and frame events) and tells its listeners of the frame events that
// it passes and of a clip's end. It draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";
        /// <summary>
        /// Only this and FRAME_EVENT are ever sent here, so no loop-complete event is raised;
        /// DragonBones also sends a loop-complete event at the end of each loop of a repeating
        /// clip.
        /// </summary>
        public const string COMPLETE = "complete";

        public string type;
        public string name;
    }

    /// <summary>One clip of an armature, as the art gives it.</summary>
    public class AnimationData
    {
        public readonly string name;
        public readonly float duration;
        /// <summary>0 loops.</summary>
        public readonly int playTimes;
        public readonly (float time, string name)[] frameEvents;

        public AnimationData(string name, float duration, int playTimes, params (float time, string name)[] frameEvents)
        {
            this.name = name;
            this.duration = duration;
            this.playTimes = playTimes;
            this.frameEvents = frameEvents;
        }
    }

    public class Animation
    {
        public float timeScale = 1f;

        internal AnimationData clip;
        internal float time;
        internal int times;
        internal bool completed;
        internal int plays;

        private readonly UnityArmatureComponent armature;

        internal Animation(UnityArmatureComponent armature)
        {
            this.armature = armature;
        }

        /// <summary>Restarts that clip; -1 takes the clip's own play times; an unknown name plays nothing.</summary>
        public void Play(string name, int playTimes = -1)
        {
            // Play returns nothing in this stub, while DragonBones' Play returns the
            // AnimationState it starts, or null for a name it does not know.
            clip = Array.Find(armature.clips, c => c.name == name);
            time = 0f;
            completed = false;
            plays++;
            times = clip != null && playTimes < 0 ? clip.playTimes : playTimes;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public AnimationData[] clips = new AnimationData[0];

        /// <summary>A clip to play when the armature starts.</summary>
        public string animationName = "";

        /// <summary>The time scale it starts at.</summary>
        public float timeScale = 1f;

        public int sortingOrder;

        public Animation animation { get; }

        private readonly Dictionary<string, List<ListenerDelegate<EventObject>>> listeners = new Dictionary<string, List<ListenerDelegate<EventObject>>>();

        public UnityArmatureComponent()
        {
            animation = new Animation(this);
        }

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!listeners.ContainsKey(type))
            {
                listeners[type] = new List<ListenerDelegate<EventObject>>();
            }
            listeners[type].Add(listener);
        }

        private void Awake()
        {
            animation.timeScale = timeScale;
            if (animationName != "")
            {
                animation.Play(animationName);
            }
        }

        /// <summary>Advances the clip; forward play sends the frame events it passes, then complete once.</summary>
        private void Update()
        {
            AnimationData clip = animation.clip;
            float step = Time.deltaTime * animation.timeScale;
            if (clip == null || animation.completed || step == 0f || clip.duration <= 0f)
            {
                return;
            }
            float from = animation.time;
            float to = from + step;
            if (step < 0f)
            {
                animation.time = to >= 0f ? to : animation.times == 0 ? to % clip.duration + clip.duration : 0f;
                return;
            }
            float end = animation.times > 0 ? clip.duration * animation.times : float.MaxValue;
            to = Math.Min(to, end);
            int plays = animation.plays;
            for (int cycle = (int)(from / clip.duration); cycle * clip.duration < to; cycle++)
            {
                foreach ((float time, string name) frameEvent in clip.frameEvents)
                {
                    float at = cycle * clip.duration + frameEvent.time;
                    if (at >= from && at < to)
                    {
                        Send(EventObject.FRAME_EVENT, frameEvent.name);
                        if (animation.plays != plays)
                        {
                            return;
                        }
                    }
                }
            }
            animation.time = animation.times == 0 ? to % clip.duration : to;
            if (to >= end)
            {
                animation.completed = true;
                Send(EventObject.COMPLETE, null);
            }
        }

        private void Send(string type, string name)
        {
            if (listeners.TryGetValue(type, out List<ListenerDelegate<EventObject>> list))
            {
                foreach (ListenerDelegate<EventObject> listener in new List<ListenerDelegate<EventObject>>(list))
                {
                    listener(type, new EventObject { type = type, name = name });
                }
            }
        }
    }
}
