// Stand-in for DOTween and Simple Waypoint System (SWS): a path follower whose tween plays, pauses and resumes.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal bool playing;
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) => t.playing;
    }
}

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public DG.Tweening.Tween tween;
        float resumeAt = -1f;

        public void StartMove() => tween = new DG.Tweening.Tween { playing = true };

        // Pauses the tween; a positive time resumes it after that many seconds.
        public void Pause(float seconds = 0f)
        {
            tween.playing = false;
            resumeAt = seconds > 0f ? Time.time + seconds : -1f;
        }

        public void Resume()
        {
            tween.playing = true;
            resumeAt = -1f;
        }

        void Update()
        {
            if (resumeAt >= 0f && Time.time >= resumeAt) Resume();
        }
    }
}
