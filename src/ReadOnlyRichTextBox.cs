/*
 * Read-only rich text box that keeps its text caret hidden. It calls the Win32 HideCaret function
 * on its own window handle after mouse, wheel, scroll and invalidate events and on focus and
 * enter. It is also left out of the tab order.
 */
using Runtime = System.Runtime.InteropServices;
using Windows = System.Windows.Forms;

internal sealed class ReadOnlyRichTextBox : Windows.RichTextBox
{
    /// <summary>
    /// Only the window handle is passed, and every caller ignores the integer result.
    /// </summary>
    [Runtime.DllImport("user32.dll", EntryPoint = "HideCaret")]
    private static extern int HideCaret(System.IntPtr hwnd);

    public ReadOnlyRichTextBox()
    {
        MouseDown += new Windows.MouseEventHandler(OnMouseButton);
        MouseUp += new Windows.MouseEventHandler(OnMouseButton);
        MouseMove += new Windows.MouseEventHandler(OnMouseMoved);

        // RichTextBox specifiek: het onzichtbaar maken van de caret.
        MouseWheel += new Windows.MouseEventHandler(HideCaretOnEvent);
        Invalidated += new Windows.InvalidateEventHandler(HideCaretOnEvent);
        VScroll += new System.EventHandler(HideCaretOnEvent);
        this.ReadOnly = true;
        this.TabStop = false;
        // Reading Handle creates the window if needed, so the caret is hidden from construction
        // on.
        HideCaret(this.Handle);
    }

    private void HideCaretOnEvent(object sender, System.EventArgs e)
    {
        HideCaret(this.Handle);
    }

    private void HideCaretOnEvent(object sender, Windows.InvalidateEventArgs e)
    {
        HideCaret(this.Handle);
    }

    private void HideCaretOnEvent(object sender, Windows.MouseEventArgs e)
    {
        HideCaret(this.Handle);
    }

    private void OnMouseMoved(object sender, Windows.MouseEventArgs e)
    {
        HideCaret(this.Handle);
    }

    /// <summary>
    /// Base handlers are not called, so GotFocus and Enter subscribers are not raised.
    /// </summary>
    protected override void OnGotFocus(System.EventArgs e)
    {
        HideCaret(this.Handle);
    }

    protected override void OnEnter(System.EventArgs e)
    {
        HideCaret(this.Handle);
    }

    /// <summary>
    /// Fixed values: caret visibility always reports true and auto-scroll false, and both setters
    /// discard their argument.
    /// </summary>
    public bool GetCaretVisible()
    {
        return true;
    }

    public void SetCaretVisible(bool value_)
    {
    }

    public bool GetAutoScroll()
    {
        return false;
    }

    public void SetAutoScroll(bool value_)
    {
    }

    private void OnMouseButton(object sender, Windows.MouseEventArgs e)
    {
        HideCaret(this.Handle);
    }
}
