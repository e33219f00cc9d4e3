// Stand-in for the Unity engine's legacy Animation (clips, states, play/stop, time advance) and
// AudioSource: plain state, no skinning and no sound out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal readonly string stateName;
        internal readonly AnimationClip clip;
        internal bool playing;
        internal readonly List<Transform> mixing = new List<Transform>();

        internal AnimationState(string name, AnimationClip clip, float length)
        {
            stateName = name;
            this.clip = clip;
            this.length = length;
        }

        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get; }
        /// <summary>
        /// Weight, layer, blend mode and mixing transforms are stored but never affect playback
        /// here, unlike Unity, where they blend states.
        /// </summary>
        public float weight { internal get; set; }
        public int layer { internal get; set; }
        public AnimationBlendMode blendMode { internal get; set; }

        public void AddMixingTransform(Transform mix) => mixing.Add(mix);

        public static implicit operator bool(AnimationState state) => (object)state != null;
    }

    public class Animation : Behaviour
    {
        internal List<AnimationState> states = new List<AnimationState>();
        AnimationClip firstClip;

        public AnimationClip clip => firstClip;

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states)
                    if (s.stateName == name) return s;
                return null;
            }
        }

        // Plays the state of the default clip (the first clip added).
        public bool Play()
        {
            if ((object)firstClip == null) return false;
            foreach (AnimationState s in states)
                if (ReferenceEquals(s.clip, firstClip)) { s.playing = true; return true; }
            return Play(firstClip.name);
        }

        // Starts the state from its current time (no rewind).
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if ((object)s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            // Other playing states keep playing, unlike Unity, whose default play mode stops the
            // other states on the same layer.
            s.playing = true;
            return true;
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if ((object)s == null) return;
            s.playing = false;
            s.time = 0f;
        }

        // A state cut from frames first..last of the clip, at 30 frames a second.
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) =>
            AddState(new AnimationState(newName, clip, (lastFrame - firstFrame) / 30f));

        public void AddClip(AnimationClip clip, string newName)
        {
            if ((object)clip == null) throw new ArgumentNullException(nameof(clip));
            AddState(new AnimationState(newName, clip, clip.length));
        }

        void AddState(AnimationState state)
        {
            states.RemoveAll(s => s.stateName == state.stateName);
            states.Add(state);
            if ((object)firstClip == null && (object)state.clip != null) firstClip = state.clip;
        }

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (Animation)base.CopyTo(owner);
            copy.states = new List<AnimationState>();
            foreach (AnimationState s in states)
                copy.states.Add(new AnimationState(s.stateName, s.clip, s.length)
                    { speed = s.speed, time = s.time, playing = s.playing, weight = s.weight, layer = s.layer });
            return copy;
        }

        // Each frame a playing state's time moves by speed x deltaTime, with no wrap and no clamp;
        // only a play-once clip's state stops at its length and goes back to time 0.
        internal static void StepAll(float dt)
        {
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (c is Animation a && a.enabled && !a.destroyed)
                        foreach (AnimationState s in a.states)
                            if (s.playing)
                            {
                                s.time += s.speed * dt;
                                if (s.clip?.wrapMode == WrapMode.Once && s.time >= s.length) { s.playing = false; s.time = 0f; }
                            }
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }

        /// <summary>
        /// isPlaying stays true until Stop or Pause, unlike Unity, where it turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() => isPlaying = false;
    }
}
