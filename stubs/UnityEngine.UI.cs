// Stand-in for Unity's UI (UnityEngine.UI), event system (UnityEngine.EventSystems) and events
// (UnityEngine.Events): the members the game's scripts call, plus the button events and the
// press trigger that a scene wires. Nothing is drawn; GridLayoutGroup only places its children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>Calls wired in a scene: persistent calls (target, method, argument) follow Instantiate to the copy.</summary>
    public class UnityEvent
    {
        readonly List<(Object target, string method, object arg)> calls = new List<(Object, string, object)>();
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);
        public void AddPersistentListener(Object target, string method, object arg = null) => calls.Add((target, method, arg));

        public void Invoke()
        {
            foreach (var (target, method, arg) in calls.ToArray())
            {
                if (!target) continue;
                var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                Engine.Call(() => m.Invoke(target, arg == null ? null : new[] { arg }));
            }
            foreach (var l in listeners.ToArray()) Engine.Call(l);
        }

        internal UnityEvent Copy(Func<object, object> map)
        {
            var e = new UnityEvent();
            foreach (var (target, method, arg) in calls) e.calls.Add(((Object)map(target), method, map(arg)));
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount = 1;
        public Vector2 cellSize = new Vector2(100, 100);

        internal void Place(Transform child)
        {
            int i = transform.children.IndexOf(child), n = Math.Max(1, constraintCount);
            child.localPosition = new Vector3(i % n * cellSize.x, -(i / n) * cellSize.y, 0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static readonly EventSystem system = new EventSystem();
        internal GameObject selected;
        public static EventSystem current => system;
        public GameObject currentSelectedGameObject => selected;
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>Calls wired in a scene for a press on this object.</summary>
    public class EventTrigger : Behaviour
    {
        public Events.UnityEvent pointerDown = new Events.UnityEvent();
    }
}
