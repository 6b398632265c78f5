// Stand-in for the game engine's input events (UnityEngine.EventSystems): the host calls the
// handlers with a PointerEventData it fills in.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class StandaloneInputModule : Behaviour
    {
        public bool forceModuleActive;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Camera pressEventCamera;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
