// Stand-in for Unity's UI package (UnityEngine.UI): not Unity. Buttons that take clicks when
// interactable, images, and a plain layout: sizes come from ILayoutElement components.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color32(255, 255, 255, 255),
            highlightedColor = new Color32(245, 245, 245, 255),
            pressedColor = new Color32(200, 200, 200, 255),
            disabledColor = new Color32(200, 200, 200, 128)
        };
    }

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        /// <summary>Interactable, and no CanvasGroup on it or above it (up to one that ignores its parents) forbids interaction.</summary>
        public bool IsInteractable()
        {
            // A disabled CanvasGroup still counts here; Unity's Selectable skips groups that are
            // not enabled.
            foreach (CanvasGroup group in gameObject.SelfAndParents().Select(g => g.GetComponent<CanvasGroup>()).Where(g => g != null))
            {
                if (!group.interactable)
                    return false;
                if (group.ignoreParentGroups)
                    break;
            }
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// eventData is ignored here; Unity's Button reacts only to a left-button click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
                onClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();
        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }

    /// <summary>Sizes that a scene sets by hand.</summary>
    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        public void CalculateLayoutInputHorizontal() { }
        public void CalculateLayoutInputVertical() { }
        /// <summary>
        /// Unset sizes are 0 here; in Unity a LayoutElement's sizes default to -1, meaning unset,
        /// and are then ignored.
        /// </summary>
        public float minWidth { get; set; }
        public float preferredWidth { get; set; }
        public float flexibleWidth { get; set; }
        public float minHeight { get; set; }
        public float preferredHeight { get; set; }
        public float flexibleHeight { get; set; }
        public int layoutPriority => 1;
    }

    /// <summary>Its height is the sum of its active children's heights.</summary>
    public class VerticalLayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        public void CalculateLayoutInputHorizontal() { }

        public void CalculateLayoutInputVertical()
        {
            RectTransform[] children = Enumerable.Range(0, transform.childCount).Select(i => (RectTransform)transform.GetChild(i))
                .Where(c => c.gameObject.activeSelf).ToArray();
            minHeight = children.Sum(c => LayoutUtility.GetMinSize(c, 1));
            preferredHeight = children.Sum(c => LayoutUtility.GetPreferredSize(c, 1));
        }

        public void SetLayoutHorizontal() { }
        /// <summary>
        /// Children are neither placed nor sized here; Unity's VerticalLayoutGroup positions them
        /// and can set their heights.
        /// </summary>
        public void SetLayoutVertical() { }
        public float minWidth => 0;
        public float preferredWidth => 0;
        public float flexibleWidth => 0;
        public float minHeight { get; private set; }
        public float preferredHeight { get; private set; }
        public float flexibleHeight => 0;
        public int layoutPriority => 0;
    }

    /// <summary>A rect's size along an axis (0 horizontal, 1 vertical): the largest that its layout elements give.</summary>
    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis) => Largest(rect, e => axis == 0 ? e.minWidth : e.minHeight);
        public static float GetPreferredSize(RectTransform rect, int axis) => Largest(rect, e => axis == 0 ? e.preferredWidth : e.preferredHeight);
        public static float GetFlexibleSize(RectTransform rect, int axis) => Largest(rect, e => axis == 0 ? e.flexibleWidth : e.flexibleHeight);

        /// <summary>
        /// layoutPriority is ignored here; Unity takes the largest value only among the elements of
        /// highest priority.
        /// </summary>
        static float Largest(RectTransform rect, Func<ILayoutElement, float> size) =>
            rect.gameObject.components.OfType<ILayoutElement>().Where(e => !(e is Behaviour b) || b.enabled).Select(size).DefaultIfEmpty(0).Max();
    }

    public static class LayoutRebuilder
    {
        /// <summary>Every frame's layout pass lays out all active objects, so a mark needs no record here.</summary>
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public static class CanvasUpdateRegistry
    {
        public static bool IsRebuildingLayout() => Host.rebuildingLayout;
    }
}
