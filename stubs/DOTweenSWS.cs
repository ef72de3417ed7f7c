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

        public void StartMove() => tween = new DG.Tweening.Tween { playing = true };

        // The only caller pauses with 0 seconds: until Resume.
        public void Pause(float seconds = 0f) => tween.playing = false;

        public void Resume() => tween.playing = true;
    }
}
