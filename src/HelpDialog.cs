using System.Windows.Forms;

/// <summary>
/// The help dialog: one link label fills it, and each link opens the help document it names.
/// </summary>
internal sealed class HelpDialog : Form
{
    private LinkLabel linkLabel;

    internal HelpDialog()
    {
        this.linkLabel = new LinkLabel();
        this.linkLabel.Dock = DockStyle.Fill;
        this.linkLabel.Padding = new Padding(10);
        this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
        this.Controls.Add(this.linkLabel);
        this.ClientSize = new System.Drawing.Size(500, 400);
        this.StartPosition = FormStartPosition.CenterParent;
    }

    internal LinkLabel GetLinkLabel()
    {
        return this.linkLabel;
    }

    private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        HelpViewer.ShowDocument((string)e.Link.LinkData, null);
    }
}
