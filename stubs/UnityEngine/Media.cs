// Stand-in for the Unity engine: Animator (parameters and a state clock), AudioSource/AudioClip and VideoPlayer: state only, nothing plays.
using System.Collections.Generic;

namespace UnityEngine
{
    // The state machines are assets that are not here. Play, SetTrigger and a changed bool or int
    // parameter start a new state named after the state or parameter; its normalizedTime is 0 on
    // the frame after the change and grows by speed each second of game time (Time.time).
    public class Animator : Behaviour
    {
        Dictionary<string, int> values;
        Animator owner; // a copy made by Instantiate gets parameters of its own
        string state = "";
        float startTime = Time.time + Time.deltaTime, startNormalized, _speed = 1f;

        public float speed
        {
            get => _speed;
            set { startNormalized = Normalized(); if (Time.time > startTime) startTime = Time.time; _speed = value; }
        }

        Dictionary<string, int> Values()
        {
            if (owner != this) { values = values == null ? new Dictionary<string, int>() : new Dictionary<string, int>(values); owner = this; }
            return values;
        }

        float Normalized()
        {
            float t = (Time.time - startTime) * _speed;
            return startNormalized + (t > 1e-4f ? t : 0f); // float rounding of Time.time is not a step
        }

        // Switched on, it starts again from its default state; switched off, it reports no progress.
        void OnEnable() => Enter("", 0f);

        void Enter(string name, float normalizedTime)
        {
            state = name;
            startNormalized = normalizedTime;
            startTime = Time.time + Time.deltaTime;
        }

        void SetValue(string name, int value)
        {
            var v = Values();
            if (v.TryGetValue(name, out int old) && old == value) return;
            v[name] = value;
            Enter(name, 0f);
        }

        public void SetBool(string name, bool value) => SetValue(name, value ? 1 : 0);
        public void SetInteger(string name, int value) => SetValue(name, value);
        public int GetInteger(string name) => Values().TryGetValue(name, out int v) ? v : 0;
        public void SetTrigger(string name) => Enter(name, 0f);
        public void ResetTrigger(string name) { }
        public void Play(string stateName, int layer, float normalizedTime) => Enter(stateName, normalizedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(state, gameObject.activeInHierarchy && enabled ? Normalized() : 0f);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
    }

    // Play keeps isPlaying true until Stop or Pause (clip lengths are unknown).
    public class AudioSource : Behaviour
    {
        bool paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url { get; set; }
        public bool isLooping { get; set; }
        public void Play() { }
    }
}
