// Replacement for the asset-store waypoint-path package (SWS.splineMove with its DG.Tweening tween):
// it really moves its object along its waypoints, in straight lines at its speed, from waypoint
// startPoint; the tween plays while it moves and stops when paused or at the last waypoint.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal bool playing;

        public bool IsPlaying() => playing;
    }
}

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 5f;
        public int startPoint;
        /// <summary>Starts moving on Start by itself.</summary>
        public bool onStart = true;
        public DG.Tweening.Tween tween;
        int nextPoint;

        void Start()
        {
            if (onStart)
                StartMove();
        }

        public void StartMove()
        {
            transform.position = waypoints[startPoint].position;
            nextPoint = startPoint + 1;
            tween = new DG.Tweening.Tween { playing = nextPoint < waypoints.Length };
        }

        /// <summary>Stops the tween; with seconds above 0 it resumes by itself after that long.</summary>
        public void Pause(float seconds)
        {
            if (tween == null)
                return;
            tween.playing = false;
            if (seconds > 0f)
                Invoke("Resume", seconds);
        }

        public void Resume()
        {
            if (tween != null && nextPoint < waypoints.Length)
                tween.playing = true;
        }

        void Update()
        {
            if (tween == null || !tween.playing)
                return;
            transform.LookAt(waypoints[nextPoint]);
            transform.position = Vector3.MoveTowards(transform.position, waypoints[nextPoint].position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[nextPoint].position) == 0f && ++nextPoint == waypoints.Length)
                tween.playing = false;
        }
    }
}
