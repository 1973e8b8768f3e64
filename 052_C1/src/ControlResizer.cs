/// <summary>
/// Scales a container's child controls in proportion to the container's client size. Capture
/// records the container's client rectangle and each direct child's bounds, and subscribes to
/// resize events. Relayout compares the current client size with the recorded one and moves and
/// sizes each recorded child to match. With recursion on, child containers get resizers of their
/// own (property grids and excluded controls are skipped), and the KeepLeft, KeepTop and
/// FixedButtons settings are copied down to them. Release undoes Capture, and all scaling is
/// relative to the layout as it stood when Capture ran.
/// </summary>
internal class ControlResizer {
    private System.Windows.Forms.Control target;
    private System.Collections.Generic.Dictionary<System.Windows.Forms.Control, System.Drawing.Rectangle> originalBounds;
    private System.Collections.Generic.List<ControlResizer> children;
    private System.Windows.Forms.Control[] excludedControls;
    private bool recursive;
    private bool suspended;
    private bool keepLeft;
    private bool keepTop;
    private bool fixedButtons;
    private System.Windows.Forms.FormWindowState lastWindowState;
    public ControlResizer() {
    }
    public ControlResizer(System.Windows.Forms.Control control) {
        target = control;
    }
    public static ControlResizer Create(System.Windows.Forms.Control control, bool recurse, System.Windows.Forms.Control[] excluded) {
        // Capture runs after the initializer assigns the settings, because it reads recursive and
        // excludedControls.
        ControlResizer resizer = new ControlResizer(control){recursive = recurse, excludedControls = excluded};
        resizer.Capture();
        return resizer;
    }
    public static ControlResizer CreateRecursive(System.Windows.Forms.Control control, bool recurse) {
        ControlResizer resizer = new ControlResizer(control){recursive = recurse, excludedControls = null};
        resizer.Capture();
        return resizer;
    }
    public static ControlResizer CreateExcluding(System.Windows.Forms.Control control, System.Windows.Forms.Control[] excluded) {
        return ControlResizer.Create(control, false, excluded);
    }
    public static ControlResizer CreateSimple(System.Windows.Forms.Control control) {
        return ControlResizer.Create(control, false, null);
    }
    public System.Windows.Forms.Control Target {
        get {
            return target;
        }
        set {
            // The old target's handlers and recorded bounds are dropped before the new target is
            // captured. Assigning the same control again only recaptures its current layout.
            if (target != null && target != value) {
                this.Release();
                target = null;
            }
            target = value;
            this.Capture();
        }
    }
    public System.Windows.Forms.Control[] ExcludedControls {
        get {
            return excludedControls;
        }
        set {
            excludedControls = value;
        }
    }
    public bool Recursive {
        get {
            return recursive;
        }
        set {
            if (value != recursive) {
                // Turning recursion off releases the existing child resizers and removes them from
                // the list.
                if (recursive && children != null && children.Count > 0) {
                    foreach (ControlResizer child in children) {
                        child.Release();
                    }
                    children.Clear();
                    recursive = value;
                    return;
                }
                // Turning recursion on while a target is set wraps its existing container
                // children, copying the current KeepLeft, KeepTop and FixedButtons values into
                // them.
                recursive = value;
                if (target != null) {
                    foreach (System.Windows.Forms.Control control in target.Controls) {
                        this.AddChildResizers(control);
                    }
                }
            }
        }
    }
    public bool Suspended {
        get {
            return suspended;
        }
        set {
            if (suspended != value) {
                // Resuming lays out at once, so size changes made while suspended are applied.
                // Suspending also calls Relayout, which returns immediately.
                suspended = !suspended;
                this.Relayout();
            }
        }
    }
    public bool KeepLeft {
        get {
            return keepLeft;
        }
        set {
            if (keepLeft != value) {
                keepLeft = value;
                if (recursive && children != null) {
                    foreach (ControlResizer child in children) {
                        // Only the child resizers' settings change here; no layout happens until
                        // the next resize or Relayout call.
                        child.KeepLeft = value;
                    }
                }
            }
        }
    }
    public bool KeepTop {
        get {
            return keepTop;
        }
        set {
            if (keepTop != value) {
                keepTop = value;
                if (recursive && children != null) {
                    foreach (ControlResizer child in children) {
                        child.KeepTop = value;
                    }
                }
            }
        }
    }
    public bool FixedButtons {
        get {
            return fixedButtons;
        }
        set {
            if (fixedButtons != value) {
                fixedButtons = value;
                if (recursive && children != null) {
                    foreach (ControlResizer child in children) {
                        child.FixedButtons = value;
                    }
                }
            }
        }
    }
    private void OnTargetResize(object sender, System.EventArgs e) {
        if (sender == target) {
            this.Relayout();
        }
    }
    /// <summary>
    /// On a form, Resize also fires for maximize and restore, which raise no ResizeEnd. Acting only
    /// when WindowState changes leaves ordinary drags to ResizeEnd, and minimized states are
    /// skipped so a collapsed client size is never used as the scale.
    /// </summary>
    private void OnFormStateResize(object sender, System.EventArgs e) {
        System.Windows.Forms.Form form = sender as System.Windows.Forms.Form;
        if (form != null && form == target && form.WindowState != lastWindowState) {
            lastWindowState = form.WindowState;
            if (form.WindowState != System.Windows.Forms.FormWindowState.Minimized) {
                this.Relayout();
            }
        }
    }
    private void AddChildResizers(System.Windows.Forms.Control control) {
        // Property grids are left alone, as are excluded controls and everything inside them.
        if (control is System.Windows.Forms.PropertyGrid) {
            return;
        }
        if (excludedControls != null && excludedControls.Length != 0) {
            foreach (System.Windows.Forms.Control excluded in excludedControls) {
                if (control == excluded) {
                    return;
                }
            }
        }
        // Only controls that contain other controls get a resizer; leaf controls are scaled by
        // their parent's resizer.
        if (control.Controls != null && control.Controls.Count > 0) {
            ControlResizer childResizer = ControlResizer.Create(control, recursive, excludedControls);
            childResizer.KeepLeft = keepLeft;
            childResizer.KeepTop = keepTop;
            childResizer.FixedButtons = fixedButtons;
            this.AddChild(childResizer);
            foreach (System.Windows.Forms.Control child in control.Controls) {
                this.AddChildResizers(child);
            }
        }
    }
    public void Capture() {
        if (recursive && children != null) {
            System.Collections.Generic.List<ControlResizer> oldChildren = children;
            children = null;
            foreach (ControlResizer child in oldChildren) {
                child.Release();
            }
            oldChildren.Clear();
        }
        if (originalBounds != null) {
            originalBounds.Clear();
            originalBounds = null;
        }
        if (target != null) {
            // A non-recursive form relayouts once per drag on ResizeEnd and uses Resize only for
            // window-state changes; every other target, including a recursive form, relayouts on
            // every Resize. Each handler is removed before it is added, so repeated Capture calls
            // leave a single subscription.
            if (target is System.Windows.Forms.Form && !recursive) {
                ((System.Windows.Forms.Form)target).ResizeEnd -= new System.EventHandler(this.OnTargetResize);
                ((System.Windows.Forms.Form)target).ResizeEnd += new System.EventHandler(this.OnTargetResize);
                target.Resize -= new System.EventHandler(this.OnFormStateResize);
                target.Resize += new System.EventHandler(this.OnFormStateResize);
                lastWindowState = ((System.Windows.Forms.Form)target).WindowState;
            } else {
                target.Resize -= new System.EventHandler(this.OnTargetResize);
                target.Resize += new System.EventHandler(this.OnTargetResize);
            }
            originalBounds = new System.Collections.Generic.Dictionary<System.Windows.Forms.Control, System.Drawing.Rectangle>();
            // The target's entry holds its client rectangle, which is the reference for the scale
            // factors. Child entries hold location and size in the target's client coordinates.
            originalBounds.Add(target, target.ClientRectangle);
            foreach (System.Windows.Forms.Control control in target.Controls) {
                originalBounds.Add(control, new System.Drawing.Rectangle(control.Location, control.Size));
                if (recursive) {
                    this.AddChildResizers(control);
                }
            }
        }
    }
    public void Release() {
        if (children != null) {
            System.Collections.Generic.List<ControlResizer> oldChildren = children;
            children = null;
            foreach (ControlResizer child in oldChildren) {
                child.Release();
            }
            oldChildren.Clear();
        }
        if (target != null) {
            System.Windows.Forms.Control oldTarget = target;
            // target is cleared first, so from here on Relayout and the resize handlers do nothing
            // for this resizer.
            target = null;
            if (oldTarget is System.Windows.Forms.Form && !recursive) {
                ((System.Windows.Forms.Form)oldTarget).ResizeEnd -= new System.EventHandler(this.OnTargetResize);
                oldTarget.Resize -= new System.EventHandler(this.OnFormStateResize);
            } else {
                oldTarget.Resize -= new System.EventHandler(this.OnTargetResize);
            }
        }
        if (originalBounds != null) {
            originalBounds.Clear();
            originalBounds = null;
        }
    }
    public void AddChild(ControlResizer child) {
        if (children == null) {
            children = new System.Collections.Generic.List<ControlResizer>();
        }
        children.Add(child);
    }
    /// <summary>
    /// Example: a recorded client area of 200 by 100 that is now 400 by 150 gives scales 2 and 1.5.
    /// A child at (10, 20) sized 50 by 30 moves to (20, 30), and its right and bottom edges scale
    /// to 120 and 75, giving a size of 100 by 45. Scaling the far edges rather than the sizes keeps
    /// the gaps between neighbours proportional. KeepLeft or KeepTop keeps the original coordinate,
    /// so the control stretches toward its scaled far edge.
    /// </summary>
    public void Relayout() {
        if (suspended) {
            return;
        }
        if (target != null && originalBounds != null && originalBounds.ContainsKey(target)) {
            bool layoutSuspended = false;
            try {
                System.Drawing.Size currentSize = target.ClientSize;
                System.Drawing.Size originalSize = originalBounds[target].Size;
                double scaleX = (double)currentSize.Width / originalSize.Width;
                double scaleY = (double)currentSize.Height / originalSize.Height;
                target.SuspendLayout();
                layoutSuspended = true;
                foreach (System.Windows.Forms.Control control in target.Controls) {
                    if (originalBounds.ContainsKey(control)) {
                        control.SuspendLayout();
                        System.Drawing.Rectangle original = originalBounds[control];
                        System.Drawing.Rectangle bounds = original;
                        int left = keepLeft ? original.X : (int)System.Math.Round(original.X * scaleX);
                        int top = keepTop ? original.Y : (int)System.Math.Round(original.Y * scaleY);
                        bounds.Location = new System.Drawing.Point(left, top);
                        int width = (int)System.Math.Round((original.X + original.Width) * scaleX - left);
                        int height = (int)System.Math.Round((original.Y + original.Height) * scaleY - top);
                        bounds.Size = new System.Drawing.Size(width, height);
                        // These controls keep their recorded height and are centred vertically in
                        // the scaled slot. When fixedButtons is false, buttons are included and
                        // also keep their width. A vertical TrackBar instead keeps its width and
                        // is centred horizontally. In the example above, a 30-high text box in a
                        // 45-high slot moves down 7.
                        if (control is System.Windows.Forms.TrackBar || control is System.Windows.Forms.NumericUpDown || control is System.Windows.Forms.CheckBox || (control is System.Windows.Forms.Button && !fixedButtons) || (control is System.Windows.Forms.TextBox && !((System.Windows.Forms.TextBox)control).Multiline) || control is System.Windows.Forms.ComboBox) {
                            System.Windows.Forms.TrackBar trackBar = control as System.Windows.Forms.TrackBar;
                            if (trackBar != null && trackBar.Orientation == System.Windows.Forms.Orientation.Vertical) {
                                bounds.Location = new System.Drawing.Point(left + (width - original.Width) / 2, top);
                                bounds.Width = original.Width;
                            } else {
                                bounds.Location = new System.Drawing.Point(left, top + (height - original.Height) / 2);
                                bounds.Height = original.Height;
                                if (control is System.Windows.Forms.Button) {
                                    bounds.Width = original.Width;
                                }
                            }
                        }
                        control.Location = bounds.Location;
                        control.Size = bounds.Size;
                        // Resumed with false, so no layout pass is forced for each child.
                        control.ResumeLayout(false);
                    }
                }
                target.ResumeLayout(false);
                layoutSuspended = false;
            } catch {
            } finally {
                // If a step above throws, the exception stops at the catch, and this block resumes
                // the target with a full layout pass so it is not left suspended.
                if (layoutSuspended) {
                    target.ResumeLayout();
                    layoutSuspended = false;
                }
            }
        }
    }
}
