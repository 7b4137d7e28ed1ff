// Stand-in for the Unity engine: Animator, Animation and the timeline's PlayableDirector (no blending, no clips).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        List<string> names = new List<string>();
        List<float> values = new List<float>();
        float stateTime;
        public bool applyRootMotion;

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetFloat(string name, float value)
        {
            int i = names.IndexOf(name);
            // An unknown name is added here; Unity warns that the parameter does not exist and
            // sets nothing.
            if (i < 0)
            {
                names.Add(name);
                values.Add(value);
            }
            else
            {
                values[i] = value;
            }
        }

        public float GetFloat(string name)
        {
            int i = names.IndexOf(name);
            return i < 0 ? 0 : values[i];
        }

        public void SetBool(string name, bool value)
        {
            SetFloat(name, value ? 1 : 0);
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }

        public void ForceStateNormalizedTime(float normalizedTime)
        {
            stateTime = normalizedTime;
        }

        // every state lasts one second
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = stateTime };
        }

        internal override void Tick(float dt)
        {
            if (enabled) stateTime += dt;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            // Always returns true and isPlaying never ends; Unity returns false when there is no
            // default clip.
            return isPlaying = true;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        // plays on awake, as a director does by default
        public PlayState state { get; private set; } = PlayState.Playing;

        public void Play()
        {
            state = PlayState.Playing;
        }

        public void Pause()
        {
            state = PlayState.Paused;
        }
    }
}
