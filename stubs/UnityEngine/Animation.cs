// Stand-in for the Unity engine: Animator (triggers are printed; a trigger moves it to the state of that name) and AnimationCurve (linear).
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] string last;
        public void SetTrigger(string name) { Engine.Print("animator " + name); last = name; }
        /// <summary>
        /// layerIndex is ignored. The state is the last trigger's name at once, whereas Unity's
        /// state follows the controller's transitions.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(last); }
    }

    public struct AnimatorStateInfo
    {
        string last;
        internal AnimatorStateInfo(string last) { this.last = last; }
        public bool IsName(string name) { return name == last; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>
        /// Interpolates in straight lines between keys; Unity follows each key's tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time < keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
