/*
 * Reports the layout sizes of a ScrollRect's content as this object's own minimum, preferred and
 * flexible sizes, each capped at horizontalMax or verticalMax, so a parent layout can size the
 * scroll view to its content up to a limit. Sizes are recomputed when this rect, its children or
 * their dimensions change, and SetDirty then asks the layout system to rebuild. ExecuteAlways
 * keeps this running in the editor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteAlways]
public class ScrollRectFittedLayout : UIBehaviour, ILayoutElement, ILayoutGroup, ILayoutController, ILayoutSelfController
{
    /// <summary>
    /// Infinity means no cap, because Mathf.Min then always returns the content's own size.
    /// </summary>
    [SerializeField] protected float m_HorizontalMax = Mathf.Infinity;
    [SerializeField] protected float m_VerticalMax = Mathf.Infinity; 

    public float horizontalMax { get { return m_HorizontalMax; } set { if (m_HorizontalMax != value) { m_HorizontalMax = value; SetDirty(); } } }
    public float verticalMax { get { return m_VerticalMax; } set { if (m_VerticalMax != value) { m_VerticalMax = value; SetDirty(); } } }


    private Vector2 m_TotalMinSize = Vector2.zero;
    private Vector2 m_TotalPreferredSize = Vector2.zero;
    private Vector2 m_TotalFlexibleSize = Vector2.zero;

    [System.NonSerialized] private RectTransform m_RectTransform;
    private RectTransform rectTransform
    {
        get
        {
            if (m_RectTransform == null)
                m_RectTransform = GetComponent<RectTransform>();
            return m_RectTransform;
        }
    }

    [System.NonSerialized] private RectTransform m_TargetRect;
    /// <summary>
    /// Requires a ScrollRect on the same object; its content rect is cached on first access.
    /// </summary>
    private RectTransform targetTransform
    {
        get
        {
            if (m_TargetRect == null)
                m_TargetRect = GetComponent<ScrollRect>().content;
            return m_TargetRect;
        }
    }

    protected DrivenRectTransformTracker m_Tracker;

    protected override void OnEnable()
    {
        base.OnEnable();
        rectTransform.sendChildDimensionsChange = true;
        SetDirty();
    }

    protected override void OnDisable()
    {
        m_Tracker.Clear();
        // Marks the rect for rebuild on disable so the parent layout stops using the sizes this
        // component was reporting.
        LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        rectTransform.sendChildDimensionsChange = false;
        base.OnDisable();
    }

    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        // Recalculating before marking dirty keeps the reported sizes current for the rebuild that
        // follows.
        CalculateLayoutInputHorizontal();
        CalculateLayoutInputVertical();
        SetDirty();
    }

    protected virtual void OnTransformChildrenChanged()
    {
        CalculateLayoutInputHorizontal();
        CalculateLayoutInputVertical();
        SetDirty();
    }

    protected virtual void OnChildRectTransformDimensionsChange()
    {
        CalculateLayoutInputHorizontal();
        CalculateLayoutInputVertical();
        SetDirty();
    }

    protected void CalcAlongAxis(int axis, bool isVertical)
    {
        // Example: a content preferred height of 800 with verticalMax 500 reports 500, while
        // content of 300 reports 300. Flexible size is capped the same way.
        float fitMax = axis == 0 ? horizontalMax : verticalMax;
        SetLayoutInputForAxis(
            Mathf.Min(fitMax, UnityEngine.UI.LayoutUtility.GetMinSize(targetTransform, axis)), 
            Mathf.Min(fitMax, UnityEngine.UI.LayoutUtility.GetPreferredSize(targetTransform, axis)), 
            Mathf.Min(fitMax, UnityEngine.UI.LayoutUtility.GetFlexibleSize(targetTransform, axis)),
            axis);
    }

    public virtual void CalculateLayoutInputHorizontal()
    {
        CalcAlongAxis(0, true);
    }

    public virtual void CalculateLayoutInputVertical()
    {
        CalcAlongAxis(1, true);
    }

    public virtual void SetLayoutHorizontal()
    {
        // The set pass only refreshes the cached sizes; this component never moves or resizes any
        // rect itself.
        CalculateLayoutInputHorizontal();
    }

    public virtual void SetLayoutVertical()
    {
        CalculateLayoutInputVertical();
    }

    /// <summary>
    /// These return the values last stored by CalcAlongAxis, so they are only as fresh as the last
    /// recalculation.
    /// </summary>
    public virtual float minWidth { get { return GetTotalMinSize(0); } }
    public virtual float preferredWidth { get { return GetTotalPreferredSize(0); } }
    public virtual float flexibleWidth { get { return GetTotalFlexibleSize(0); } }

    public virtual float minHeight { get { return GetTotalMinSize(1); } }
    public virtual float preferredHeight { get { return GetTotalPreferredSize(1); } }
    public virtual float flexibleHeight { get { return GetTotalFlexibleSize(1); } }

    public virtual int layoutPriority { get { return 0; } }

    protected float GetTotalMinSize(int axis)
    {
        return m_TotalMinSize[axis];
    }

    protected float GetTotalPreferredSize(int axis)
    {
        return m_TotalPreferredSize[axis];
    }

    protected float GetTotalFlexibleSize(int axis)
    {
        return m_TotalFlexibleSize[axis];
    }

    protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
    {
        m_TotalMinSize[axis] = totalMin;
        m_TotalPreferredSize[axis] = totalPreferred;
        m_TotalFlexibleSize[axis] = totalFlexible;
    }

    protected void SetDirty()
    {
        // Inactive components skip the mark; OnEnable calls SetDirty again once the component is
        // active.
        if (!IsActive())
            return;

        // During a layout rebuild, the mark is deferred by one frame with a coroutine instead of
        // being made mid-rebuild.
        if (!CanvasUpdateRegistry.IsRebuildingLayout())
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        else
            StartCoroutine(DelayedSetDirty(rectTransform));
    }

    private System.Collections.IEnumerator DelayedSetDirty(RectTransform rectTransform)
    {
        yield return null;
        LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
    }
}
