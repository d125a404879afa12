// Stand-in for Unity's UnityEngine.EventSystems: not Unity. EventSystem.Click plays the input
// module: a click reaches an active object unless a CanvasGroup above it blocks raycasts.
using System.Linq;
using UnityEngine.InputSystem;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        protected override void OnEnable() => current = this;

        /// <summary>
        /// A click at a position (local to the target) on the target or its nearest parent that
        /// handles clicks; false when nothing could receive it.
        /// </summary>
        public bool Click(GameObject target, Vector2 position)
        {
            if (!target.activeInHierarchy || target.SelfAndParents().Any(g => g.GetComponent<CanvasGroup>()?.blocksRaycasts == false))
                return false;
            GameObject receiver = target.SelfAndParents().FirstOrDefault(g => g.GetComponent<IPointerClickHandler>() != null);
            if (receiver == null)
                return false;
            Mouse.current.position.value = position;
            PointerEventData eventData = new PointerEventData(this) { position = position };
            foreach (IPointerClickHandler handler in receiver.components.OfType<IPointerClickHandler>().ToList())
                Host.Try(() => handler.OnPointerClick(eventData));
            return true;
        }
    }
}
