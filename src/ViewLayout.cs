/*
 * A view that holds an ordered list of child views and lays them out as a column of grid-high
 * rows. It renders the visible children in list order and routes pointer events to the last child
 * found by a hit test. That child is held through a weak reference and dropped whenever children
 * are removed or the pointer leaves. Children point back to the layout, so their dirty marks,
 * change notices and owner lookups reach it.
 */
using Elvora.UTI;
using System;
using System.Collections.Generic;

class ViewLayout : ViewBase, IUTILayout, IUTIView, IUTILayoutEngine
{
    private List<ViewBase> children;
    /// <summary>
    /// Set only by FindChildAt. It may be a view nested deep inside a child layout, since hit tests
    /// recurse.
    /// </summary>
    private WeakReference<ViewBase> target;

    public ViewLayout(UTIViewController controller, IUTITheme theme)
        : base(controller, theme)
    {
        children = new List<ViewBase>();
    }

    public IUTIView this[int index]
    {
        get
        {
            return children[index];
        }
    }

    public UTIViewFactory Factory
    {
        get
        {
            return null;
        }
    }

    public int Count
    {
        get
        {
            return children.Count;
        }
    }

    public void Applay(IUTIView view, float x, float y, float width, float height, Boolean fillWidth, Boolean fillHeight)
    {
        ViewBase child = view as ViewBase;

        if (child != null)
        {
            // This calls the child's virtual Applay, so nested layouts and hosted controls are
            // placed too.
            child.Applay(x, y, width, height, fillWidth, fillHeight);
        }
    }

    /// <summary>
    /// Takes the rectangle, then stacks the children in it from the top, one grid high each and as
    /// wide as the layout, inside a margin of one grid on every side.
    /// </summary>
    public override void Applay(float x, float y, float width, float height, Boolean fillWidth, Boolean fillHeight)
    {
        base.Applay(x, y, width, height, fillWidth, fillHeight);

        // Theme must be set; GridSize gives the margin, the row height and the step between rows.
        float grid = Theme.GridSize;

        for (int i = 0; i < children.Count; i++)
        {
            // With grid 30 and a layout at 0, 0 and 400 wide, child 0 gets 30, 30, 340, 30 and
            // child 1 gets 30, 60, 340, 30. The height passed in does not limit the rows.
            Applay(children[i], x + grid, y + grid * (i + 1), width - 2 * grid, grid, true, false);
        }
    }

    public List<ViewBase> GetChildren()
    {
        return children;
    }

    public void Clear()
    {
        // Children are detached first, so they no longer mark this layout dirty or look up its
        // owner control.
        foreach (ViewBase child in children)
        {
            child.DetachLayout();
        }

        children.Clear();
        target = null;
    }

    public void RemoveAt(int index)
    {
        // An index out of range throws from the indexer before anything changes.
        children[index].DetachLayout();
        children.RemoveAt(index);
        target = null;
    }

    public void Add(IUTIView view)
    {
        ViewBase child = view as ViewBase;

        // Views that are not ViewBase are ignored. Nothing checks for a view already present, so
        // adding one twice lists it twice.
        if (child != null)
        {
            child.AttachLayout(this);
            children.Add(child);
        }
    }

    public override void Render2d(RenderContext context)
    {
        foreach (ViewBase child in children)
        {
            if (child.Visible)
            {
                child.Render2d(context);
            }
        }
    }

    public bool Remove(IUTIView view)
    {
        ViewBase child = view as ViewBase;

        if (child != null && children.Remove(child))
        {
            child.DetachLayout();
            // The remembered target may be the removed child or inside it, so it is dropped.
            target = null;
            return true;
        }

        return false;
    }

    public int IndexOf(IUTIView view)
    {
        // A view that is not ViewBase becomes null and gives -1, since Add never stores null.
        return children.IndexOf(view as ViewBase);
    }

    /// <summary>
    /// The child under the point, else the layout itself when the point lies within it.
    /// </summary>
    public override ViewBase HitTest(float x, float y)
    {
        return FindChildAt(x, y) ?? base.HitTest(x, y);
    }

    public ViewBase FindChildAt(float x, float y)
    {
        // The search runs from the end because later children are drawn over earlier ones, so the
        // topmost child wins.
        for (int i = children.Count - 1; i >= 0; i--)
        {
            ViewBase hit = children[i].HitTest(x, y);

            if (hit != null)
            {
                target = new WeakReference<ViewBase>(hit);
                return hit;
            }
        }

        return null;
    }

    private void LeaveTarget(UTIPointerEvent e)
    {
        ViewBase child;

        // The target may already have been collected, in which case no view is told of the leave.
        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerLeave(e);
        }

        target = null;
    }

    public override void OnPointerClick(UTIPointerEvent e)
    {
        ViewBase child;

        // Forwards only to the remembered target; before any hit test, or after the target is
        // dropped, the event goes nowhere.
        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerClick(e);
        }
    }

    public override void OnPointerDoubleClick(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerDoubleClick(e);
        }
    }

    public override void OnPointerLongClick(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerLongClick(e);
        }
    }

    public override void OnPointerDown(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerDown(e);
        }
    }

    public override void OnPointerUp(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerUp(e);
        }
    }

    public override void OnPointerEnter(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerEnter(e);
        }
    }

    public override void OnPointerLeave(UTIPointerEvent e)
    {
        LeaveTarget(e);
    }

    public override void OnPointerMove(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerMove(e);
        }
    }

    public override void OnPointerHover(UTIPointerEvent e)
    {
        ViewBase child;

        if (target != null && target.TryGetTarget(out child))
        {
            child.OnPointerHover(e);
        }
    }
}
