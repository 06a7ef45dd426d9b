// Stand-in for Unity: Animator keeps its state, time and parameters; it has no clips, curves or events.
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine.Experimental.Director
{
    public enum DirectorUpdateMode { DSPClock, GameTime, UnscaledGameTime, Manual }
    public class DirectorPlayer : Behaviour
    {
        internal double playTime;
        internal DirectorUpdateMode updateMode = DirectorUpdateMode.GameTime;
        public void SetTime(double time) { playTime = time; }
        public void SetTimeUpdateMode(DirectorUpdateMode mode) { updateMode = mode; }
        public virtual void Stop() { }
    }
}

namespace UnityEngine
{
    /// <summary>Each state lasts one second: normalizedTime advances with time and speed.</summary>
    public class Animator : DirectorPlayer
    {
        public string state = "";
        public float speed = 1;
        /// <summary>What SetBool, SetInteger and SetTrigger have set.</summary>
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Starts the state from its beginning, unless it is the one already playing.</summary>
        public void Play(string stateName) { if (state != stateName) { state = stateName; playTime = 0; } }
        public void CrossFade(string stateName, float transition) { Play(stateName); }
        public override void Stop() { state = ""; playTime = 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, normalizedTime = (float)playTime }; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        internal void Tick(float dt)
        {
            if (enabled) playTime += (updateMode == DirectorUpdateMode.GameTime ? Time.deltaTime : dt) * speed;
        }
    }
}
