/*
 * Form that shows a single message label above an Ok button that closes it. The title comes from
 * Settings.Title() at construction and again on each SetMessage call. On load it takes the icon
 * from Settings.AppIcon() and stays on top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Doel: Toon eindmelding
/// Aangemaakt: 14-11-2015
/// </summary>

internal sealed class MessageDialog : Form
{
    private IContainer components = null;
    private Button okButton;
    private Panel buttonPanel;
    public Label MessageLabel;
    private Panel messagePanel;

    internal MessageDialog()
    {
        this.InitializeComponent();

        this.Text = Settings.Title();
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        this.Close();
    }

    internal void SetMessage(string message)
    {
        this.MessageLabel.Text = message;
        // Re-reading the title here picks up a value that changed after construction.
        this.Text = Settings.Title();
    }

    private void MessageDialog_Load(object sender, EventArgs e)
    {
        this.Icon = Settings.AppIcon();
        // The icon is shown only when Settings.AppIcon() returns one, overriding the designer's
        // ShowIcon = false.
        this.ShowIcon = Settings.AppIcon() != null;
        this.TopMost = true;
        this.BringToFront();
        this.Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
      }

    private void InitializeComponent()
    {
      this.okButton = new System.Windows.Forms.Button();
      this.MessageLabel = new System.Windows.Forms.Label();
      this.buttonPanel = new System.Windows.Forms.Panel();
      this.messagePanel = new System.Windows.Forms.Panel();
      this.buttonPanel.SuspendLayout();
      this.messagePanel.SuspendLayout();
      this.SuspendLayout();
      this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.okButton.Location = new System.Drawing.Point(194, 6);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(75, 23);
      this.okButton.TabIndex = 0;
      this.okButton.Text = "&Ok";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.OnOkClick);
      this.MessageLabel.BackColor = System.Drawing.SystemColors.Control;
      this.MessageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.MessageLabel.Location = new System.Drawing.Point(0, 0);
      this.MessageLabel.Name = "messageLabel";
      this.MessageLabel.Size = new System.Drawing.Size(462, 69);
      this.MessageLabel.TabIndex = 1;
      this.MessageLabel.Text = "Mededeling";
      this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.buttonPanel.BackColor = System.Drawing.SystemColors.Control;
      this.buttonPanel.Controls.Add(this.okButton);
      this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.buttonPanel.Location = new System.Drawing.Point(0, 69);
      this.buttonPanel.Name = "buttonPanel";
      this.buttonPanel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
      this.buttonPanel.Size = new System.Drawing.Size(462, 35);
      this.buttonPanel.TabIndex = 2;
      this.messagePanel.Controls.Add(this.MessageLabel);
      this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.messagePanel.Location = new System.Drawing.Point(0, 0);
      this.messagePanel.Name = "messagePanel";
      this.messagePanel.Size = new System.Drawing.Size(462, 69);
      this.messagePanel.TabIndex = 3;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(462, 104);
      this.Controls.Add(this.messagePanel);
      this.Controls.Add(this.buttonPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Mededeling";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Mededeling";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.MessageDialog_Load);
      this.buttonPanel.ResumeLayout(false);
      this.messagePanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
}
