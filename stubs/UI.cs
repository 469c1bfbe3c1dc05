// Stands in for the Unity engine's UI, events and video player, as far as the game's scripts call them.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

// The scripts import this namespace only; a type has to stand in it for the import to resolve.
namespace UnityEngine.EventSystems { internal class EventSystem { } }

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Button : Behaviour
    {
        // The host clicks it with onClick.Invoke().
        public readonly UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public double length, time;

        // The video plays while its object is active; its end is raised once.
        void Update()
        {
            if (time >= length) return;
            time += Time.deltaTime;
            if (time >= length) loopPointReached?.Invoke(this);
        }
    }
}
