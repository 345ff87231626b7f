// A stand-in for the Unity engine: the UI components the scripts read and write, and the pointer events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>A UI object's transform.</summary>
    public class RectTransform : Transform { }

    public static partial class Engine
    {
        /// <summary>Pointer down on the active object of that name, to its IPointerDownHandler components.</summary>
        public static bool Press(string name)
        {
            GameObject go = Find(g => g.name == name && g.components.OfType<IPointerDownHandler>().Any());
            foreach (IPointerDownHandler h in go?.components.OfType<IPointerDownHandler>().ToList() ?? new List<IPointerDownHandler>())
                h.OnPointerDown(new PointerEventData());
            return go != null;
        }

        /// <summary>A click on the active, interactable button of that name runs what is wired to its onClick.</summary>
        public static bool Click(string name)
        {
            Button b = Find(g => g.name == name && g.GetComponent<Button>() is Button x && x.enabled && x.interactable)?.GetComponent<Button>();
            b?.onClick.Invoke();
            return b != null;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic { }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
    }

    public class Button : Selectable
    {
        /// <summary>What the scene wires to the button in the editor.</summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ToList().ForEach(c => c());
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
